/*
 * Exercises the home screen's menus through scripted presses, swipes and waits: stage and ball
 * selection with their swipe pages, unlocking a ball with ball points, help, the platform service
 * buttons, the promo and the reset. Each session can seed PlayerPrefs first. Results are read back
 * from menu states, shown texts, active objects, saved keys and the printed log.
 */
using UnityEngine;
using Xunit;

// Jobs 15 to 17, 20, 21, 23 and 24: the home screen's menus.
public class menuTests {

	[Fact]
	public void stageSelectSwipesAndChoosesOnlyAnUnlockedStage(){
		// Stage 2 is unlocked with a high score of 7, which its stage button shows zero-padded as
		// 07.
		var s = new session(before: () => {
			PlayerPrefs.SetString("jgb_locked_stage2", "unlocked");
			PlayerPrefs.SetInt("jgb_stage2_highscore", 7);
		});
		s.run("press showStageSelect; wait 0.5");
		Assert.Equal("selectStage", s.state("ui.mainUI"));
		Assert.Equal("07", s.text("ui.stageBtns.1.highscore_text"));
		// A swipe of -200 turns one page: the first panel moves to -750 and page index 1 is saved.
		// Going to stage page 2 puts the panel at -1500, so each page is 750 wide.
		s.run("swipe -200; wait 1.1");
		Assert.Equal(1, s.ui.currentStage);
		Assert.Equal(-750f, s.find("ui.swipePanels.0").transform.localPosition.x);
		Assert.Equal(1, PlayerPrefs.GetInt("jgb_selected_stagepage"));
		s.run("swipe 200; wait 1.1; press goToStage 2; wait 1.1");
		Assert.Equal(-1500f, s.find("ui.swipePanels.0").transform.localPosition.x);
		// Stage 3 is still locked, so choosing it leaves gameLevel at 0. Choosing stage 2 sets
		// gameLevel 1, its preview, its target of 20, its leaderboard and its saved index.
		s.run("press selectStage 2");
		Assert.Equal(0, s.game.gameLevel);
		s.run("press selectStage 1");
		Assert.Equal(1, s.game.gameLevel);
		Assert.True(s.find("ui.previewStageContainer.1").activeSelf);
		Assert.Equal(20, s.ui.targetScore);
		Assert.Equal("stage2_sod", s.scene.ios.GetComponent<iosHelper>().leaderboardId);
		Assert.Equal(1, PlayerPrefs.GetInt("jgb_selected_stage"));
		Assert.Equal("stage_goHome", s.state("ui.mainUI"));
		Assert.Equal("07", s.text("ui.introScoreText"));
	}

	[Fact]
	public void ballSelectChoosesAnUnlockedBallOrTheDefaultAndIgnoresALockedOne(){
		var s = new session(before: () => PlayerPrefs.SetString("cb_unlocked_Ball 20", "unlocked"));
		s.run("press showBallSelect; wait 0.5; swipe -200; wait 1.1");
		Assert.Equal(1, s.ui.currentBallPage);
		// Ball 5 is locked, so selecting it keeps the ball menu open. The page index is already
		// back at 0 from goToBallStage.
		s.run("press goToBallStage 0; wait 1.1; press selectBall 5");
		Assert.Equal(0, s.ui.currentBallPage);
		Assert.Equal("balls", s.ui.currentMenu);
		s.run("press selectBall 20; wait 1");
		Assert.Equal("ui.gameBallContainer.20", s.ball);
		Assert.True(s.find("ui.previewBallContainer.20").activeSelf);
		Assert.Equal(20, PlayerPrefs.GetInt("chrasball_ball_nmb"));
		Assert.Equal("Ball 20", s.scene.record.GetComponent<recordController>().ballName);
		Assert.Equal("balls_goHome", s.state("ui.mainUI"));
		// selectDefaultBall returns to ball 0, which is recorded under the name Default Ball.
		s.run("press showBallSelect; wait 0.5; press selectDefaultBall 0");
		Assert.Equal("ui.gameBallContainer.0", s.ball);
		Assert.Equal("Default Ball", s.scene.record.GetComponent<recordController>().ballName);
	}

	[Fact]
	public void ballPointsUnlockABallAndTooFewOpenTheShop(){
		var s = new session(before: () => PlayerPrefs.SetInt("cb_ball_points", 200));
		// The 200 seeded points pay for Ball 2 exactly, as the shown balance drops to 0. Ball 3
		// then finds too few points and shows the not-enough title over its locked info.
		string printed = s.run("press showBallSelect; wait 0.5; press unlockBall 2; wait 1.1");
		Assert.True(s.find("ui.ballBtns.2.activeInfo").activeSelf);
		Assert.Equal("ui.gameBallContainer.2", s.ball);
		Assert.Equal("unlocked", PlayerPrefs.GetString("cb_unlocked_Ball 2"));
		Assert.Equal("YOU HAVE UNLOCKED THE Ball 2!", s.text("ui.unlockText"));
		Assert.Equal("0<color=#FFFFFF90>BP</color>", s.text("game.ballPointsText"));
		Assert.Contains("GameAnalytics design event: Unlocked : Ball 2", printed);
		s.run("press unlockBall 3");
		Assert.Equal("NOT ENOUGH POINTS!", s.text("ui.bp_Title"));
		Assert.True(s.find("ui.ballBtns.3.lockedInfo").activeSelf);
		s.run("press hideUnlock; wait 0.5");
		Assert.False(s.find("ui.unlockPopup").activeSelf);
	}

