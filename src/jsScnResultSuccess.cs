/*
 * Runs an end-of-race tally screen. It counts three values up from zero one step at a time, then
 * reveals the total score and, if GD.GetRank() is above 0, a trophy with a light animation. Update
 * drives a timed state machine: GoNextState records a target state and a delay, and when m_sleepTm
 * runs out the target becomes m_state and its case runs. OnGUI draws each section once m_state has
 * reached it. Replay and back buttons appear after three seconds, and a review dialog can be drawn
 * on top, which switches the screen buttons off through bUpdateUI.
 */
using UnityEngine;
using Boo.Lang.Runtime;

[System.Serializable]
public class jsScnResultSuccess : Scene {
	#region Types
	/// <summary>
	/// Declaration order matters: OnGUI tests m_state with &gt;=, so each later state also keeps
	/// every earlier section on screen.
	/// </summary>
	[System.Serializable]
	public enum ResultState {
		NONE,
		CNT_TONG,
		CNT_COCK,
		CNT_PIG,
		SHOW_TOTALSCORE,
		SHOW_TROPHY,
		END
	}
	
	[System.Serializable]
	public enum ScreenState {
		SCREEN,
		MSG_REVIEW
	}
	#endregion
	
	#region Vars
	Texture2D m_txImgset1;
	Texture2D m_txNumbers;
	TxAnimator m_aniTxTrophyEff;
	ScreenState m_screenState;
	bool m_bShowedReveiwDlg;
	
	ResultState m_state;
	ResultState m_nextState;
	float m_sleepTm;
	
	/// <summary>
	/// These are the values on screen. They start at 0 and are raised by Update until they reach
	/// GD.nMuTongCnt, GD.nCockCnt and GD.nPigCnt.
	/// </summary>
	public int m_nMuTongCnt;
	public int m_nCockCnt;
	public int m_nPigCnt;
	#endregion
	
	public jsScnResultSuccess() {			// constructor
		m_screenState = ScreenState.SCREEN;
		m_state = ResultState.NONE;
		m_nextState = ResultState.NONE;
	}
	
	override public void Awake() {
		useGUILayout = false;
	}
	
	#region Start
	override public void Start() {
		base.Start();
		GD.UpdateRecords();
		
		// 리소스로딩
		m_txImgset1 = Resources.Load("Textures/UI/" + GD.Lang() + "is01") as Texture2D;
		m_txNumbers = Resources.Load("Textures/UI/isNumbers") as Texture2D;
		m_aniTxTrophyEff = new TxAnimator("UI/aniLight_", 15, 1.5f, false);
		m_aniTxTrophyEff.SetPos(720,26);
	}	
	#endregion
	
	/// <summary>
	/// Does not change m_state itself. Update copies m_nextState into m_state only once m_sleepTm
	/// has dropped to 0 or below.
	/// </summary>
	public virtual void GoNextState(float _sleepTm, ResultState _state) {
		m_nextState = _state;
		m_sleepTm = _sleepTm;
	}
	
	#region Update
	override public void Update() {
		base.Update();
		m_aniTxTrophyEff.Update();
		
		// The else branch runs on the first frame after the timer reaches 0 or below, and any
		// overshoot is dropped. A counting state keeps m_nextState unchanged, so its case runs
		// again after each short sleep until it schedules the next state.
		if (m_sleepTm > 0) m_sleepTm -= Time.deltaTime;
		else {
			m_state = m_nextState;
			switch (m_state) {
			case ResultState.NONE:
				GoNextState(0.5f, ResultState.CNT_TONG);
				break;
			case ResultState.CNT_TONG:
				Util.PlaySound("sfxCount", false, 0.5f);
				if (m_nMuTongCnt >= GD.nMuTongCnt) {
					GoNextState(1.5f, ResultState.CNT_COCK);
				} else {
					// Step delay is Min(0.05, 1/target), with Max(1, ...) guarding the division. A
					// target of 5 gives Min(0.05, 0.2) = 0.05 s per step; a target of 40 gives
					// 0.025 s, so about one second in total. The count sound also plays on the
					// final pass that finds the target reached.
					m_sleepTm = Mathf.Min(0.05f, 1.0f / Mathf.Max(1, GD.nMuTongCnt));
					m_nMuTongCnt ++;
				}
				break;
			case ResultState.CNT_COCK:
				Util.PlaySound("sfxCount", false, 0.5f);
				if (m_nCockCnt >= GD.nCockCnt) {
					GoNextState(1.5f, ResultState.CNT_PIG);
				} else {
					m_sleepTm = Mathf.Min(0.05f, 1.0f / Mathf.Max(1, GD.nCockCnt));
					m_nCockCnt ++;
				}
				break;
			case ResultState.CNT_PIG:
				Util.PlaySound("sfxCount", false, 0.5f);
				if (m_nPigCnt >= GD.nPigCnt) {
					GoNextState(1.5f, ResultState.SHOW_TOTALSCORE);
				} else {
					m_sleepTm = Mathf.Min(0.05f, 1.0f / Mathf.Max(1, GD.nPigCnt));
					m_nPigCnt ++;
				}
				break;
			case ResultState.SHOW_TOTALSCORE:
				Util.PlaySound("sfxTotalMarkBalloon", false, 0.3f);
				GoNextState(3.0f, ResultState.SHOW_TROPHY);
				break;
			case ResultState.SHOW_TROPHY:
				// The rank is 1-based: ranks 1 to 3 later select aTrophyRects[0] to [2] in OnGUI,
				// and rank 0 shows no trophy.
				if (GD.GetRank() > 0) {
					Util.PlaySound("sfxTrophy");
					m_aniTxTrophyEff.Play();
				}
				// END has no case, so once it is reached Update does nothing further in the
				// switch.
				GoNextState(0, ResultState.END);
				break;
			}
		}
	}
	#endregion

