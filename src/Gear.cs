using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Gear
/// <para> What the bull wears (bought), what it shows (worn or previewed in the Byre), and what the
/// player owns. </para>
/// </summary>
public class Gear {
	public static string[] PARTS = { "Suit", "Horn", "Tail", "Hoof" };
	
	ItemBase[] m_worn = new ItemBase[PARTS.Length];
	ItemBase[] m_look = new ItemBase[PARTS.Length];
	List<string> m_owned = new List<string>();
	
	public Gear() {
		for (int i=0; i<PARTS.Length; i++) {
			m_worn[i] = MD.parts[i][0];
			m_owned.Add(m_worn[i].name);
		}
		GetBackOldGear();
	}
	
	public virtual string GetSuit() { return m_look[0].name; }
	public virtual string GetOldSuit() { return m_worn[0].name; }
	public virtual string GetOldHorn() { return m_worn[1].name; }
	public virtual string GetOldTail() { return m_worn[2].name; }
	public virtual string GetOldHoof() { return m_worn[3].name; }
	
	// Drops the previews: the model shows what is worn.
	public virtual void GetBackOldGear() { m_look = (ItemBase[])m_worn.Clone(); }
	
	public virtual bool IsOwned(ItemBase _item) { return m_owned.Contains(_item.name); }
	public virtual void Own(ItemBase _item) { if (!IsOwned(_item)) m_owned.Add(_item.name); }
	public virtual void Preview(ItemBase _item) { m_look[_item.part] = _item; }
	public virtual void Wear(ItemBase _item) { m_look[_item.part] = m_worn[_item.part] = _item; }
	
	// Each part child of the model shows its item's texture.
	public virtual void Apply(GameObject _model) {
		for (int i=0; i<PARTS.Length; i++) {
			_model.transform.Find(PARTS[i]).renderer.material.mainTexture = Resources.Load("Textures/Avatar/" + m_look[i].name, typeof(Texture2D)) as Texture2D;
		}
	}
	
	// 100, plus the worn items' bonus.
	public virtual int GetSpeedRate() {
		int n = 100;
		foreach (ItemBase item in m_worn) n += item.bonus;
		return n;
	}
	
	public virtual void Save() {
		string[] worn = new string[PARTS.Length];
		for (int i=0; i<PARTS.Length; i++) worn[i] = m_worn[i].name;
		PlayerPrefs.SetString("gearWorn", string.Join(",", worn));
		PlayerPrefs.SetString("gearOwned", string.Join(",", m_owned.ToArray()));
	}
	
	public virtual void Load() {
		string owned = PlayerPrefs.GetString("gearOwned", string.Empty);
		if (owned != string.Empty) m_owned = new List<string>(owned.Split(','));
		string[] worn = PlayerPrefs.GetString("gearWorn", string.Empty).Split(',');
		for (int i=0; i<PARTS.Length && worn.Length == PARTS.Length; i++) {
			foreach (ItemBase item in MD.parts[i]) if (item.name == worn[i]) m_worn[i] = item;
		}
		GetBackOldGear();
	}
}
