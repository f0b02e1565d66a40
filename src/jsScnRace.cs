/*
 * Runs one timed race level as a Unity scene, moving through a state machine from PREPARE (start
 * countdown) to RUN (time and lives drain) to END (result scene after a delay). Update drives the
 * timers, store purchase polling and state changes, while OnGUI draws either the pause menu or the
 * race HUD with item buttons, tap controls and an optional buy dialog. The racer object m_xox is
 * driven through SendMessage and direct calls, and the msg* methods take in events such as
 * collisions, score pickups, added time and finishing. Pausing always goes through Pause; resuming
 * after the pause menu or buy dialog runs a 0.5 s StartCounter countdown that Update watches
 * before unpausing and applying any waiting item.
 */
using UnityEngine;

[System.Serializable]
public class jsScnRace : Scene{

	/// <summary>
	/// Base race length in seconds; Start adds 10 when GD.bMagicTimer is set, giving 35.
	/// </summary>
	float  levelTime = 25;
	/// <summary>
	/// Below this many seconds left, Update starts the looping warning sound and the HUD timer
	/// blinks.
	/// </summary>
	const int  WARNING_TIME = 10;
	/// <summary>
	/// Seconds remaining in RUN; msgAddTime caps it at 60 and Update clamps it to 0 when it runs
	/// out.
	/// </summary>
	float m_fLeftTime;
	
	Texture2D m_txImgset1;
	Texture2D m_txNumbers;
		
	
	/// <summary>
	/// Time.time of the last ChangeState; it times the 0.5 s guide delay, the 2.5 s end message and
	/// the 5 s wait before the result scene.
	/// </summary>
	float 	m_fStateChangedTm = 0;
	
	TxAnimator  m_aniTxRush;
	
	public enum LvlState{
		PREPARE,
		RUN,
		END,
	};
	
	public enum EndType{
		Success,
		YouLost,
		TimeEnd,
	}
	
	LvlState m_state;
	
	EndType m_endType = EndType.Success;
	
	StartCounter m_startCounter;
	
	public enum BuyItemType{
		None,
		Food,
		Chilli,
		Sandglass,
	}
	
	/// <summary>
	/// Which item the buy dialog is open for; None means no dialog, and any other value keeps the
	/// pause menu hidden and the HUD buttons disabled.
	/// </summary>
	BuyItemType m_buyItemDlg = BuyItemType.None;
	
	/// <summary>
	/// Item bought from the dialog that is used once the resume countdown reaches zero.
	/// </summary>
	BuyItemType m_waitingItem = BuyItemType.None;
	int m_nTotalLife = 5;
	int m_nLife = 5;
	jsXOX	m_xox;
	
	AudioSource m_bgm;
	GameObject m_sndTimeWarning;
	
	/// <summary>
	/// Time.time of each item's last use; the HUD divides the time since by 7, 5 or 10 s to get the
	/// recharge fraction.
	/// </summary>
	float m_btnFoodTm = 2;
	float m_btnChilliTm = 2;
	float m_btnSandglassTm = 2;
	
	int m_talkIdx;
	bool m_talkStarted = false;
	
	/// <summary>
	/// True while the 0.5 s countdown after the pause menu or buy dialog runs; Update unpauses when
	/// it reaches zero.
	/// </summary>
	bool m_resumeCounting = false;
	
	/// <summary>
	/// Starts far in the past so the collision flash in ShowGameUIs stays hidden until the first
	/// hit.
	/// </summary>
	float m_fCollideEnteredTm = -200;
	
	/// <summary>
	/// True from pressing Buy until the store reports success or the failure message expires; it
	/// disables the dialog and pause buttons.
	/// </summary>
	bool m_bWaitingBuyItem = false;
	
	/// <summary>
	/// Seconds left on the low-life alert display; zero means hidden.
	/// </summary>
	float m_fLifeAlertTm;
	/// <summary>
	/// Delay before the low-life alert shows, set to 1.2 s by a hit that leaves one life.
	/// </summary>
	float m_fWaitLifeAlertTm;
	float m_fBuyFaildMsgTm;
	UnityScript.Lang.Array m_cacheObjs;
	
