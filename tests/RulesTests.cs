/*
 * Checks the game's scoring rules, number printing and the list puller by calling them directly
 * rather than playing a screen.
 */
using UnityEngine;
using Xunit;

public class RulesTests : GameTest {
	[Fact]
	public void RecordsKeepTheBestAndRankByScore() {
		Boot("nBestScore=700", "nBestLaps=5", "nMoney=10");
		GD.nCurrScore = 499;
		GD.nCurrLaps = 2;
		Assert.Equal(0, GD.GetRank());
		// UpdateRecords keeps the higher bests and adds the current score to money: 10 + 499 =
		// 509.
		GD.UpdateRecords();
		Assert.Equal(700, GD.nBestScore);
		Assert.Equal(5, GD.nBestLaps);
		Assert.Equal(509, GD.nMoney);
		int[] ranks = { 3, 2, 1 };
		int[] scores = { 500, 1000, 1500 };
		for (int i=0; i<3; i++) {
			GD.nCurrScore = scores[i];
			Assert.Equal(ranks[i], GD.GetRank());
		}
	}

	[Fact]
	public void PrintIntegerPadsAndOnlyMeasuresWithANegativeLastArgument() {
		GUI.drawn.Clear();
		// Both results come to 30 per digit: 3 × 30 = 90 and 4 × 30 = 120. A negative last
		// argument draws nothing.
		Assert.Equal(90, UIUtil.PrintInteger(0, 0, 7, 4, 3));
		Assert.Equal(3, GUI.drawn.Count);
		Assert.Equal(120, UIUtil.PrintInteger(0, 0, 1234, 4, -1));
		Assert.Equal(3, GUI.drawn.Count);
	}

	[Fact]
	public void PullerSnapsToWholeItemsWithinTheList() {
		Boot();
		UIPuller puller = new UIPuller();
		puller.Init(new Rect(0, 0, 400, 100), 4, 6, 5, false);
		Assert.Equal(200, puller.GetCamConerPos());
		// The list starts at its end, 200. Dragging past it stays there, a 130 drag snaps to 100,
		// and 500 stops at 0.
		Drag(puller, -300);
		Assert.Equal(200, puller.GetCamConerPos());
		Drag(puller, 130);
		Assert.Equal(100, puller.GetCamConerPos());
		Drag(puller, 500);
		Assert.Equal(0, puller.GetCamConerPos());
	}

	static void Drag(UIPuller _puller, float _dx) {
		Input.Touch(200, 50);
		Step(_puller);
		Input.Touch(200 + _dx, 50);
		Step(_puller);
		Assert.True(_puller.IsMoving());
		Input.Release();
		Step(_puller);
		Step(_puller);
		Assert.False(_puller.IsMoving());
	}

	static void Step(UIPuller _puller) {
		Toucher.Update();
		_puller.Update();
		PlayerLoop.Frame();
	}
}
