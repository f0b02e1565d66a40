using UnityEngine;

/// <summary>
/// ItemBase
/// <para> An item of the Byre: a part of the gear (suit, horn, tail, hoof) or a pack of tools. </para>
/// </summary>
public class ItemBase {
	public const int TOOL = -1;
	public static float STRIP_CX = 608;	// the Byre's item strip: its GUI group hides what lies beyond
	
	public string name;
	public int part;		// index in Gear.PARTS, or TOOL
	public int price;
	public int bonus;		// added to the speed rate while worn
	
	public ItemBase(int _part, string _name, int _price, int _bonus) {
		part = _part;
		name = _name;
		price = _price;
		bonus = _bonus;
	}
	
	// The icon in the Byre's item group; true when tapped while it lies whole in the strip. A tap
	// previews the item on the model, and an owned one is worn at once.
	public virtual bool DrawItemButton(float _x, bool _selected, jsScnByre _scn, bool _enable) {
		if (_selected) UIUtil.DrawHorzFrameAs4G(_x-8, 16, 144, 144, _scn.m_txImgset1, new Rect(847, 71, 64, 100));
		if (!UIUtil.ButtonAs4G(_x, 24, "itm" + name, string.Empty, _enable && _x >= 0 && _x + 128 <= STRIP_CX)) return false;
		Util.PlaySound("sfxBtnDown");
		if (part != TOOL) {
			if (GD.gear.IsOwned(this)) GD.gear.Wear(this); else GD.gear.Preview(this);
			GD.gear.Apply(_scn.m_xox);
		}
		return true;
	}
	
	// The item's tip, in the help bubble.
	public virtual void DrawHelp(jsScnByre _scn) {
		UIUtil.DrawTexAs4G(700, 40, GD.Lang() + "tip" + name);
	}
	
	// The price and Buy for what isn't owned. Enough money pays for it: gear is owned and worn, a tool
	// pack adds its count (as the race's packs do); too little opens the scene's buy dialog.
	public virtual void DrawBuyButton(jsScnByre _scn, bool _enable) {
		if (part != TOOL && GD.gear.IsOwned(this)) return;
		UIUtil.PrintInteger(686, 562, price, 5);
		if (!UIUtil.ButtonAs4G(796, 542, GD.Lang() + "btnBuy", GD.Lang() + "btnBuyD", _enable)) return;
		Util.PlaySound("sfxBtnDown");
		if (GD.nMoney < price) {
			_scn.ShowBuyDlg();
			return;
		}
		GD.nMoney -= price;
		if (name == "001_Chilli") GD.nChillis += 6;
		else if (name == "002_Food") GD.nFoods += 3;
		else if (name == "003_Sandglass") GD.nSandgls += 2;
		else {
			GD.gear.Own(this);
			GD.gear.Wear(this);
			GD.gear.Apply(_scn.m_xox);
		}
		Util.PlaySound("sfxCount");
		GD.Save();
	}
}
