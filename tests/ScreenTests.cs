/*
 * Walks the menus from boot through the station to each screen and checks the level reached, the
 * drawn buttons and the saved prefs. Restart and a second Boot replay startup on the prefs written
 * so far.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests : GameTest {
	[Fact]
	public void BootLoadsTheTutorialRaceForANewPlayerAndTheStationOnceGuided() {
		Boot();
		Assert.Equal(new[] { "level scnLoading", "level scnRace00" }, m_log.Where(l => l.StartsWith("level")));
		// Once loading is done, the loader component is gone from its object.
		Assert.Null(GameObject.Find("Loader").GetComponent(typeof(jsScnLoading)));
		Boot("bUserGuided=1");
		Assert.Equal("scnStation", Level);
	}

	[Fact]
	public void StationLeadsToEachScreenAndBack() {
		Boot("bUserGuided=1");
		Assert.True(Drawn("en_btnContinueG"));
		Assert.Contains(GUI.drawn, d => d.name.StartsWith("aniLeaf_"));
		Tap("en_btnTrophy");
		Assert.Equal("scnRecord", Level);
		Tap("en_btnBack");
		Tap("en_btnByre");
		Assert.Equal(new[] { "level scnLoading", "level scnByre" }, m_log.Where(l => l.StartsWith("level")).TakeLast(2));
		PlayerLoop.Frame();
		Tap("en_btnBack");
		Tap("en_btnLang");
		Assert.True(Drawn("ko_btnNewPlay"));
		Tap("ko_btnNewPlay");
		PlayerLoop.Frame();
		Assert.Equal("scnRace00", Level);
		Assert.False(GD.bContinueMode);
	}

	[Fact]
	public void ContinueNeedsThePursuer() {
		Boot("bUserGuided=1", "nBestLaps=3");
		Tap("en_btnContinue");
		Assert.True(Drawn("en_msgBuyPursuer"));
		// While the pursuer message is up, the New Play tap starts nothing; Back closes only the
		// message.
		Tap("en_btnNewPlay");
		Assert.Equal("scnStation", Level);
		Tap("en_btnBack");
		Assert.False(Drawn("en_msgBuyPursuer"));
		Tap("en_btnContinue");
		Tap("en_btnBuy");
		Assert.Equal("scnStore", Level);
		Assert.False(GD.isFromByreToStore);
		// With the pursuer owned, continue resumes a race at the best lap count.
		Boot("bUserGuided=1", "nBestLaps=3", "bPursuer=1");
		Tap("en_btnContinue");
		PlayerLoop.Run(0.1f);
		Assert.Equal("scnRace00", Level);
		Assert.Equal(3, GD.nCurrLaps);
	}

	[Fact]
	public void OptionsAreSavedAndSurviveARestart() {
		Boot("bUserGuided=1");
		AudioSource bgm = GameObject.Find("Main Camera").audio;
		Tap("en_btnOptions");
		Tap("btnSoundOn");
		Assert.Equal(0, AudioListener.volume);
		Tap("btnMusicOn");
		Assert.False(bgm.isPlaying);
		Tap("btnMusicOff");
		Assert.True(bgm.isPlaying);
		Tap("btnCtrlTap");
		Tap("en_btnBack");
		Assert.Equal("0", Saved("bTapMode"));
		Restart();
		Assert.Equal(0, AudioListener.volume);
		Assert.False(GD.bTapMode);
		Tap("en_btnOptions");
		Tap("en_btnCredits");
		Assert.Equal("scnCredits", Level);
	}

	[Fact]
	public void RecordsShowTheSavedBests() {
		Boot("bUserGuided=1", "nBestLaps=12", "nBestScore=3450");
		Tap("en_btnTrophy");
		// A 12 draws two digits on the laps row and a 3450 draws four on the score row.
		Assert.Equal(2, GUI.drawn.Count(d => d.name == "isNumbers" && d.rect.y == 180));
		Assert.Equal(4, GUI.drawn.Count(d => d.name == "isNumbers" && d.rect.y == 280));
	}

	[Fact]
	public void CreditsRollInsideTheClipRectThenBack() {
		Boot("bUserGuided=1");
		Tap("en_btnOptions");
		Tap("en_btnCredits");
		PlayerLoop.Run(40);
		var names = GUI.drawn.Where(d => d.name == "en_isCredits").ToList();
		Assert.NotEmpty(names);
		// Every credits line stays between y 160 and 580, with a small tolerance on the bottom
		// edge.
		Assert.All(names, d => Assert.True(d.rect.y >= 160 && d.rect.yMax <= 580.01f));
		Tap("en_btnBack");
		Assert.Equal("scnStation", Level);
	}

	[Fact]
	public void ResultCountsUpThenRecordsOnceAndOffersReplayAndBack() {
		Boot("bUserGuided=1", "nMoney=100", "nBestScore=900");
		GD.nCurrScore = 1200;
		GD.nCurrLaps = 4;
		GD.nPigCnt = 24;
		Application.LoadLevel("scnResult");
		PlayerLoop.Run(3.1f);
		// Counting up adds the score to money, 100 + 1200 = 1300, and saves the better score and
		// laps.
		Assert.Equal(1300, GD.nMoney);
		Assert.Equal("1200", Saved("nBestScore"));
		Assert.Equal("4", Saved("nBestLaps"));
		PlayerLoop.Run(8);
		Assert.Contains("sound sfxTrophy", m_log);
		Assert.Equal(24, ((jsScnResultSuccess)GameObject.Find("Main Camera").GetComponent(typeof(jsScnResultSuccess))).m_nPigCnt);
		// Money is still 1300 after the count-up ends, so the score is added only once.
		Assert.Equal(1300, GD.nMoney);
		Tap("en_btnReplay");
		PlayerLoop.Frame();
		Assert.Equal("scnRace00", Level);
		Application.LoadLevel("scnResult");
		PlayerLoop.Run(3.1f);
		Tap("en_btnBack");
		Assert.Equal("scnStation", Level);
	}
}
