using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest {
	static jsXOX Xox() { return (jsXOX)GameObject.Find("pfXOX").GetComponent(typeof(jsXOX)); }

	// What the engine's physics does when the bull runs into a trigger.
	static void Hit(string _tag, string _name = null) {
		// Hit stands in for physics. An object already carrying that name is reused, so
		// checkpoints made by a test keep their identity between hits; otherwise a new tagged
		// object is made. A fresh Collider goes straight to the bull's trigger handler on every
		// hit.
		GameObject go = GameObject.Find(_name ?? _tag) ?? new GameObject(_name ?? _tag) { tag = _tag };
		Xox().OnTriggerEnter((Collider)go.AddComponent(typeof(Collider)));
		PlayerLoop.Frame();
	}

	void StartRace(params string[] _prefs) {
		// bUserGuided=1 comes first so the tutorial is skipped; the tutorial test boots without
		// it.
		Boot(new[] { "bUserGuided=1" }.Concat(_prefs).ToArray());
		Tap("en_btnNewPlay");
		PlayerLoop.Run(3);
		Assert.Contains("sound sfxSayGo", m_log);
		PlayerLoop.Run(5);
		Assert.True(GameObject.Find("Main Camera").audio.isPlaying);
	}

	[Fact]
	public void RaceScoresAndEndsOnTimeIntoTheResult() {
		StartRace("nMoney=100");
		Assert.Equal(1, GD.nPlayCnt);
		float z = Xox().transform.position.z;
		PlayerLoop.Run(1);
		Assert.Equal(z + jsXOX.SPEED, Xox().transform.position.z, 0);
		Hit("Pig");
		Hit("Mutong");
		Assert.Equal(GD.MARK_RATE_PIG + GD.MARK_RATE_MUTONG, GD.nCurrScore);
		Assert.Equal(1, GD.nPigCnt);
		// After Run(22) the race is still on, and seven more steps end it. Money grows from 100 to
		// 160 on the way to the result.
		PlayerLoop.Run(22);
		Assert.Equal("scnRace00", Level);
		PlayerLoop.Run(7);
		Assert.Equal("scnResult", Level);
		Assert.Equal(160, GD.nMoney);
	}

	[Fact]
	public void AVeteranIsGreetedAtRandomNowAndThen() {
		Boot("bUserGuided=1", "nPlayCnt=5");
		Tap("en_btnNewPlay");
		PlayerLoop.Run(2.5f);
		jsScnRace race = (jsScnRace)GameObject.Find("Main Camera").GetComponent(typeof(jsScnRace));
		// with the play count fixed, both of the first two greetings (x 610 and 620) still come up
		var greetings = new HashSet<float>();
		for (int i=0; i<90; i++) {
			race.DecideTalkIdx();
			PlayerLoop.Frame();
			greetings.UnionWith(GUI.drawn.Where(d => d.name == "en_is01" && (d.rect.y == 180 && d.rect.x == 610 || d.rect.y == 190 && d.rect.x == 620)).Select(d => d.rect.x));
		}
		Assert.Equal(2, greetings.Count);
	}

	[Fact]
	public void ObstaclesCostLivesUntilTheRaceIsLost() {
		StartRace();
		// Four hits show the crash image. The life alert sounds only once the loop runs on. The
		// fifth hit, with the fifth vibration, loses the race.
		for (int i=0; i<4; i++) Hit("Obstacle");
		Assert.True(Drawn("PengZhuang"));
		PlayerLoop.Run(1.3f);
		Assert.Contains("sound sfxLifeAlert", m_log);
		Hit("Obstacle");
		Assert.Equal(5, m_log.Count(l => l == "vibrate"));
		PlayerLoop.Run(5.1f);
		Assert.Equal("scnResult", Level);
	}

	[Fact]
	public void ItemsRechargeAndTheBuyDialogBuysOrResumes() {
		StartRace();
		Tap("btnChilli");
		// The second tap comes while the rush is still charging, and the count ends at 2. The
		// charge and the speed animation are gone after Run(3.1).
		Tap("btnChilli");
		Assert.Equal(2, GD.nChillis);
		Assert.True(Xox().m_rushCharge.IsConsume());
		Assert.Contains(GUI.drawn, d => d.name.StartsWith("aniJiaSu_"));
		PlayerLoop.Run(3.1f);
		Assert.False(Xox().m_rushCharge.IsConsume());
		Assert.False(GUI.drawn.Any(d => d.name.StartsWith("aniJiaSu_")));
		Tap("btnFood");
		Assert.Equal(3, GD.nFoods);
		Hit("Obstacle");
		Tap("btnFood");
		Assert.Equal(2, GD.nFoods);
		Tap("btnTime");
		Assert.Equal(2, GD.nSandgls);
		Assert.Contains("sound sfxGetTime", m_log);
		// With no sandglasses left, the time button pauses the game and opens the buy dialog
		// instead.
		GD.nSandgls = 0;
		PlayerLoop.Run(10);
		Tap("btnTime");
		Assert.True(GD.bPause);
		Tap("en_btnBuy");
		// Without IAPHelper.Pay the purchase fails with a message and grants nothing. Once paid,
		// two sandglasses are granted and saved at once.
		PlayerLoop.Run(1);
		Assert.True(Drawn("en_msgConnectionFailed"));
		PlayerLoop.Run(1.5f);
		Assert.Equal(0, GD.nSandgls);
		Tap("en_btnBuy");
		IAPHelper.Pay();
		PlayerLoop.Frame();
		Assert.Equal(2, GD.nSandgls);
		Assert.Equal("2", Saved("nSandgls"));
		Tap("en_btnBack");
		Assert.True(GD.bPause);
		PlayerLoop.Run(0.5f);
		Assert.False(GD.bPause);
		Assert.Equal(1, GD.nSandgls);
	}

	[Fact]
	public void PauseMenuResumesSwitchesReplaysAndGoesBack() {
		StartRace("nMoney=100");
		Tap("btnPause");
		Tap("btnSoundOn");
		Assert.Equal(0, AudioListener.volume);
		Tap("btnMusicOn");
		Assert.False(GameSetting.bMusicOn);
		Tap("btnCtrlTap");
		Assert.False(GD.bTapMode);
		Tap("en_btnResume");
		Assert.True(GD.bPause);
		PlayerLoop.Run(0.5f);
		Assert.False(GD.bPause);
		PlayerLoop.SendAll("OnApplicationPause", true);
		PlayerLoop.Frame();
		Assert.True(GD.bPause);
		Tap("en_btnReplay");
		Assert.Equal(2, m_log.Count(l => l == "level scnRace00"));
		PlayerLoop.Run(8);
		Hit("Pig");
		Tap("btnPause");
		Tap("en_btnBack");
		// Going back to the station raises money from 100 to 150 after one pig.
		Assert.Equal("scnStation", Level);
		Assert.Equal(150, GD.nMoney);
	}

	[Fact]
	public void BullSteersCountsLapsAndTurnsBackFromTheWrongWay() {
		StartRace();
		Input.Touch(60, 440);
		PlayerLoop.Run(0.5f);
		Assert.InRange(Xox().transform.eulerAngles.y, 270, 359);
		Input.Release();
		PlayerLoop.Frame();
		GD.bTapMode = false;
		Input.Tilt(0.5f);
		PlayerLoop.Run(1);
		Assert.InRange(Xox().transform.eulerAngles.y, 1, 90);
		Input.Tilt(0);
		new GameObject("CheckPoint0") { tag = "CheckPoint" };
		new GameObject("CheckPoint1") { tag = "CheckPoint" };
		// A lap counts only when the lap line follows CheckPoint1; after CheckPoint0 it stays 0.
		// Hitting CheckPoint1 again right after a lap marks the bull as going the wrong way.
		Hit("CheckPoint", "CheckPoint0");
		Hit("LapLine");
		Assert.Equal(0, GD.nCurrLaps);
		Hit("CheckPoint", "CheckPoint1");
		Hit("LapLine");
		Assert.Equal(1, GD.nCurrLaps);
		Hit("CheckPoint", "CheckPoint1");
		Assert.True(Xox().isWrongWay);
		float yaw = Xox().transform.eulerAngles.y;
		Tap("en_btnWrongWay");
		Assert.False(Xox().isWrongWay);
		Assert.Equal((yaw + 180) % 360, Xox().transform.eulerAngles.y, 0);
	}

	[Fact]
	public void TutorialGuidesTheFirstRaceOnlyAndTheNextIsNormal() {
		Boot();
		PlayerLoop.Run(8);
		Assert.True(jsUserGuide.IsGuiding());
		Assert.True(GD.bPause);
		Tap(890, 440);
		Tap("btnChilli");
		Assert.Equal(3, GD.nChillis);
		Tap(60, 440);
		Assert.False(GD.bPause);
		PlayerLoop.Run(1.6f);
		Assert.True(jsUserGuide.IsGuiding());
		Tap("btnChilli");
		Assert.Equal(2, GD.nChillis);
		PlayerLoop.Run(1.6f);
		Tap("btnTime");
		// The time button ends the guide and saves bUserGuided. The tutorial race does not raise
		// the play count; the next new race does, and it has no guide.
		Assert.False(jsUserGuide.IsGuiding());
		Assert.Equal("1", Saved("bUserGuided"));
		Assert.Equal(0, GD.nPlayCnt);
		Tap("btnPause");
		Tap("en_btnBack");
		Tap("en_btnNewPlay");
		PlayerLoop.Run(8.6f);
		Assert.False(jsUserGuide.IsGuiding());
		Assert.Equal(1, GD.nPlayCnt);
		PlayerLoop.Run(23);
		Assert.Equal("scnRace00", Level);
		PlayerLoop.Run(7);
		Assert.Equal("scnResult", Level);
	}
}
