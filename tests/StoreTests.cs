/*
 * Buys the pursuer through the store, first unpaid and then paid through IAPHelper.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest {
	[Fact]
	public void StoreFailsUnpaidGrantsAPaidProductAndGoesBack() {
		Boot("bUserGuided=1", "nBestLaps=1");
		Tap("en_btnContinue");
		Tap("en_btnBuy");
		Assert.Equal(7, GUI.drawn.Count(d => d.name.StartsWith("ico")));
		Tap("en_btnBuy");
		PlayerLoop.Run(1);
		Assert.True(Drawn("en_msgConnectionFailed"));
		Assert.False(GD.bPursuer);
		Tap("en_btnBuy");
		// A tap while the failure message shows leaves the buy state at -1.
		Assert.Equal(-1, jsScnStore.GetBuyItemSetState());
		PlayerLoop.Run(1.5f);
		Tap("en_btnBuy");
		IAPHelper.Pay();
		PlayerLoop.Frame();
		Assert.True(GD.bPursuer);
		Assert.Equal("1", Saved("bPursuer"));
		Tap("en_btnBack");
		Assert.Equal("scnStation", Level);
	}
}
