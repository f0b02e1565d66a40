using UnityEngine;

/// <summary>
/// GD
/// <para> Game data: the race's counts, the records, the money and items, and what the player owns.
/// Load and Save keep what outlives a race in PlayerPrefs. </para>
/// </summary>
public class GD {
	public const int MARK_RATE_MUTONG = 10;
	public const int MARK_RATE_COCK = 20;
	public const int MARK_RATE_PIG = 50;
	// Score needed for the trophy of rank 1, 2 and 3.
	public static int[] RANK_SCORES = { 1500, 1000, 500 };
	public static string[] LANGS = { "en_", "ko_" };
	
	// race
	public static bool bPause;
	public static bool bContinueMode;
	public static int nCurLevel;
	public static int nCurrLaps;
	public static int nCurrScore;
	public static int nMuTongCnt;
	public static int nCockCnt;
	public static int nPigCnt;
	public static bool isFromByreToStore;
	public static Gear gear;
	
	// saved
	public static int nMoney;
	public static int nBestLaps;
	public static int nBestScore;
	public static int nPlayCnt;
	public static int nChillis = 3;
	public static int nFoods = 3;
	public static int nSandgls = 3;
	public static bool bPursuer;
	public static bool bMagicTimer;
	public static bool bMacrobian;
	public static bool bUserGuided;
	public static bool bReviewed;
	public static bool bFBLike;
	public static bool bTapMode = true;
	static int s_nLang;
	
	public static string Lang() { return LANGS[s_nLang]; }
	public static void SwitchLang() { s_nLang = 1 - s_nLang; }
	
	public static void Load() {
		nMoney = PlayerPrefs.GetInt("nMoney", 0);
		nBestLaps = PlayerPrefs.GetInt("nBestLaps", 0);
		nBestScore = PlayerPrefs.GetInt("nBestScore", 0);
		nPlayCnt = PlayerPrefs.GetInt("nPlayCnt", 0);
		nChillis = PlayerPrefs.GetInt("nChillis", 3);
		nFoods = PlayerPrefs.GetInt("nFoods", 3);
		nSandgls = PlayerPrefs.GetInt("nSandgls", 3);
		bPursuer = PlayerPrefs.GetInt("bPursuer", 0) == 1;
		bMagicTimer = PlayerPrefs.GetInt("bMagicTimer", 0) == 1;
		bMacrobian = PlayerPrefs.GetInt("bMacrobian", 0) == 1;
		bUserGuided = PlayerPrefs.GetInt("bUserGuided", 0) == 1;
		bReviewed = PlayerPrefs.GetInt("bReviewed", 0) == 1;
		bFBLike = PlayerPrefs.GetInt("bFBLike", 0) == 1;
		bTapMode = PlayerPrefs.GetInt("bTapMode", 1) == 1;
		s_nLang = PlayerPrefs.GetInt("nLang", 0);
		GameSetting.bSoundOn = PlayerPrefs.GetInt("bSoundOn", 1) == 1;
		GameSetting.bMusicOn = PlayerPrefs.GetInt("bMusicOn", 1) == 1;
		AudioListener.volume = GameSetting.bSoundOn?1:0;
		gear = new Gear();
		gear.Load();
	}
	
	public static void Save() {
		PlayerPrefs.SetInt("nMoney", nMoney);
		PlayerPrefs.SetInt("nBestLaps", nBestLaps);
		PlayerPrefs.SetInt("nBestScore", nBestScore);
		PlayerPrefs.SetInt("nPlayCnt", nPlayCnt);
		PlayerPrefs.SetInt("nChillis", nChillis);
		PlayerPrefs.SetInt("nFoods", nFoods);
		PlayerPrefs.SetInt("nSandgls", nSandgls);
		PlayerPrefs.SetInt("bPursuer", bPursuer?1:0);
		PlayerPrefs.SetInt("bMagicTimer", bMagicTimer?1:0);
		PlayerPrefs.SetInt("bMacrobian", bMacrobian?1:0);
		PlayerPrefs.SetInt("bUserGuided", bUserGuided?1:0);
		PlayerPrefs.SetInt("bReviewed", bReviewed?1:0);
		PlayerPrefs.SetInt("bFBLike", bFBLike?1:0);
		PlayerPrefs.SetInt("bTapMode", bTapMode?1:0);
		PlayerPrefs.SetInt("nLang", s_nLang);
		PlayerPrefs.SetInt("bSoundOn", GameSetting.bSoundOn?1:0);
		PlayerPrefs.SetInt("bMusicOn", GameSetting.bMusicOn?1:0);
		if (gear != null) gear.Save();
		PlayerPrefs.Save();
	}
	
	// Resets the race's counts; a continue race goes on from the best laps.
	public static void InitStage() {
		nCurrLaps = bContinueMode ? nBestLaps : 0;
		nCurrScore = 0;
		nMuTongCnt = 0;
		nCockCnt = 0;
		nPigCnt = 0;
	}
	
	// Keeps the best laps and score, and adds the race's score to the money.
	public static void UpdateRecords() {
		nBestLaps = Mathf.Max(nBestLaps, nCurrLaps);
		nBestScore = Mathf.Max(nBestScore, nCurrScore);
		nMoney += nCurrScore;
		Save();
	}
	
	// 0 for no trophy, else the trophy's rank 1 to 3.
	public static int GetRank() {
		for (int i=0; i<RANK_SCORES.Length; i++) {
			if (nCurrScore >= RANK_SCORES[i]) return i+1;
		}
		return 0;
	}
}
