/*
 * The base of the screens. Each frame, Update first reads the touch into Toucher and then runs the
 * delayed-message queue. Screens such as jsScnStore override Update and call base.Update first, so
 * the touch is current before their own logic runs and before OnGUI, which Unity calls after
 * Update. Every other virtual is empty, so calling one on a screen that doesn't override it does
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene
/// <para> Base of every screen: the message queue, the touch update, level loading, and an empty
/// virtual for each method that a screen overrides. </para>
/// </summary>
[System.Serializable]
public class Scene : MonoBehaviour {
	/// <summary>
	/// Pending messages; Update sends each one once and removes it.
	/// </summary>
	protected List<MsgElement> m_msgQueue = new List<MsgElement>();
	
	public virtual void Awake() {}
	public virtual void Start() {}
	
	// Sends each queued message once its delay has run out.
	public virtual void Update() {
		Toucher.Update();
		// The loop walks a copy because it removes from the list as it goes. A message queued by a
		// handler during this loop is first counted down on the next frame.
		foreach (MsgElement msg in m_msgQueue.ToArray()) {
			msg.delay -= Time.deltaTime;
			// With a delay of 0.5 at 60 frames a second, 1/60 comes off each frame, so the message
			// goes after about 30 frames. A delay of zero or less goes on the next Update.
			if (msg.delay > 0) continue;
			// The message is dropped before it is sent, so it is delivered only once.
			m_msgQueue.Remove(msg);
			msg.target.SendMessage(msg.message, msg.param);
		}
	}
	
	public virtual void OnGUI() {}
	public virtual void OnApplicationPause(bool _pause) {}
	
	public virtual void LoadLevel(string _name) { Application.LoadLevel(_name); }
	public virtual void LoadLevelByLoadingScreen(string _name, float _time) { jsScnLoading.LoadScreen(_name, _time); }
	
	// race
	public virtual void ChangeState(jsScnRace.LvlState _state) {}
	public virtual void DecideTalkIdx() {}
	public virtual void DrawGuideFrame(float _x, float _y, float _cx, float _cy, bool _inverse) {}
	public virtual void DrawItemBtnMask(float _x, float _y, float _f) {}
	public virtual void DrawMaskRect(Rect _rect) {}
	public virtual void ShowBuyItemDlg() {}
	public virtual void ShowEnergyBar() {}
	public virtual void ShowGameUIs() {}
	public virtual void ShowLifeAlert(bool _show) {}
	public virtual void ShowPauseUIs() {}
	public virtual void Pause(bool _pause) {}
	public virtual void useChilliItem() {}
	public virtual void useFoodItem() {}
	public virtual void useSandglassItem() {}
	public virtual void msgAddTime(int _addTm) {}
	public virtual void msgCatchScoreItem(int _type) {}
	public virtual void msgCollidEntered() {}
	public virtual void msgEnterFinalLine(jsScnRace.EndType _endType) {}
	public virtual void msgShowRushEff(bool _play) {}
	
	// byre, credits
	public virtual void DrawHelp() {}
	public virtual void DrawItems(bool _enable) {}
	public virtual void SectionButtonClicked(string _section, ItemBase[] _icons, string _selItem) {}
	public virtual void ShowBuyDlg() {}
	public virtual void ShowDlgForBuy() {}
	public virtual void msgPlayBG(string _param) {}
	public virtual void DrawWithinClipRectVert(float _x, float _y, Texture2D _tx, Rect _rcSrc, Rect _rcClip) {}
}