	override public void Awake(){
		useGUILayout = false;
	}
	/// <summary>
	/// Sets up the level in PREPARE state, wires the racer object and user guide, and picks the
	/// time limit: 11 s when GD.bUserGuided is false, otherwise levelTime (25 or 35). GD.bMacrobian
	/// raises lives from 5 to 9.
	/// </summary>
	override public  void Start () {
		System.GC.Collect();
		base.Start();
		GD.InitStage();
		m_state = LvlState.PREPARE;
		
		m_aniTxRush = new TxAnimator("UI/aniJiaSu_", 4, 0.5f, false);
		m_aniTxRush.SetPos(0,0);
		m_aniTxRush.SetDrawSize(UIUtil.SCR_CX, UIUtil.SCR_CY);
		
		if(GD.bMagicTimer) levelTime += 10;
		
		m_startCounter = new StartCounter();
		
		m_txImgset1 = (Texture2D)Resources.Load("Textures/UI/"+GD.Lang()+"is01",		typeof(Texture2D));
		m_txNumbers = (Texture2D)Resources.Load("Textures/UI/"+"isNumbers",	typeof(Texture2D));
		
		GD.bPause = false;
		
		//audio
		m_bgm = GameObject.Find("Main Camera").audio;
		// Keeps the music independent of AudioListener.volume, so the pause menu's sound toggle
		// mutes effects but not the music.
		m_bgm.ignoreListenerVolume = true;
		
		m_xox = (jsXOX)GameObject.Find("pfXOX").GetComponent(typeof(jsXOX));
		GD.gear.Apply(m_xox.gameObject);
		// Passes this scene's GameObject to the racer so it can send the msg* calls handled below.
		m_xox.gameObject.SendMessage("msgSetScnRace", this.gameObject);
		
		//userguide
		jsUserGuide.Init( (jsScnRace)GetComponent(typeof(jsScnRace)) );
		
		if(GD.bUserGuided) GD.nPlayCnt++;
		
		DecideTalkIdx();
		
		m_fLeftTime = (!GD.bUserGuided) ? 11 : levelTime;
		
		if(GD.bMacrobian){
			m_nTotalLife = 9;
			m_nLife = 9;
		}
		
		//cache img
		m_cacheObjs = new UnityScript.Lang.Array();
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnPause", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnPauseD", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnFood", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnFoodD", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnChilli", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnChilliD", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnLeftD", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnLeft", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnRightD", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/btnRight", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/"+GD.Lang()+"btnWrongWay", 			typeof(Texture2D)));
		m_cacheObjs.Add(Resources.Load("Textures/UI/"+GD.Lang()+"btnWrongWayD", 			typeof(Texture2D)));
		
	}
	
	
	/// <summary>
	/// Chooses the pre-race speech bubble. For the first five plays the index alternates (count 0
	/// gives 1, count 1 gives 0). Later r is 0 to 9: r of 7 picks 0 or 1, r below 4 picks 5 (which
	/// also shows the best score), and the rest picks 3 or 4 when the speed rate is at most 108,
	/// else 2 or 3; for example r of 8 with rate 120 gives 3.
	/// </summary>
	override public void DecideTalkIdx(){
		var r = Mathf.FloorToInt(Random.Range(0, 9.9f));
		
		if(GD.nPlayCnt < 5){
			m_talkIdx = (GD.nPlayCnt+1)%2;
		}else if (r == 7){
			m_talkIdx = Random.Range(0, 2);
		}else if (r < 4){
			m_talkIdx = 5;
		}else if(GD.gear.GetSpeedRate() <= 108){
			m_talkIdx = (r < 7) ? 3 : 4;
		}else{
			m_talkIdx = (r < 7) ? 2 : 3;
		}
	}
	