	[Fact]
	public void helpOpensAndGoesBack(){
		var s = new session();
		s.run("press showHelp; wait 0.5");
		Assert.Equal("showHelp", s.state("ui.mainUI"));
		Assert.True(s.find("ui.backBtn").activeSelf);
		Assert.False(s.ui.previewBall.activeSelf);
		s.run("press goBack; wait 0.9");
		Assert.Equal("hideHelp", s.state("ui.mainUI"));
		Assert.False(s.find("ui.backBtn").activeSelf);
		Assert.True(s.ui.previewBall.activeSelf);
	}

	[Fact]
	public void leaderboardsAchievementsChallengeShareAndRate(){
		var s = new session();
		// One script presses all five service buttons. Each is expected to reach its plug-in
		// through the printed log, some on the iOS side and some on the Android side.
		string printed = s.run("press openLeaderBoard; press showAchievements; press challengeFriends; press shareGame; press rateGameStore");
		Assert.Contains("GameCenterManager shows the leaderboards", printed);
		Assert.Contains("GooglePlayManager shows the achievements", printed);
		Assert.Contains("GameCenterManager shows a challenge on stage1_cod", printed);
		Assert.Contains("GP_AppInvitesController shows an invitation", printed);
		Assert.Contains("AndroidSocialGate shares", printed);
		Assert.Contains("IOSNativeUtility: the store's rating page", printed);
		// Before any game over, the leaderboard button shows the full list. After one, it opens
		// the played stage's leaderboard on both platforms.
		s.gameOver(0);
		printed = s.run("press openLeaderBoard");
		Assert.Contains("GameCenterManager shows leaderboard stage1_cod", printed);
		Assert.Contains("GooglePlayManager shows leaderboard " + s.scene.ios.GetComponent<iosHelper>().leaderboardId_an, printed);
	}

	[Fact]
	public void thePromoRemovesAdsAndAdds1500BallPoints(){
		var s = new session();
		// The promo gives the ad removal and 1500 ball points at once, and a later round shows no
		// banner.
		string printed = s.run("press showPromoPopup; wait 1.1");
		Assert.Equal("showStagePopup", s.state("ui.promoPopup"));
		Assert.False(s.ui.adsEnabled);
		Assert.Contains("AdNetwork: banner hidden", printed);
		Assert.Equal("1500<color=#FFFFFF90>BP</color>", s.text("game.ballPointsText"));
		s.run("press hidePromoPopup; wait 0.5");
		Assert.False(s.find("ui.promoPopup").activeSelf);
		Assert.DoesNotContain("banner shown", s.run("press playGame; wait 1.1"));
	}

	[Fact]
	public void resetLocksAgainClearsScoresBringsAdsBackAndTheSiteOpens(){
		var s = new session(before: () => {
			PlayerPrefs.SetString("cb_unlocked_Ball 3", "unlocked");
			PlayerPrefs.SetString("jgb_locked_stage2", "unlocked");
			PlayerPrefs.SetInt("jgb_stage2_highscore", 30);
			PlayerPrefs.SetInt("jgb_stage1_highscore", 2);
			PlayerPrefs.SetString("jgb_iap_ads_removed", "yes");
			PlayerPrefs.SetInt("cb_ball_points", 500);
		});
		// The reset form of openDaltaVoSite locks the seeded ball and stage again, clears high
		// scores and turns ads back on. Ball points stay until resetBallPoints.
		s.run("press openDaltaVoSite reset");
		Assert.True(s.find("ui.ballBtns.3.lockedInfo").activeSelf);
		Assert.True(s.find("ui.stageBtns.1.lockedInfo").activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("jgb_stage2_highscore"));
		Assert.Equal("00", s.text("ui.introScoreText"));
		Assert.True(s.ui.adsEnabled);
		s.run("press resetBallPoints; wait 1.1");
		Assert.Equal(0, PlayerPrefs.GetInt("cb_ball_points"));
		Assert.Contains("OpenURL: https://", s.run("press openDaltaVoSite site"));
		// Because the stage 1 high score of 2 was cleared, a score of 1 counts as new.
		s.gameOver(1);
		Assert.Equal("NEW HIGHSCORE!", s.text("ui.hs_text"));
		Assert.Equal(1, PlayerPrefs.GetInt("jgb_stage1_highscore"));
	}
}
