/*
 * Runs the store screen. Start builds the seven products and starts the music. OnGUI lays them out
 * in rows of four, and Buy makes the product m_buying and starts its purchase. Update polls the
 * purchase result each frame: success grants the product, while failure or time-out shows the
 * failure message for FAILED_MSG_TM seconds. While a purchase is pending or its failure is shown,
 * every button is disabled and an overlay is drawn. Back returns to the Byre or the Station, as
 * GD.isFromByreToStore says.
 */
using UnityEngine;

/// <summary>
/// jsScnStore
/// <para> The store: its products, each bought through the app store's purchase (IAPHelper). A purchase
/// that succeeds grants its product and saves; one that fails shows msgConnectionFailed. </para>
/// </summary>
[System.Serializable]
public class jsScnStore : Scene {
	public static float FAILED_MSG_TM = 1.5f;
	public static string BUNDLE = "Textures/Store/";
	
	Texture2D m_txImgset1;
	AudioSource m_bgm;
	StoreItem[] m_items;
	StoreItem m_buying;
	/// <summary>
	/// Seconds the failure message has left; Update counts it down to 0.
	/// </summary>
	float m_fFailedMsgTm;
	
	// The last purchase: 1 bought, -1 failed, 0 else.
	public static int GetBuyItemSetState() { return IAPHelper.GetResult(); }
	public static void BuyItem(ItemID _id) { IAPHelper.Buy(_id.ToString()); }
	
	override public void Awake() {
		useGUILayout = false;
	}
	
	override public void Start() {
		base.Start();
		GD.bPause = false;
		m_txImgset1 = Resources.Load("Textures/UI/" + GD.Lang() + "is01") as Texture2D;
		// The order sets the grid: index i goes to column i%4 and row i/4, so Food, Chilli and
		// Sandglass sit in row 0 and Money sits in row 1 at index 6.
		m_items = new StoreItem[] {
			NewItem(0, ItemID.Pursuer, "money299"),
			NewItem(0, ItemID.MagicTimer, "money199"),
			NewItem(0, ItemID.Macrobian, "money199"),
			NewItem(1, ItemID.Food, "money099"),
			NewItem(1, ItemID.Chilli, "money099"),
			NewItem(1, ItemID.Sandglass, "money099"),
			NewItem(2, ItemID.Money, "money099")
		};
		m_bgm = GameObject.Find("Main Camera").audio;
		// The music then ignores AudioListener.volume, which GD.Load sets to 0 when sound is off,
		// so the music is governed only by bMusicOn.
		m_bgm.ignoreListenerVolume = true;
		if (GameSetting.bMusicOn) m_bgm.Play();
	}
	
	StoreItem NewItem(int _type, ItemID _id, string _money) {
		return new StoreItem(_type, _id, "ico" + _id, BUNDLE, GD.Lang() + "ttl" + _id, GD.Lang() + "tip" + _id, _money);
	}
	
	// A pack adds as much as the race's packs do.
	public virtual void Grant(ItemID _id) {
		switch (_id) {
		case ItemID.Pursuer: GD.bPursuer = true; break;
		case ItemID.MagicTimer: GD.bMagicTimer = true; break;
		case ItemID.Macrobian: GD.bMacrobian = true; break;
		case ItemID.Food: GD.nFoods += 3; break;
		case ItemID.Chilli: GD.nChillis += 6; break;
		case ItemID.Sandglass: GD.nSandgls += 2; break;
		case ItemID.Money: GD.nMoney += 5000; break;
		}
		// Saved at once so that a granted purchase is kept even if the app quits.
		GD.Save();
	}
	
	override public void Update() {
		base.Update();
		m_fFailedMsgTm = Mathf.Max(0, m_fFailedMsgTm - Time.deltaTime);
		if (m_buying == null) return;
		// Success is checked before failure. Until either result arrives or the purchase times
		// out, m_buying stays set and the buttons stay disabled.
		if (GetBuyItemSetState() == 1) {
			Grant(m_buying.id);
			Util.PlaySound("sfxCount");
			m_buying = null;
		} else if (GetBuyItemSetState() == -1 || IAPHelper.IsTimeOut()) {
			// A failed or timed-out purchase grants nothing; its message then holds the buttons
			// for 1.5 s.
			m_buying = null;
			m_fFailedMsgTm = FAILED_MSG_TM;
		}
	}
	
	override public void OnGUI() {
		// Buttons wait while a purchase is pending or its failure is shown.
		bool bEnable = (m_buying == null && m_fFailedMsgTm <= 0);
		UIUtil.DrawBGTexAs4G("bg01");
		for (int i=0; i<m_items.Length; i++) {
			StoreItem item = m_items[i];
			// For example, item 5 is drawn at x = 20 + 1*235 = 255 and y = 20 + 1*260 = 280.
			float x = 20 + (i%4)*235;
			float y = 20 + (i/4)*260;
			UIUtil.DrawHorzScalableFrameAs4G(x, y, 225, 250, m_txImgset1, new Rect(658, 3, 60, 251));
			DrawItemTex(x+10, y+10, item, item.icon);
			DrawItemTex(x+110, y+10, item, item.title);
			DrawItemTex(x+10, y+112, item, item.tip);
			DrawItemTex(x+10, y+182, item, item.money);
			if (UIUtil.ButtonAs4G(x+110, y+165, GD.Lang()+"btnBuy", GD.Lang()+"btnBuyD", bEnable)) {
				Util.PlaySound("sfxBtnDown");
				m_buying = item;
				BuyItem(item.id);
			}
		}
		
		if (UIUtil.ButtonAs4G(20, 546, GD.Lang()+"btnBack", GD.Lang()+"btnBackD", bEnable)) {
			Util.PlaySound("sfxBtnDown");
			LoadLevel(GD.isFromByreToStore ? "scnByre" : "scnStation");
		}
		
		// The overlay is drawn only while the buttons are disabled.
		if (bEnable) return;
		UIUtil.DrawHorzScalableFrameAs4G(310, 200, 340, 220, m_txImgset1, new Rect(722, 4, 55, 248));
		// The failure message shows while its time lasts; otherwise the pending image shows.
		if (m_fFailedMsgTm > 0) UIUtil.DrawTexAs4G(UIUtil.SafeXPos(480, -100), 240, GD.Lang()+"msgConnectionFailed");
		else UIUtil.DrawTexAs4GAtCenterH(-120, 240, m_txImgset1, new Rect(290, 877, 240, 141));
	}
	
	/// <summary>
	/// The texture is loaded from the item's bundle path each time it is drawn.
	/// </summary>
	void DrawItemTex(float _x, float _y, StoreItem _item, string _name) {
		UIUtil.DrawTexAs4G(_x, _y, Resources.Load(_item.bundle + _name, typeof(Texture2D)) as Texture2D);
	}
}