	#region OnGUI
	override public void OnGUI() {
		// This is passed to the replay and back buttons, so they receive false while the review
		// dialog is open.
		bool bUpdateUI = (m_screenState != ScreenState.MSG_REVIEW);
		UIUtil.DrawBGTexAs4G("bg01");
		UIUtil.DrawHorzScalableFrameAs4G(40,26, 890,512, m_txImgset1 ,new Rect(512, 00, 64, 500));
		
		// 돈, 샤프트
		UIUtil.DrawTexAs4G(56,70, m_txImgset1, new Rect(795, 6, 63, 63));
		UIUtil.PrintInteger(125,76, GD.nMoney, 4);
		
		if (m_state >= ResultState.CNT_TONG) {
			// 뮤통
			UIUtil.DrawTexAs4G(192,160, m_txImgset1, new Rect(086, 110, 98, 122));
			UIUtil.DrawTexAs4G(330,200, m_txNumbers, new Rect(437,206,42,60));
			UIUtil.PrintInteger(418,200, m_nMuTongCnt,2);
			UIUtil.DrawTexAs4G(546,200, m_txNumbers, new Rect(390,206,44,60));
			UIUtil.PrintInteger(640,200, GD.MARK_RATE_MUTONG*m_nMuTongCnt, 2);
		}
		
		if (m_state >= ResultState.CNT_COCK) {
			// 써커
			UIUtil.DrawTexAs4G(178,270, m_txImgset1, new Rect(194, 114, 113, 114));
			UIUtil.DrawTexAs4G(330,310, m_txNumbers, new Rect(437,206,42,60));
			UIUtil.PrintInteger(418,310, m_nCockCnt,2);
			UIUtil.DrawTexAs4G(546,310, m_txNumbers, new Rect(390,206,44,60));
			UIUtil.PrintInteger(640,310, GD.MARK_RATE_COCK*m_nCockCnt, 2);
		}
		
		if (m_state >= ResultState.CNT_PIG) {
			// 돼지
			UIUtil.DrawTexAs4G(182,400, m_txImgset1, new Rect(360, 007, 115,103));
			UIUtil.DrawTexAs4G(330,420, m_txNumbers, new Rect(437,206,42,60));
			UIUtil.PrintInteger(418,420, m_nPigCnt,2);
			UIUtil.DrawTexAs4G(546,420, m_txNumbers, new Rect(390,206,44,60));
			UIUtil.PrintInteger(640,420, GD.MARK_RATE_PIG*m_nPigCnt, 2);
		}
		
		if (m_state >= ResultState.SHOW_TOTALSCORE) {
			// 종합점수
			int nScoreLength = 1;
			// Digit count of the score: 250 gives Log10 = 2.398, plus 1 is 3.398, truncated to 3.
			// A score of 0 or below keeps 1 and skips the log.
			if (GD.nCurrScore > 0) nScoreLength = (int)(Mathf.Log10(GD.nCurrScore)+1);
			// The backdrop texture is drawn only for scores of fewer than 4 digits.
			if (nScoreLength < 4) {
				UIUtil.DrawTexAs4G(320,000, 360,192, m_txImgset1, new Rect(80,244,180,096));
			}
			// Centres the number on x = 480 at 54 units per digit: 3 digits give 480 - 81 = 399.
			UIUtil.PrintInteger((int)(480-nScoreLength*54f/2),46, GD.nCurrScore, 1);
		}
		
		if (m_state >= ResultState.SHOW_TROPHY) {
			// 트로피
			int nRank = GD.GetRank();
			Rect[] aTrophyRects = new Rect[] {
				new Rect(421,358, 88, 110),
				new Rect(367,237, 88, 110),
				new Rect(273,237, 88, 110)
			};
			if (nRank > 0) {
				UIUtil.DrawTexAs4G(779, 44, m_txImgset1, aTrophyRects[nRank-1]);
				m_aniTxTrophyEff.OnGUI();
			}
		}
		
		// The buttons depend only on time since the scene loaded, not on m_state, so they can
		// appear before the tally finishes.
		if (Time.timeSinceLevelLoad > 3) {
			// 다시하기 버튼
			if (UIUtil.ButtonAs4G(680,530, GD.Lang()+"btnReplay", GD.Lang()+"btnReplayD", bUpdateUI)) {
				Util.PlaySound("sfxBtnDown");
				// Replay copies GD.bPursuer into the continue flag, then reloads the current level
				// by two-digit name: nCurLevel 3 loads "scnRace03".
				GD.bContinueMode = GD.bPursuer;
				LoadLevelByLoadingScreen("scnRace" + GD.nCurLevel.ToString("D2"), 1.5f);
			}
			
			// 목록가기 버튼
			if (UIUtil.ButtonAs4G(40,530, GD.Lang()+"btnBack", GD.Lang()+"btnBackD", bUpdateUI)) {
				Util.PlaySound("sfxBtnDown");
				LoadLevel("scnStation");
			}
		}
		
		// 리뷰요청창 출력
		if (Time.timeSinceLevelLoad > 1000000
			&& GD.bReviewed == false && m_bShowedReveiwDlg == false && GD.nPlayCnt > 0 && GD.nPlayCnt % 10000000 == 0) {
			m_screenState = ScreenState.MSG_REVIEW;
			m_bShowedReveiwDlg = true;
		}
		// This is drawn after everything else in OnGUI so the dialog appears on top.
		if (m_screenState == ScreenState.MSG_REVIEW) ShowDlgReview();
	}
	#endregion
	
