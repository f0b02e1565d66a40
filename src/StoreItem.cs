using UnityEngine;

/// <summary>
/// StoreItem
/// <para> StoreItem class. </para>
/// </summary>
[System.Serializable]
public class StoreItem {
	// vars
	public int type;					// type
	/// <summary>
	/// The icon, title, tip and money fields name textures; bundle is the texture file path.
	/// </summary>
	public ItemID id;					// id
	public string icon;					// icon(texture name)
	public string bundle;				// bundle(texture file path)
	public string title;				// title(texture name)
	public string tip;					// tip(texture name)
	public string money;				// money(texture name)
	
	// constructor
	public StoreItem(int _type, ItemID _id, string _icon, string _bundle, string _title, string _tip, string _money) {
		type = _type;
		id = _id;
		icon = _icon;
		bundle = _bundle;
		title = _title;
		tip = _tip;
		money = _money;
	}
}
