/*
 * Exercises the shop through session commands and checks the printed log lines, ballpoints, the
 * ads flag and the stage buttons. A store is made to pay by setting its static paid flag in the
 * session's before hook. That hook runs after the constructor resets static fields and before the
 * scene is built, so a flag set any earlier would be cleared.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// Job 18: the shop. The stores answer unpaid; only these tests' own calls set them to paid.
public class shopTests {

	[Fact]
	public void theShopOpensAndTheStoreRefusesPurchasesAndRestores(){
		// No hook sets a paid flag here, so both purchases and the restore must fail and grant
		// nothing.
		var s = new session();
		string printed = s.run("press showShop shop; press buyItem js_iap_bp_1; press buyItem js_iap_unlock_stage2; press restorePurchases; wait 0.1");
		Assert.True(printed.IndexOf("preloader shown") < printed.IndexOf("preloader hidden"));
		Assert.Equal("BUY BALLPOINTS", s.text("ui.bp_Title"));
		Assert.Contains("IOSNativePopUpManager: Transaction Failed - js_iap_bp_1", printed);
		Assert.Contains("IOSNativePopUpManager: Restoring Failed", printed);
		Assert.Equal(0, s.game.ballpoints);
		Assert.True(s.scene.stageBtns[1].GetComponent<stageUIcontroller>().locked);
	}

	[Fact]
	public void aPaidNativeStoreGrantsPointsAdRemovalAndStages(){
		var s = new session(before: () => IOSInAppPurchaseManager.paid = true);
		string printed = s.run("press buyItem js_iap_bp_1; press buyItem js_iap_remove_ads; wait 0.1");
		Assert.Equal(750, s.game.ballpoints);
		Assert.False(s.ui.adsEnabled);
		// Stage numbers are one-based and button indices zero-based: stage 2 is ui.stageBtns.1,
		// and stage 15 is ui.stageBtns.14.
		for(int stage = 2; stage <= 15; stage++){
			s.run("press buyItem js_iap_unlock_stage" + stage + "; wait 0.1");
			Assert.True(s.find("ui.stageBtns." + (stage - 1) + ".activeInfo").activeSelf);
			Assert.Equal("YOU HAVE UNLOCKED STAGE " + stage + "!", s.text("ui.unlockText"));
			Assert.Contains("ach_stage" + stage + "_unlock", GameCenterManager.achievements);
		}
		Assert.Contains("GameAnalytics business event: EUR 99 Ball Points 750BP Points Shop", printed);
	}

	[Fact]
	public void aPaidEngineStoreGrantsThroughProcessPurchase(){
		// Only the engine store is paid here, not the native store used in the test above.
		var s = new session(before: () => UnityPurchasing.paid = true);
		string printed = s.run("press buyItem js_iap_bp_2; press buyItem js_iap_unlock_stage3; wait 1.1");
		Assert.Equal(1500, s.game.ballpoints);
		Assert.True(s.find("ui.stageBtns.2.activeInfo").activeSelf);
		Assert.Equal("YOU HAVE UNLOCKED STAGE 3!", s.text("ui.unlockText"));
		Assert.Contains("GameAnalytics business event (store receipt): EUR 199 Ball Points js_iap_bp_2", printed);
	}
}
