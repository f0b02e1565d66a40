/*
 * Runs the station menu scene. It animates falling leaves and passing butterflies behind buttons
 * that start or continue a race or open the records, byre, options or language change.
 * m_screenState chooses the view: OPTIONS replaces the station buttons, while DLG_PURSUER draws a
 * purchase dialog over them and disables them through bUpdateUI. Start builds the effect arrays,
 * loads the language-prefixed image set, starts music, creates GD.gear if it is missing and
 * destroys objects tagged "cache". Update moves the effects and, while m_bSendedFacebook is set,
 * checks for a like that grants 500 money.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class jsScnStation : Scene {
	#region Types
	[System.Serializable]
	public class FlyLeaf {
		/// <summary>
		/// Each period of this many seconds, the leaf picks a new horizontal sway target.
		/// </summary>
		public static float VIBRATION_TM = 0.5f;
		
		float m_fX;
		float m_fY;
		float m_fGravity;
		float m_fXStart;
		float m_fXEnd;
		float m_fTime;
		TxAnimator m_aniTx;
		
		public FlyLeaf() {
			m_aniTx = new TxAnimator("UI/aniLeaf_", 4, 0.5f, true);
			Init();
		}
		
		public virtual void Init() {
			m_fX = UnityEngine.Random.Range(100,350);
			m_fY = UnityEngine.Random.Range(-30,-650);
			m_fGravity = UnityEngine.Random.Range(30,70);
			m_fTime = 0;
		}
		
		/// <summary>
		/// When the timer hits 0, that frame only picks a target up to ±30 away and does not move.
		/// Otherwise X eases toward the target through Util.Smooth and Y falls at m_fGravity per
		/// second. For example, 0.25 s left of 0.5 gives a progress of 1 - 0.5 = 0.5. A leaf that
		/// passes SCR_CY+100 is re-initialised at a new random spot.
		/// </summary>
		public virtual void Update() {
			m_fTime = Mathf.Max(0, m_fTime - Time.deltaTime );
			if (m_fTime <= 0) {
				m_fTime = VIBRATION_TM;
				m_fXStart = m_fX;
				m_fXEnd = m_fXStart + UnityEngine.Random.Range(-30,30);
			} else {
				m_fX = Mathf.Lerp(m_fXStart,m_fXEnd,Util.Smooth(1-m_fTime/VIBRATION_TM));
				m_fY += m_fGravity * Time.deltaTime;
			}
			if (m_fY > UIUtil.SCR_CY+100) Init();
			m_aniTx.SetPos(m_fX,m_fY);
			m_aniTx.Update();
		}
		
		public virtual void OnGUI() {
			m_aniTx.OnGUI();
		}
	}
	
	[System.Serializable]
	public class Butterfly {
		public static float VIBRATION_TM = 1.0f;
		
		float m_fX;
		float m_fY;
		float m_fSpeed;
		float m_fYStart;
		float m_fYEnd;
		float m_fTime;
		TxAnimator m_aniTx;
		
		public Butterfly() {
			m_aniTx = new TxAnimator("UI/aniButterfly_", 4, 0.3f, true);
			Init();
		}
		
		public virtual void Init() {
			// Starting X is far left and off screen, so butterflies enter at staggered times.
			m_fX = UnityEngine.Random.Range(-1200,-20);
			m_fY = UnityEngine.Random.Range(100,450);
			m_fSpeed = UnityEngine.Random.Range(50,150);
			m_fTime = 0;
		}
		
		/// <summary>
		/// Mirrors FlyLeaf with the axes swapped: X advances at m_fSpeed per second, Y sways
		/// through a smoothed ±30 band each second, and the butterfly respawns after passing
		/// SCR_CX+100.
		/// </summary>
		public virtual void Update() {
			m_fTime = Mathf.Max(0, m_fTime - Time.deltaTime );
			if (m_fTime <= 0) {
				m_fTime = VIBRATION_TM;
				m_fYStart = m_fY;
				m_fYEnd = m_fYStart + UnityEngine.Random.Range(-30,30);
			} else {
				m_fX += m_fSpeed * Time.deltaTime;
				m_fY = Mathf.Lerp(m_fYStart,m_fYEnd,Util.Smooth(1-m_fTime/VIBRATION_TM));
			}
			if (m_fX > UIUtil.SCR_CX+100) Init();
			m_aniTx.SetPos(m_fX,m_fY);
			m_aniTx.Update();
		}
		
		public virtual void OnGUI() {
			m_aniTx.OnGUI();
		}
	}
	
	[System.Serializable]
	public enum ScreenState {
		STATION,
		OPTIONS,
		DLG_PURSUER
	}
	#endregion
	
	#region Vars
	public float LEVEL_TIME = 300;
	/// <summary>
	/// Update and OnGUI loop to these counts, so they must match the array sizes that Start
	/// allocates.
	/// </summary>
	int LEAVES_CNT = 4;
	int BUTTERFLY_CNT = 3;
	
	Texture2D m_txImgset1;
	FlyLeaf[] m_flyLeaves;
	Butterfly[] m_butterflies;
	ScreenState m_screenState = ScreenState.STATION;
	AudioSource m_bgm;
	bool m_bSendedFacebook;
	bool m_bNeedShowFacebookTip;
	#endregion
	
	override public void Awake() {
		useGUILayout = false;
	}
	
	#region Start
	override public void Start() {
		base.Start();
		GD.bPause = false;
		
		int i = 0;
		m_flyLeaves = new FlyLeaf[LEAVES_CNT];
		for (i=0; i<LEAVES_CNT; i++) m_flyLeaves[i] = new FlyLeaf();
		m_butterflies = new Butterfly[BUTTERFLY_CNT];
		for (i=0; i<BUTTERFLY_CNT; i++) m_butterflies[i] = new Butterfly();
		m_txImgset1 = Resources.Load("Textures/UI/" + GD.Lang() + "is01") as Texture2D;
		m_bgm = GameObject.Find("Main Camera").audio;
		m_bgm.ignoreListenerVolume = true;
		if (GameSetting.bMusicOn) m_bgm.Play();
		if (GD.gear == null) GD.gear = new Gear();
		m_bNeedShowFacebookTip = (Random.Range(0,3) == 1);
		
		GCHelper.ShowBanner();
		
		// 캐시 삭제
		GameObject[] gos;
        // Each object tagged "cache" is destroyed whenever this scene starts.
        gos = GameObject.FindGameObjectsWithTag("cache");
        foreach (GameObject go in gos ) {
            Destroy(go);
        }
	}
	#endregion
	
	#region Update
	override public void Update() {
		base.Update();
		int i=0;
		for (i=0; i<LEAVES_CNT; i++) m_flyLeaves[i].Update();
		for (i=0; i<BUTTERFLY_CNT; i++) m_butterflies[i].Update();
		
		// 좋아요를 눌렀는지 확인
		if (m_bSendedFacebook && FBHelper.isFacebookLiked()) {
			Util.PlaySound("sfxClapping");
			Util.PlaySound("sfxCount");
			
			GD.nMoney += 500;
			GD.bFBLike = true;
			GD.Save();
			
			// Clearing the flag stops the 500 money reward from being granted again on later
			// frames.
			m_bSendedFacebook = false;	// reset
		}
	}
	#endregion
	
	#region OnGUI
	/// <summary>
	/// The effects are drawn before the menus so the UI stays on top of them. In DLG_PURSUER the
	/// station UI is drawn first and the dialog over it.
	/// </summary>
	override public void OnGUI() {
		UIUtil.DrawBGTexAs4G("bgStation");
		
		int i=0;
		for (i=0; i<LEAVES_CNT; i++) m_flyLeaves[i].OnGUI();
		for (i=0; i<BUTTERFLY_CNT; i++) m_butterflies[i].OnGUI();
		if (m_screenState == ScreenState.OPTIONS) ShowOptionsUI();	// 옵션창
		else {
			ShowStationUI();
			if (m_screenState == ScreenState.DLG_PURSUER) ShowDlgForBuyingPursuer();
		}
	}	
	#endregion
	
	public virtual void ShowStationUI() {
		bool bUpdateUI = (m_screenState != ScreenState.DLG_PURSUER);
		
		// 게임시작
		UIUtil.DrawHorzScalableFrameAs4G(548,220, 412,88, m_txImgset1, new Rect(782,71,64,100));
		if (UIUtil.ButtonAs4G(585,226, GD.Lang()+"btnNewPlay", GD.Lang()+"btnNewPlayD", bUpdateUI)) {
			Util.PlaySound("sfxBtnDown");
			GD.bContinueMode = false;
			LoadLevelByLoadingScreen("scnRace00", 1.5f);
		}
		
		// 계속하기
		UIUtil.DrawHorzScalableFrameAs4G(548,360, 412,88, m_txImgset1, new Rect(782,71,64,100));
		// Continue works only once GD.nBestLaps is above 0; before that a greyed, unclickable
		// texture is drawn instead.
		if (GD.nBestLaps > 0) {
			if (UIUtil.ButtonAs4G(585,366, GD.Lang()+"btnContinue",GD.Lang()+"btnContinueD", bUpdateUI)) {
				Util.PlaySound("sfxBtnDown");
				// Without GD.bPursuer, continue opens the purchase dialog instead of starting the
				// race.
				if (GD.bPursuer) {
					GD.bContinueMode = true;
					LoadLevelByLoadingScreen("scnRace00", 1.5f);
				} else m_screenState = ScreenState.DLG_PURSUER;
			}
		} else UIUtil.DrawTexAs4G(585,366, GD.Lang()+"btnContinueG");	// button disable
			
		// 기록
		if (UIUtil.ButtonAs4G(-8,330, GD.Lang()+"btnTrophy",GD.Lang()+"btnTrophyD", bUpdateUI)) {
			Util.PlaySound("sfxBtnDown");
			LoadLevel("scnRecord");
		}
		
		// 외양간
		if (UIUtil.ButtonAs4G(-15,420, GD.Lang()+"btnByre",GD.Lang()+"btnByreD", bUpdateUI)) {
			Util.PlaySound("sfxBtnDown");
			LoadLevelByLoadingScreen("scnByre",1);
		}
		
		// 옵션 버튼
		if (UIUtil.ButtonAs4G(-15,250, GD.Lang()+"btnOptions",GD.Lang()+"btnOptionsD", bUpdateUI)) {
			Util.PlaySound("sfxBtnDown");
			m_screenState = ScreenState.OPTIONS;
		}		
		
		// 언어 변경 UI
		if (UIUtil.ButtonAs4G(360,480, GD.Lang()+"btnLang", GD.Lang()+"btnLangD", bUpdateUI)) {
			Util.PlaySound("sfxBtnDown");
			GD.SwitchLang();
			// The image set is reloaded because its name carries the GD.Lang() prefix. Textures
			// named per call pick up the new language on the next frame.
			m_txImgset1 = Resources.Load("Textures/UI/" + GD.Lang() + "is01") as Texture2D;	// reload
		}
	}

	/// <summary>
	/// Its buttons are not given bUpdateUI, so they stay active while the station buttons beneath
	/// them are off.
	/// </summary>
	public virtual void ShowDlgForBuyingPursuer() {
		UIUtil.DrawHorzScalableFrameAs4G(196,130, 588,390, m_txImgset1, new Rect(658, 003, 60,251));
		UIUtil.DrawTexAs4G(392,148, m_txImgset1, new Rect(286, 684, 178,50));
        UIUtil.DrawTexAs4G(280,240, GD.Lang()+"msgBuyPursuer");
		
		// 뒤로
        if (UIUtil.ButtonAs4G(226,406, GD.Lang()+"btnBack", GD.Lang()+"btnBackD")) {
			Util.PlaySound("sfxBtnDown");
			m_screenState = ScreenState.STATION;
        }
		
		// 구매
        if (UIUtil.ButtonAs4G(580,406, GD.Lang()+"btnBuy", GD.Lang()+"btnBuyD")) {
			Util.PlaySound("sfxBtnDown");
			GD.isFromByreToStore = false;
			LoadLevel("scnStore");
        }
	}	
	
	public virtual void ShowOptionsUI() {
		UIUtil.DrawHorzScalableFrameAs4G(196,130, 588,390, m_txImgset1, new Rect(658, 003, 60,251));
		UIUtil.DrawTexAs4G(392,148, m_txImgset1, new Rect(224, 356, 192,58));
		
		// 소리끄기/소리켜기 버튼
		string sSoundText = "btnSound" + (GameSetting.bSoundOn?"On":"Off");
		if (UIUtil.ButtonAs4G(270,234,sSoundText,sSoundText)) {
			Util.PlaySound("sfxBtnDown");
			GameSetting.bSoundOn = !GameSetting.bSoundOn;
			// Setting the listener volume to 0 or 1 mutes or restores every sound, except the
			// music, which ignores listener volume after Start.
			AudioListener.volume = GameSetting.bSoundOn?1:0;
		}
		
		// 음악끄기/음악켜기 버튼
		string sMusicText = "btnMusic" +  (GameSetting.bMusicOn?"On":"Off");
		if (UIUtil.ButtonAs4G(442,230,sMusicText,sMusicText)) {
			Util.PlaySound("sfxBtnDown");
			GameSetting.bMusicOn = !GameSetting.bMusicOn;
			if (GameSetting.bMusicOn) m_bgm.Play(0); else m_bgm.Pause();
		}
		
		// 컨트롤 모드 전환
		string sCtrlMode = GD.bTapMode?"btnCtrlTap":"btnCtrlTilt";
		if (UIUtil.ButtonAs4G(500,220,sCtrlMode, sCtrlMode + "D")) {
			Util.PlaySound("sfxBtnDown");
			GD.bTapMode = !GD.bTapMode;
		}
		
		// 뒤로
        if (UIUtil.ButtonAs4G(226,406, GD.Lang()+"btnBack", GD.Lang()+"btnBackD")) {
			Util.PlaySound("sfxBtnDown");
			// Toggle changes are saved only when leaving through back or credits.
			GD.Save();	// 저장
			m_screenState = ScreenState.STATION;
        }
		
		// 크레딧
        if (UIUtil.ButtonAs4G(490,400, GD.Lang()+"btnCredits", GD.Lang()+"btnCreditsD")) {
			Util.PlaySound("sfxBtnDown");
			GD.Save();	// 저장
			LoadLevel("scnCredits");
        }
	}	
	
}