	#region ShowDlg
	/// <summary>
	/// Both buttons return to SCREEN, which re-enables the screen buttons. Only the review button
	/// sets GD.bReviewed and calls GD.Save().
	/// </summary>
	public virtual void ShowDlgReview() {
		UIUtil.DrawHorzScalableFrameAs4G(0,0, 960,640, m_txImgset1, new Rect(740, 10, 4, 4));
		UIUtil.DrawHorzScalableFrameAs4G(0,0, 960,640, m_txImgset1, new Rect(740, 10, 4, 4));
		UIUtil.DrawHorzScalableFrameAs4G(0,0, 960,640, m_txImgset1, new Rect(740, 10, 4, 4));
		UIUtil.DrawHorzScalableFrameAs4G(0,0, 960,640, m_txImgset1, new Rect(740, 10, 4, 4));
		UIUtil.DrawHorzScalableFrameAs4G(196,080, 588,490, m_txImgset1, new Rect(658, 003, 60,251));
		UIUtil.DrawTexAs4G(UIUtil.SafeXPos(495,-89),98, m_txImgset1, new Rect(286, 684, 178,50));
		UIUtil.DrawTexAs4G(UIUtil.SafeXPos(495,-240),170, GD.Lang()+"msgReview");
		
		UIUtil.DrawHorzScalableFrameAs4G(346,380, 300,70, m_txImgset1, new Rect(782, 71, 64,100));
		if (UIUtil.ButtonAs4G(UIUtil.SafeXPos(495,-126),390, GD.Lang()+"btnReview", GD.Lang()+"btnReviewD")) {
			Util.PlaySound("sfxBtnDown");
			m_screenState = ScreenState.SCREEN;
			GD.bReviewed = true;
			GD.Save();
		}
		UIUtil.DrawHorzScalableFrameAs4G(346,470, 300,70, m_txImgset1, new Rect(782, 71, 64,100));
		if (UIUtil.ButtonAs4G(UIUtil.SafeXPos(495,-126),480, GD.Lang()+"btnUnreview", GD.Lang()+"btnUnreviewD")) {
			Util.PlaySound("sfxBtnDown");
			m_screenState = ScreenState.SCREEN;
		}
	}
	
	#endregion
}
