/*
 * Two scenario tests drive the byre scene with GameTest's taps and drags, then check the recorded
 * GUI draws, the suit texture on the bull model, GD's money and gear, saved prefs and the current
 * level. The first shows a previewed suit reverting to the bought one on leaving, and the speed
 * rate after a restart; the second covers index marks, strip scrolling, turntable drag, an item
 * purchase and the round trip to the store.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ByreTests : GameTest {
	[Fact]
	public void ByrePreviewsBuysAndRevertsOnBack() {
		Boot("bUserGuided=1", "nMoney=500");
		Tap("en_btnByre");
		PlayerLoop.Frame();
		Transform suit = GameObject.Find("pfXOX").transform.Find("Suit");
		Assert.Equal("000_Plain", suit.renderer.material.mainTexture.name);
		Assert.True(Drawn("en_btnAvtSuitD"));
		Assert.False(Drawn("en_btnBuy"));
		Tap("itm002_Spot");
		Assert.Equal("002_Spot", suit.renderer.material.mainTexture.name);
		Tap("en_btnBuy");
		Assert.True(Drawn("en_msgIntroShop"));
		Tap("en_btnBack", 1);
		Assert.False(Drawn("en_msgIntroShop"));
		Tap("itm001_Stripe");
		Tap("en_btnBuy");
		Assert.Equal(100, GD.nMoney);
		Assert.Equal("001_Stripe", GD.gear.GetOldSuit());
		Assert.Contains("001_Stripe", Saved("gearOwned"));
		Tap("itm003_Star");
		Tap("en_btnBack");
		Assert.Equal("scnStation", Level);
		Assert.Equal("001_Stripe", GD.gear.GetSuit());
		Assert.StartsWith("001_Stripe,", Saved("gearWorn"));
		Restart();
		Assert.Equal(102, GD.gear.GetSpeedRate());
	}

	[Fact]
	public void ByreSectionsStripModelAndShop() {
		Boot("bUserGuided=1", "nMoney=300");
		Tap("en_btnByre");
		PlayerLoop.Run(2.1f);
		Assert.True(GameObject.Find("Main Camera").audio.isPlaying);
		// four index marks for seven suits, centred under the strip (20..628)
		var marks = GUI.drawn.Where(d => d.name == "en_is01" && d.rect.y == 604).ToList();
		Assert.Equal(4, marks.Count);
		// Centred means equal margins: 20 + 628 = 648, so the first mark's left edge plus the last
		// mark's right edge must equal it.
		Assert.Equal(648, marks[0].rect.x + marks[3].rect.xMax, 3);
		Drag(400, 500, -160, 0);
		PlayerLoop.Frame();
		Assert.Equal(32, Find("itm001_Stripe").x, 3);
		Tap(700, 500);
		Assert.Equal("000_Plain", GD.gear.GetSuit());
		Drag(400, 250, 100, 0);
		// The Transform stub wraps angles into 0..360, so a turn of 30 degrees back from 0 reads
		// as 330.
		Assert.Equal(330, GameObject.Find("Turntable").transform.eulerAngles.y, 3);
		Tap("en_btnAvtHorn");
		Assert.True(Drawn("itm100_Bone"));
		Tap("en_btnItem");
		Tap("en_btnBuy");
		Assert.Equal(9, GD.nChillis);
		Assert.Equal(0, GD.nMoney);
		Tap("en_btnBuy");
		Tap("en_btnBuy", 1);
		Assert.Equal("scnStore", Level);
		Assert.True(GD.isFromByreToStore);
		Tap("en_btnBack");
		Assert.Equal("scnByre", Level);
	}
}
