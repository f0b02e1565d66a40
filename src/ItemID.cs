/// <summary>
/// ItemID
/// <para> The store's products. </para>
/// </summary>
[System.Serializable]
public enum ItemID {
	None,
	Pursuer,
	MagicTimer,
	Macrobian,
	Food,
	Chilli,
	Sandglass,
	Money
}
