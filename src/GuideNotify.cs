/// <summary>
/// GuideNotify
/// <para> What the race tells the user guide: Dir when a step may begin, the others when their action
/// was done. </para>
/// </summary>
[System.Serializable]
public enum GuideNotify {
	Dir,
	Dired,
	Chillied,
	Fooded,
	Sandglassed
}