	/// <summary>
	/// Pauses with the pause menu showing whenever the application pause callback fires, unless the
	/// user guide is running.
	/// </summary>
	override public void OnApplicationPause(bool _pause){
		if(m_xox && !jsUserGuide.IsGuiding()){
			m_resumeCounting = false;
			Pause(true);
		}
	}


	
	
	
	/// <summary>
	/// The resume countdown and store polling run before the GD.bPause early return, because the
	/// buy dialog and pause menu keep the game paused while they need to advance.
	/// </summary>
	override public void Update () {
		base.Update();
		MultiToucher.Update();
		m_startCounter.Update();
		jsUserGuide.Update();
		
		if(Time.frameCount%40 == 0)		System.GC.Collect();
		
		// Countdown finished: unpause, then use the item bought in the dialog. Each use method
		// returns early when its count is below 1.
		if(m_resumeCounting && m_startCounter.GetCount() == 0){
			m_resumeCounting = false;
			Pause(false);
			if(m_waitingItem == BuyItemType.Food)
			{useFoodItem();m_waitingItem = BuyItemType.None;}
			else if(m_waitingItem == BuyItemType.Chilli)
			{useChilliItem();m_waitingItem = BuyItemType.None;}
			else if(m_waitingItem == BuyItemType.Sandglass)
			{useSandglassItem();m_waitingItem = BuyItemType.None;}
		}
		// The failure message counts down even while paused; when it expires, the dialog buttons
		// are enabled again.
		if(m_fBuyFaildMsgTm > 0){
			m_fBuyFaildMsgTm = Mathf.Max(0, m_fBuyFaildMsgTm - Time.deltaTime);
			if(m_fBuyFaildMsgTm <= 0) m_bWaitingBuyItem = false;
		}
		// Polls the store each frame while a purchase is pending: state 1 adds 3 foods, 6 chillis
		// or 2 sandglasses and saves; state -1 or a timeout starts the 1.5 s failure message once.
		if(m_bWaitingBuyItem)
		if(jsScnStore.GetBuyItemSetState() == 1){
			m_bWaitingBuyItem = false;
			if(m_buyItemDlg == BuyItemType.Food)   GD.nFoods += 3;
			else if(m_buyItemDlg == BuyItemType.Chilli)   GD.nChillis += 6;
			else if(m_buyItemDlg == BuyItemType.Sandglass)   GD.nSandgls += 2;
			Util.PlaySound("sfxCount", false);
			GD.Save();
			m_fBuyFaildMsgTm = 0;
		} else if(jsScnStore.GetBuyItemSetState() == -1 || IAPHelper.IsTimeOut()) {
			if(m_fBuyFaildMsgTm <= 0) m_fBuyFaildMsgTm = 1.5f;
		}
		
		

		// Everything below is game time and freezes while paused.
		if(GD.bPause) return;
		
		// The delayed alert turns into the 3.5 s visible alert once its wait drops below zero.
		if(m_fWaitLifeAlertTm > 0){
			m_fWaitLifeAlertTm -=Time.deltaTime;
			if(m_fWaitLifeAlertTm < 0){
				m_fWaitLifeAlertTm = 0;
				ShowLifeAlert(true);
			}
		}
		
		if(m_fLifeAlertTm > 0){
			m_fLifeAlertTm-= Time.deltaTime;
			if(m_fLifeAlertTm < 0){
				m_fLifeAlertTm = 0;
				ShowLifeAlert(false);
			}
		}
		
		if(m_state == LvlState.PREPARE)
		{
			// When the start countdown reaches zero, the item timestamps are set to -20 so every
			// recharge fraction is already 1 (chilli at Time.time 5 gives 25/7, clamped to 1), and
			// the race and music start.
			if(m_startCounter.GetCount() == 0){
				m_btnChilliTm = -20;
				m_btnFoodTm = -20;
				m_btnSandglassTm = -20;
				ChangeState(LvlState.RUN);
				m_xox.gameObject.SendMessage("msgStartRun");
				
				if(GameSetting.bMusicOn) m_bgm.Play();
			}
		}
		else if(m_state == LvlState.RUN)
		{
			//rush animation
			m_aniTxRush.Update();
			
			m_fLeftTime -= Time.deltaTime;
			// Sends the direction hint to the guide only after the first half second of RUN.
			if(Time.time - m_fStateChangedTm > 0.5f)
			jsUserGuide.Notify(GuideNotify.Dir, string.Empty);
			
			// Time-out ends the race. If lives also hit zero in this frame, the second
			// msgEnterFinalLine call leaves the end type as YouLost.
			if(m_fLeftTime < 0){
				m_fLeftTime = 0;
				if(m_sndTimeWarning != null){
					Destroy(m_sndTimeWarning);
				}
				msgEnterFinalLine(EndType.TimeEnd);
			}else if(m_fLeftTime < WARNING_TIME){
				// Starts the looping warning sound only once; msgAddTime destroys it so it can
				// restart if time drops below 10 again.
				if( m_sndTimeWarning == null){
					m_sndTimeWarning = Util.PlaySound("sfxTimeWarning", true);
				}
			}
			
			if(m_nLife <= 0)
				msgEnterFinalLine(EndType.YouLost);
		}
		else if(m_state == LvlState.END)
		{
			// Runs every END frame: stops the warning sound, cancels any alert, and after 5 s
			// loads the result scene while the music volume is lerped toward zero.
			if(m_sndTimeWarning != null){
				Destroy(m_sndTimeWarning);
			}
			m_fWaitLifeAlertTm = 0;
			ShowLifeAlert(false);
			
			if(Time.time - m_fStateChangedTm > 5f){
				LoadLevel("scnResult");
			}
			m_bgm.volume = Mathf.Lerp(m_bgm.volume, 0, Time.deltaTime);
		}
	}

	/// <summary>
	/// The pause menu shows only for a plain pause; during the resume countdown, the buy dialog or
	/// the guide, the HUD is drawn instead, with the dialog on top.
	/// </summary>
	override public void OnGUI () {
		if(GD.bPause && !m_resumeCounting && m_buyItemDlg == BuyItemType.None && !jsUserGuide.IsGuiding())
			ShowPauseUIs();
		else{
			ShowGameUIs();
			if(m_buyItemDlg != BuyItemType.None) ShowBuyItemDlg();
		}
	}
	
