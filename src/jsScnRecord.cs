/*
 * Shows the best laps and best score on a static screen with one back button to the station scene.
 * Start loads the language-prefixed image set and the number texture and starts the camera's music
 * if it is enabled. OnGUI then redraws the frames, labels and the two GD record values every
 * frame.
 */
using UnityEngine;
using Boo.Lang.Runtime;

/// <summary>
/// jsScnRecord
/// <para> jsScnRecord class. </para>
/// </summary>
[System.Serializable]
public class jsScnRecord : Scene {
	
	override public void Awake() {
		useGUILayout = false;
		System.GC.Collect();
	}
	
	#region Vars
	Texture2D m_txImgset1;
	Texture2D m_txNumbers;
	AudioSource m_bgm;
	#endregion
	
	#region Start
	override public void Start() {
		base.Start();
		GD.bPause = false;
		
		// 리소스로딩
		m_txImgset1 = Resources.Load("Textures/UI/" + GD.Lang() + "is01") as Texture2D;
		m_txNumbers = Resources.Load("Textures/UI/isNumbers") as Texture2D;
		m_bgm = GameObject.Find("Main Camera").audio;
		// With this set, the music ignores AudioListener.volume, which the station's sound toggle
		// sets to 0 or 1. Only GameSetting.bMusicOn then decides whether the music plays.
		m_bgm.ignoreListenerVolume = true;
		if (GameSetting.bMusicOn) m_bgm.Play();
	}
	#endregion
	
	#region Update
	override public void Update() {
		base.Update();
	}
	#endregion
	
	#region OnGUI
	override public void OnGUI() {
		UIUtil.DrawBGTexAs4G("bg01");
		UIUtil.DrawHorzScalableFrameAs4G(14,8, 328, 624, m_txImgset1, new Rect(963,3,54,622));
		UIUtil.DrawHorzScalableFrameAs4G(354,8, 592, 624, m_txImgset1, new Rect(963,3,54,622));
		UIUtil.DrawTexAs4G(34,146, m_txImgset1, new Rect(0,605,281,348));
		
		// btnBack
		UIUtil.DrawHorzFrameAs4G(52,520,250,96,m_txImgset1, new Rect(847,71,64,100));
		if (UIUtil.ButtonAs4G(64,520, GD.Lang() + "btnBack", GD.Lang() + "btnBackD")) {
			Util.PlaySound("sfxBtnDown");
			LoadLevel("scnStation");
        }
		
		UIUtil.DrawTexAs4G(526,76, m_txImgset1, new Rect(273,512,241,69));
		
		// BESTLAPS
		UIUtil.DrawTexAs4G(380,186, m_txImgset1, new Rect(480,610,222,44));
        UIUtil.PrintInteger(670,180, GD.nBestLaps,2);
		
		// BESTSCORE
		UIUtil.DrawTexAs4G(382,286, m_txImgset1, new Rect(516,564,247,44));
        UIUtil.PrintInteger(670,280, GD.nBestScore,2);
	}	
	#endregion
}
