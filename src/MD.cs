/// <summary>
/// MD
/// <para> Master data: the Byre's items. Each gear list's first item is free and owned from the start. </para>
/// </summary>
public class MD {
	public static ItemBase[] suits = Items(0, "000_Plain", "001_Stripe", "002_Spot", "003_Star", "004_Flame", "005_Gold", "006_Rainbow");
	public static ItemBase[] horns = Items(1, "100_Bone", "101_Iron", "102_Crystal", "103_Fire", "104_Gold");
	public static ItemBase[] tails = Items(2, "200_Rope", "201_Ribbon", "202_Feather", "203_Fire", "204_Gold");
	public static ItemBase[] hoofs = Items(3, "300_Plain", "301_Iron", "302_Spring", "303_Wing", "304_Gold");
	public static ItemBase[] tools = {
		new ItemBase(ItemBase.TOOL, "001_Chilli", 300, 0),
		new ItemBase(ItemBase.TOOL, "002_Food", 300, 0),
		new ItemBase(ItemBase.TOOL, "003_Sandglass", 400, 0)
	};
	// The gear lists by part, as Gear.PARTS names them.
	public static ItemBase[][] parts = { suits, horns, tails, hoofs };
	
	// Each further item of a part costs 400 more and adds 2 more to the speed rate.
	static ItemBase[] Items(int _part, params string[] _names) {
		ItemBase[] items = new ItemBase[_names.Length];
		for (int i=0; i<_names.Length; i++) items[i] = new ItemBase(_part, _names[i], i*400, i*2);
		return items;
	}
}