	/// <summary>
	/// Draws the pause menu. Resume in PREPARE unpauses at once, since the start counter is still
	/// running; in other states it starts the 0.5 s resume countdown. Back and Replay call
	/// GD.UpdateRecords before loading, and Replay builds the scene name from the level number in
	/// two digits (level 3 gives "scnRace03").
	/// </summary>
	override public void ShowPauseUIs(){
		
		UIUtil.DrawHorzScalableFrameAs4G(198, 100, 580, 450,		m_txImgset1, new Rect(658, 3, 60, 251));
		
		UIUtil.DrawHorzFrameAs4G(220, 140, 220, 220,		m_txImgset1, new Rect(728, 4, 55, 250));
		if(UIUtil.ButtonAs4G(230, 136, GD.Lang()+"btnResume", GD.Lang()+"btnResumeD")){
			Util.PlaySound("sfxBtnDown", false);
			if(m_state == LvlState.PREPARE){
				Pause(false);
			}else{
				m_startCounter.Init(0.5f);
				m_resumeCounting = true;
			}
		}
		
		UIUtil.DrawHorzFrameAs4G(220, 420, 228, 98,		m_txImgset1, new Rect(728, 4, 55, 250));
		if(UIUtil.ButtonAs4G(210, 420, GD.Lang()+"btnBack", GD.Lang()+"btnBackD")){
			Util.PlaySound("sfxBtnDown", false);
			GD.UpdateRecords();
			LoadLevel("scnStation");
		}
		
		UIUtil.DrawHorzFrameAs4G(480, 420, 246, 98,		m_txImgset1, new Rect(728, 4, 55, 250));
		if(UIUtil.ButtonAs4G(470, 416, GD.Lang()+"btnReplay", GD.Lang()+"btnReplayD")){
			Util.PlaySound("sfxBtnDown", false);
			GD.UpdateRecords();
			LoadLevel("scnRace"+GD.nCurLevel.ToString("D2"));
		}
		
		var btnSoundImg = "btnSound"+((GameSetting.bSoundOn)?"On":"Off");
		if(UIUtil.ButtonAs4G(484, 134, btnSoundImg, btnSoundImg)){
			Util.PlaySound("sfxBtnDown", false);
			GameSetting.bSoundOn = !GameSetting.bSoundOn;
			AudioListener.volume = (GameSetting.bSoundOn?1:0);
		}
		
		var btnMusicImg = "btnMusic"+((GameSetting.bMusicOn)?"On":"Off");
		if(UIUtil.ButtonAs4G(680, 130, btnMusicImg, btnMusicImg)){
			Util.PlaySound("sfxBtnDown", false);
			GameSetting.bMusicOn = !GameSetting.bMusicOn;
			// Music restarts only when unpaused; from this menu GD.bPause is true, so Pause(false)
			// restarts it later in RUN.
			if(GameSetting.bMusicOn && !GD.bPause) m_bgm.Play();
			else m_bgm.Pause();
		}
		
		var mode = GD.bTapMode ? "btnCtrlTap" : "btnCtrlTilt";
		if(UIUtil.ButtonAs4G(480, 280, mode, mode+"D")){
			Util.PlaySound("sfxBtnDown", false);
			GD.bTapMode = !GD.bTapMode;
		}
	}

	
	/// <summary>
	/// Showing plays the alert sound and keeps the alert up for 3.5 s of unpaused time; hiding
	/// clears the timer at once.
	/// </summary>
	override public void ShowLifeAlert(bool _show){
		if(_show == true){
			Util.PlaySound("sfxLifeAlert", false);
			m_fLifeAlertTm = 3.5f;
		}else{
			m_fLifeAlertTm = 0;
		}
	}
	
	/// <summary>
	/// Draws the buy dialog over the paused HUD. Back moves the dialog's item into m_waitingItem
	/// and starts the resume countdown; Buy starts a store purchase and locks both buttons until
	/// Update sees a result.
	/// </summary>
	override public void ShowBuyItemDlg(){
		
		UIUtil.DrawHorzScalableFrameAs4G(196, 130, 588, 390,		m_txImgset1, new Rect(658, 3, 60, 251));
		
		UIUtil.DrawTexAs4G(392, 148, m_txImgset1, new Rect(286, 684, 178, 50));
		
		if(UIUtil.ButtonAs4G(226, 406, GD.Lang()+"btnBack", GD.Lang()+"btnBackD", !m_bWaitingBuyItem, true)){
			Util.PlaySound("sfxBtnDown", false);
				m_waitingItem = m_buyItemDlg;
				m_buyItemDlg = BuyItemType.None;
				m_startCounter.Init(0.5f);
				m_resumeCounting = true;
		}
		
		if(UIUtil.ButtonAs4G(580, 406, GD.Lang()+"btnBuy", GD.Lang()+"btnBuyD", !m_bWaitingBuyItem, true)){
			Util.PlaySound("sfxBtnDown", false);
			m_bWaitingBuyItem = true;
			// The array is indexed by the enum value, so its order must match BuyItemType: None 0,
			// Food 1, Chilli 2, Sandglass 3.
			jsScnStore.BuyItem(new ItemID[]{ItemID.None, ItemID.Food, ItemID.Chilli, ItemID.Sandglass}[(int)m_buyItemDlg]);
		}
		
		if(m_bWaitingBuyItem){
			UIUtil.DrawHorzScalableFrameAs4G(320, 210, 320, 200,
												m_txImgset1, new Rect(722, 4, 55, 248));
			
			UIUtil.DrawHorzScalableFrameAs4G(310, 200, 340, 220,
												m_txImgset1, new Rect(722, 4, 55, 248));
			
			// While the purchase is pending, the failure message replaces the waiting image for
			// its 1.5 s.
			if(m_fBuyFaildMsgTm > 0){
				UIUtil.DrawTexAs4G(UIUtil.SafeXPos(480, -100), 240, GD.Lang()+"msgConnectionFailed");
			}else{
				UIUtil.DrawTexAs4GAtCenterH(-120, 240, m_txImgset1, new Rect(290, 877, 240, 141));
			}
		}
	}
	
	
	/// <summary>
	/// Each use method does nothing without stock; otherwise it stamps the use time, which restarts
	/// that button's recharge, and takes one item.
	/// </summary>
	override public void useChilliItem(){
		if(GD.nChillis < 1) return;
		
		m_btnChilliTm = Time.time;
		GD.nChillis --;
		
		m_xox.DoChilli();
	}
	
