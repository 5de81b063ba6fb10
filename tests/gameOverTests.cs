/*
 * Drives whole rounds to the end of a ball's life through a scripted session and checks what
 * follows: a continue paid with ball points or a rewarded ad, the game-over screen's saved score,
 * unlocks and counted-up ball points, replay, the trip home and the rate dialog. Each test builds
 * its own session, can seed PlayerPrefs in the before callback, and then reads menus, animator
 * states, texts, saved keys and the printed log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Jobs 10 to 14: continuing, the game-over screen, replay, home and the rate dialog.
public class gameOverTests {

	[Fact]
	public void continuingCosts50BallPointsAndAnErrorShowsWithFewer(){
		// With 60 ball points, a continue costing 50 leaves 10. The second hit then finds only 10,
		// too few, so the error animation plays and the ball stays inactive.
		var s = new session(before: () => PlayerPrefs.SetInt("cb_ball_points", 60));
		s.play();
		s.hit();
		s.run("press spendCoinsAd; wait 0.4");
		Assert.Equal(10, s.game.ballpoints);
		Assert.True(s.game.playerObject.activeSelf);
		Assert.Equal(s.level.startPos.position, s.game.playerObject.transform.position);
		Assert.Equal("game", s.ui.currentMenu);
		// Five more seconds keep the round running, so the continue's countdown does not end it
		// once the ball is back.
		s.run("wait 5");
		Assert.Equal("game", s.ui.currentMenu);
		s.hit();
		s.run("press spendCoinsAd");
		Assert.Equal("showError", s.state("ui.bp_btn_anim"));
		Assert.Equal(10, s.game.ballpoints);
		Assert.False(s.game.playerObject.activeSelf);
	}

	[Fact]
	public void watchingARewardedAdContinuesOnceARound(){
		var s = new session();
		s.play();
		s.hit();
		// The second press comes while the ball is in play again. The asserts expect one continue
		// only: the round is still running 5.3 seconds later.
		string printed = s.run("press watchContinueAd; wait 0.4; press watchContinueAd; wait 0.4");
		Assert.Contains("AdNetwork: rewarded ad played to its end", printed);
		Assert.True(s.game.playerObject.activeSelf);
		Assert.Equal("game", s.ui.currentMenu);
		Assert.Equal(10f, s.get<Rigidbody>(s.ball).velocity.y);
		s.run("wait 5.3");
		Assert.Equal("game", s.ui.currentMenu);
	}

	[Fact]
	public void gameOverScreenSavesTheScoreUnlocksTheNextStageAndCountsUpBallPoints(){
		var s = new session();
		s.run("press showStageSelect; wait 0.6; swipe -200; wait 1.1; press goBack; wait 1");
		s.play();
		// Ten points make 15 ball points. The first five count once each, and the multiplier turns
		// 2 on the fifth, so the next five add 2 each: 5 + 10 = 15.
		s.collect(10);
		s.hit();
		string printed = s.run("wait 5.3; wait 1.6");
		Assert.Equal("10", s.text("ui.score_text"));
		Assert.Equal("NEW HIGHSCORE!", s.text("ui.hs_text"));
		Assert.Equal(10, PlayerPrefs.GetInt("jgb_stage1_highscore"));
		Assert.Equal(1, PlayerPrefs.GetInt("js_rank_stage1_cod"));
		Assert.Equal("WORLD RANK:1TH", s.text("ui.introRankText"));
		Assert.NotNull(GooglePlayManager.Instance.GetLeaderBoard(s.scene.ios.GetComponent<iosHelper>().leaderboardId_an));
		Assert.Equal("YOU HAVE UNLOCKED STAGE 2!", s.text("ui.unlockText"));
		Assert.False(s.scene.stageBtns[1].GetComponent<stageUIcontroller>().locked);
		Assert.Equal("unlocked", PlayerPrefs.GetString("jgb_locked_stage2"));
		Assert.Contains("ach_stage2_unlock", GameCenterManager.achievements);
		Assert.Equal("+15", s.text("ui.ballPointsText"));
		Assert.Equal(15, PlayerPrefs.GetInt("cb_ball_points"));
		Assert.Contains("Everyplay metadata score: 10", printed);
		Assert.Contains("Everyplay recording stopped", printed);
		Assert.Contains("AdNetwork: interstitial shown", printed);
	}

	[Fact]
	public void replayStartsANewRoundFromTheGameOverScreen(){
		var s = new session();
		s.gameOver(2);
		string printed = s.run("press replayGame; wait 1.1");
		Assert.Equal("replayGame", s.state("ui.mainUI"));
		Assert.Equal("00", s.text("game.scoreText"));
		Assert.True(s.game.playerObject.activeSelf);
		Assert.False(s.find("ui.uiObject").activeSelf);
		Assert.Contains("Everyplay recording started", printed);
		s.run("wait 1");
		Assert.Single(s.level.enemyContainer, e => e.activeSelf);
	}

	[Fact]
	public void everyFourthTripHomeAsksForARatingAndKeepsTheAnswer(){
		// With the counter seeded at 2, the first trip home passes without a dialog. The second
		// shows the dialog and sets the counter back to 0.
		var s = new session(before: () => PlayerPrefs.SetInt("js_times_played", 2));
		s.gameOver(0);
		Assert.DoesNotContain("IOSRateUsPopUp", s.run("press goBack; wait 1.2"));
		Assert.Equal("home", s.ui.currentMenu);
		Assert.Equal("goHome", s.state("ui.mainUI"));
		Assert.True(s.ui.previewBall.activeSelf);
		s.gameOver(0);
		Assert.Contains("IOSRateUsPopUp", s.run("press goBack; wait 1"));
		Assert.Equal(0, PlayerPrefs.GetInt("js_times_played"));
		s.run("answer remind");
		Assert.Equal("remind", PlayerPrefs.GetString("js_rate_option"));
	}
}