	override public void useSandglassItem(){
		if(GD.nSandgls < 1) return;
		
		m_btnSandglassTm = Time.time;
		GD.nSandgls --;
		
		// Adds 20 s, but msgAddTime only changes the time in RUN and caps it at 60.
		msgAddTime(20);
	}
	
	override public void useFoodItem(){
		
		if(GD.nFoods < 1) return;
		
		// Eating cancels any pending or visible low-life alert before adding a life.
		m_fWaitLifeAlertTm = 0;
		ShowLifeAlert(false);
		
		m_btnFoodTm = Time.time;
		
		m_nLife ++;
		
		GD.nFoods --;
	}
	
	/// <summary>
	/// Covers the top (1 - _f) part of a 96-pixel button with a mask slice: _f 0.25 gives height
	/// 24, so a 72-pixel-high slice is drawn from _y+24; at _f 1 the slice has zero height.
	/// </summary>
	override public void DrawItemBtnMask(float _x, float _y, float _f)
	{
		var height = Mathf.FloorToInt(_f*96);
		UIUtil.DrawTexAs4G(_x, _y+height, m_txImgset1,
		 						new Rect(856, 274+height, 96, 96-height));
	}
	
	override public void ShowGameUIs(){
		// HUD buttons and tap controls are disabled during the resume countdown and while the buy
		// dialog is open.
		bool bEnableBtn = !m_resumeCounting && m_buyItemDlg == BuyItemType.None;
		jsUserGuide.MaskInput();
		
		m_aniTxRush.OnGUI();
		
		if(m_startCounter.IsVisible()){
			// Counter numbers play a tick when they change; at zero, the go image appears only for
			// the start countdown, not for a resume.
			if(m_startCounter.GetCount() > 0){
				UIUtil.PrintInteger(450, 150, m_startCounter.GetCount(), 1, 0);
				if(m_startCounter.IsChangedCounter())
					Util.PlaySound("sfxCount", false);
			}else if( !m_resumeCounting ){
				UIUtil.DrawTexAs4G(410, 146, m_txImgset1, new Rect(318, 112, 124, 78));
			}
		}
		
		// The pre-race speech bubble shows from 2 to 6 s after level load in PREPARE;
		// m_talkStarted makes its voice play once.
		if(m_state == LvlState.PREPARE
			&& Time.timeSinceLevelLoad >= 2
			&& Time.timeSinceLevelLoad <= 6 ){
			if(!m_talkStarted){
				Util.PlaySound("sfxSayGo", false, 0.3f);
				m_talkStarted = true;
			}
			
			UIUtil.DrawTexAs4G(550, 100, 400, 260, m_txImgset1, new Rect(585, 264, 256, 144));
			UIUtil.DrawTexAs4G(520, 300,	m_txImgset1, new Rect(782, 180, 90, 74));
			
			switch(m_talkIdx){
			case 0:
				UIUtil.DrawTexAs4G(610, 180,	m_txImgset1, new Rect(528, 698, 272, 95));
				break;
			case 1:
				UIUtil.DrawTexAs4G(620, 190, m_txImgset1, new Rect(534, 924, 180, 82));
				break;
			case 2:
				UIUtil.DrawTexAs4G(630, 160,	m_txImgset1, new Rect(531, 797, 236, 124));
				break;
			case 3:
				UIUtil.DrawTexAs4G(630, 180,	m_txImgset1, new Rect(779, 813, 234, 94));
				break;
			case 4:
				UIUtil.DrawTexAs4G(630, 170,	m_txImgset1, new Rect(805, 698, 219, 112));
				break;
			case 5:
				UIUtil.DrawTexAs4G(600, 164,	m_txImgset1, new Rect(775, 906, 251, 123));
				UIUtil.PrintInteger((int)UIUtil.SafeXPos(600, 180), 192, GD.nBestScore, 5, 0);
				break;
			}
		}
		
		if(m_state == LvlState.RUN && m_xox.isWrongWay){
			UIUtil.DrawHorzFrameAs4G(260, 180, 420, 76,		m_txImgset1, new Rect(578, 4, 80, 252));
			if(UIUtil.ButtonAs4G(280, 186, GD.Lang()+"btnWrongWay", GD.Lang()+"btnWrongWayD", bEnableBtn)){
				Util.PlaySound("sfxBtnDown", false);
				m_xox.FixDirection();
				Accelerometer.Reset();
			}
		}
		
		UIUtil.DrawTexAs4G(16, 47,		m_txImgset1, new Rect(886, 174, 58, 58));
		UIUtil.PrintInteger(80, 49, GD.nCurrLaps, 3, 0);
		
		UIUtil.DrawTexAs4G(220, 49,		m_txImgset1, new Rect(0, 0, 56, 60));
		UIUtil.PrintInteger(284, 49, GD.nCurrScore, 3, 0);
		UIUtil.DrawTexAs4G(490, 49,		m_txImgset1, new Rect(54, 2, 62, 60));
		// Under the warning time the timer alternates styles each whole second (9.x uses 2, 8.x
		// uses 3); otherwise it uses style 3.
		var nTimeStyle = (m_fLeftTime <= WARNING_TIME) ?  (Mathf.FloorToInt(m_fLeftTime)%2 == 0 ? 3:2) : 3;
		UIUtil.PrintInteger(560, 49, (int)m_fLeftTime, nTimeStyle, 2);
		UIUtil.DrawTexAs4G(680, 55,	m_txImgset1, new Rect(234, 13, 54, 46));
		// The life bar is cut to the life share: 3 of 5 lives draws 54*3/5 = 32.4 pixels.
		UIUtil.DrawTexAs4G(680, 55,	m_txImgset1, new Rect(296, 13, 54f*m_nLife/m_nTotalLife, 46));
		// The life counter blinks each second when one life is left.
		var nLifeStyle = (m_nLife == 1) ? (Mathf.FloorToInt(Time.time)%2 == 0 ? 3:2) : 3;
		UIUtil.PrintInteger(750, 49, m_nLife, nLifeStyle, 0);
		UIUtil.DrawTexAs4G(16, 143, m_txImgset1, new Rect(795, 6, 63, 63));
		UIUtil.PrintInteger(85, 149, GD.nMoney, 4, 0);
		
		if(UIUtil.ButtonAs4G(874, 70, "btnPause", "btnPauseD", !m_bWaitingBuyItem)){
			Util.PlaySound("sfxBtnDown", false);
			m_resumeCounting = false;
			Pause(true);
		}
		
		if(m_state == LvlState.END && Time.time - m_fStateChangedTm > 2.5f){
			switch(m_endType){
			case EndType.YouLost:
				UIUtil.DrawTexAs4G(367, 150, m_txImgset1, new Rect(292, 794, 225, 63));
				break;
			case EndType.TimeEnd:
				UIUtil.DrawTexAs4G(372, 140, m_txImgset1, new Rect(707, 613, 216, 83));
				break;
			}
		}
		
		// Collision flash: fully opaque for the first second, then fading linearly, so 1.5 s after
		// a hit alpha is 0.5 and it is gone at 2 s.
		var colTmDiff = Time.time - m_fCollideEnteredTm;
		if(0 < colTmDiff && colTmDiff < 2){
			GUI.color = new Color(1,1,1,1-Mathf.Clamp01( colTmDiff-1 ));
			UIUtil.DrawBGTexAs4G("PengZhuang");
			GUI.color = new Color(1,1,1,1);
		}
		
		///////////////////////   Item Buttons  /////////////////////////////////
		
		//chilli
		float fRecharge = (m_state==LvlState.RUN) ? Mathf.Clamp01( (Time.time - m_btnChilliTm)/7 ) : 0;
		// Chilli recharges over 7 s and enables only in RUN at over 0.99; with no stock the press
		// opens the buy dialog and pauses instead.
		if(UIUtil.ButtonAs4G(UIUtil.SafeXPos(0, 10), 534, "btnChilli", "btnChilliD", bEnableBtn && fRecharge > 0.99f)){
			Util.PlaySound("sfxBtnDown", false);
			if(GD.nChillis == 0){
				m_buyItemDlg = BuyItemType.Chilli;
				Pause(true);
			}else{
				useChilliItem();
				jsUserGuide.Notify(GuideNotify.Chillied, string.Empty);
			}
		}
		DrawItemBtnMask(UIUtil.SafeXPos(0, 10),534, fRecharge);
		
		GUI.color = new Color(1,1,1,0.7f);
		UIUtil.PrintInteger((int)UIUtil.SafeXPos(0, 55), 594, GD.nChillis, 5, 2);
		GUI.color = new Color(1,1,1,1);
		
		//food
		fRecharge = (m_nLife < m_nTotalLife && m_state==LvlState.RUN) ? Mathf.Clamp01( (Time.time - m_btnFoodTm)/5 ) : 0;
		// Food recharges over 5 s and stays at 0, so disabled, while lives are full.
		if(UIUtil.ButtonAs4G(UIUtil.SafeXPos(0, 116), 534, "btnFood", "btnFoodD", bEnableBtn && fRecharge > 0.99f)){
			Util.PlaySound("sfxBtnDown", false);
			if(GD.nFoods == 0){
				m_buyItemDlg = BuyItemType.Food;
				Pause(true);
			}else{
				useFoodItem();
				jsUserGuide.Notify(GuideNotify.Fooded, string.Empty);
			}
		}
		DrawItemBtnMask(UIUtil.SafeXPos(0, 116),534, fRecharge);
		
		GUI.color = new Color(1,1,1,0.7f);
		UIUtil.PrintInteger((int)UIUtil.SafeXPos(0, 161), 594, GD.nFoods, 5, 2);
		GUI.color = new Color(1,1,1,1);
		
		//time
		fRecharge = (m_state==LvlState.RUN) ? Mathf.Clamp01( (Time.time - m_btnSandglassTm)/10 ) : 0;
		// The time item recharges over 10 s.
		if(UIUtil.ButtonAs4G(UIUtil.SafeXPos(0, 222), 534, "btnTime", "btnTimeD", bEnableBtn && fRecharge > 0.99f)){
			Util.PlaySound("sfxBtnDown", false);
			if(GD.nSandgls == 0){
				m_buyItemDlg = BuyItemType.Sandglass;
				Pause(true);
			}else{
				useSandglassItem();
				jsUserGuide.Notify(GuideNotify.Sandglassed, string.Empty);
			}
		}
		DrawItemBtnMask(UIUtil.SafeXPos(0, 222), 534, fRecharge);
		
		GUI.color = new Color(1,1,1,0.7f);
		UIUtil.PrintInteger((int)UIUtil.SafeXPos(0, 267), 594, GD.nSandgls, 5, 2);
		GUI.color = new Color(1,1,1,1);

		
		//tap buttons
		var nTaps = 0;		
		// Tap flags are cleared every GUI pass and set again only by touches held in the left or
		// right zones, so releasing a touch stops steering.
		m_xox.m_bLeftTap = false;
		m_xox.m_bRightTap = false;
		
		if(GD.bTapMode){
			nTaps = 0;
			// The loop is skipped when buttons are disabled, leaving both flags false.
			while(nTaps < MultiToucher.Count() && bEnableBtn){
				Vector2 pos = MultiToucher.GetPos(nTaps);
				TouchPhase state = MultiToucher.GetState(nTaps);
				
				var bClicked = state == TouchPhase.Began;
				// A touch counts when the guide accepts its position and it is beginning,
				// stationary or moving; only the beginning plays the sound.
				var bButtonState = jsUserGuide.IsValidRect(pos) && (bClicked 
							|| state == TouchPhase.Stationary || state == TouchPhase.Moved);
				
				
				Rect l = new Rect(0, 356, UIUtil.SafeXPos(0, 138), 168);
				if(l.Contains(pos)){
					if(bButtonState){
						if(bClicked) Util.PlaySound("sfxCtrlDir", false);
						m_xox.m_bLeftTap = true;
						jsUserGuide.Notify(GuideNotify.Dired, string.Empty);
					}
				}
					
				Rect r = new Rect(UIUtil.SafeXPos(960, -138), 356, UIUtil.SafeXPos(0, 138), 168);
				if(r.Contains(pos)){
					if(bButtonState){
						if(bClicked) Util.PlaySound("sfxCtrlDir", false);
						m_xox.m_bRightTap = true;
					}
				}
				
				nTaps++;
			}//while
			
			UIUtil.DrawTexAs4G(10,386, !m_xox.m_bLeftTap  ? "btnLeft" : "btnLeftD");
			UIUtil.DrawTexAs4G(UIUtil.SafeXPos(960, -138),386, !m_xox.m_bRightTap  ? "btnRight" : "btnRightD");
		}//if(GD.bTapMode)
		
		ShowEnergyBar();
		
		/////////// showlifealert ////////////////
		if(m_fLifeAlertTm != 0){
			
			UIUtil.DrawTexAs4G(540, 220, 256, 144, m_txImgset1, new Rect(585, 264, 256, 144));
			UIUtil.DrawTexAs4G(520, 330, 45, 36, m_txImgset1, new Rect(782, 180, 90, 74));
			
			// The alert text switches between white and red every half second of remaining alert
			// time.
			GUI.color = (Mathf.FloorToInt(m_fLifeAlertTm*2)%2 == 0)
					?  new Color(1,1,1,1)
					:  new Color(0.8f,0.0f,0.0f,1);
			
			UIUtil.DrawTexAs4G(UIUtil.SafeXPos(668, -90), 256, m_txImgset1, new Rect(776, 540, 180, 72));
			GUI.color = new Color(1,1,1,1);
		}
		
		jsUserGuide.DrawGuide();
	}
	
	/// <summary>
	/// Points the guide arrow at a frame from the left, or mirrors it with a negative width to the
	/// right when _inverse is set, then draws the ring twice, the second pass tinted yellow.
	/// </summary>
	override public void DrawGuideFrame(float _x, float _y, float _cx, float _cy, bool _inverse){
		//arrow
		if(!_inverse){
			UIUtil.DrawTexAs4G(_x-200, _y+80, 186, 230, m_txImgset1, new Rect(0, 605, 281, 348));
		}else{
			UIUtil.DrawTexAs4G(_x+_cx+200, _y+80, -186, 230, m_txImgset1, new Rect(0, 605, 281, 348));
		}
		
		//yellow round
		UIUtil.DrawTexAs4G(_x, _y, _cx, _cy, m_txImgset1, new Rect(585, 264, 256, 144));
		GUI.color = new Color(1,1,0,1);
		UIUtil.DrawTexAs4G(_x, _y, _cx, _cy, m_txImgset1, new Rect(585, 264, 256, 144));
		GUI.color = new Color(1,1,1,1);
	}
	
	override public void DrawMaskRect(Rect _rect){
		// Skips empty or negative rectangles.
		if(_rect.width <= 0 || _rect.height <= 0) 	return;
		
		UIUtil.DrawTexAs4G(_rect.x, _rect.y, _rect.width, _rect.height, m_txImgset1, new Rect(740, 48, 10, 10));
	}

	/// <summary>
	/// Draws the rush energy bar only while the racer's charge exists and is being consumed. The
	/// filled part is right-aligned: value 0.5 gives width 170 and x 601+340-170 = 771, so it
	/// shrinks toward the right.
	/// </summary>
	override public void ShowEnergyBar()
	{
		if(m_xox.m_rushCharge == null ||  !m_xox.m_rushCharge.IsConsume())	return;
		
		var whole = new Rect(601, 471, 340, 22);
		var energy = whole;
		energy.width = m_xox.m_rushCharge.GetVal()*whole.width;
		energy.x = whole.x+whole.width-energy.width;
		
		UIUtil.DrawTexAs4GAtCenterH(-170, 90, m_txImgset1, new Rect(594, 498, 354, 38));
		UIUtil.DrawTexAs4GAtCenterH(-162+whole.width-energy.width, 100, m_txImgset1, energy);
	}
	
	/// <summary>
	/// Central pause switch: music pauses when pausing or when music is off and resumes only in
	/// RUN; the flag, the racer, the start counter and the warning sound all follow the same state.
	/// </summary>
	override public void Pause (bool pause){
		
		if(pause||!GameSetting.bMusicOn){
			if(m_bgm) m_bgm.Pause();
		}else{
			if(m_state==LvlState.RUN && m_bgm)
			m_bgm.Play();
		}
		
		GD.bPause = pause;
		m_xox.gameObject.SendMessage("msgPause");
		m_startCounter.Pause(GD.bPause);
		
		if(m_sndTimeWarning){
			if(pause)  m_sndTimeWarning.audio.Pause();
			else if(m_sndTimeWarning.audio.enabled)	m_sndTimeWarning.audio.Play();
		}
		System.GC.Collect();
	}
	
	/// <summary>
	/// Every state change goes through here so m_fStateChangedTm stays in step with m_state.
	/// </summary>
	override public void ChangeState(LvlState _state){
		m_state = _state;
		m_fStateChangedTm = Time.time;
	}
	
	/////////// message handling////////////

	override public void msgCatchScoreItem(int nScoreItemType){
		// Types 0 to 2 each add one to their counter and their score rate; any other value is
		// ignored.
		switch(nScoreItemType){
		case 0:
			GD.nMuTongCnt ++;
			GD.nCurrScore += GD.MARK_RATE_MUTONG;
			break;
		case 1:
			GD.nCockCnt ++;
			GD.nCurrScore += GD.MARK_RATE_COCK;
			break;
		case 2:
			GD.nPigCnt ++;
			GD.nCurrScore += GD.MARK_RATE_PIG;
			break;
		}
	}
	
	/// <summary>
	/// Enters END, records why, tells the racer to finish and stops the rush animation. Update
	/// stops calling it after the state leaves RUN.
	/// </summary>
	override public void msgEnterFinalLine(EndType _endType){
		ChangeState(LvlState.END);
		
		m_endType = _endType;
		m_xox.gameObject.SendMessage("msgFinish");
		
		m_aniTxRush.Play(false);
	}
	
	/// <summary>
	/// Only works in RUN. It stops the warning sound so Update restarts it if time falls below 10
	/// again, and caps time at 60: 8 s plus 20 gives 28, 50 plus 20 gives 60.
	/// </summary>
	override public void msgAddTime(int _addTm){
		
		if(m_state != LvlState.RUN) 	return;
		
		if(m_sndTimeWarning  != null){
			Destroy(m_sndTimeWarning);
		}
		
		Util.PlaySound("sfxGetTime", false, 0.8f);
		
		m_fLeftTime = Mathf.Min(60, m_fLeftTime+_addTm);
	}
	
	override public void msgShowRushEff(bool _play){
		m_aniTxRush.Play(_play);
	}
	
	/// <summary>
	/// Hits count only in RUN. Lives stop at 0, which Update turns into YouLost, and dropping to
	/// exactly one life schedules the alert 1.2 s later.
	/// </summary>
	override public void msgCollidEntered(){
		if(m_state != LvlState.RUN) 	return;
		
		m_fCollideEnteredTm = Time.time;
		m_nLife = Mathf.Max(m_nLife-1, 0);
		
		m_xox.gameObject.SendMessage("msgVibrate");
		
		Util.PlaySound("sfxBullCry", false);
		
		if(m_nLife == 1)	m_fWaitLifeAlertTm = 1.2f;
	}


}
