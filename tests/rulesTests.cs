/*
 * Pins down the numeric rules and branches that rounds depend on: combo multipliers, speed bar
 * steps, stage targets, the interstitial cadence, the first point's timing, score achievements,
 * one continue and one high-score banner per round, the ninth-ball achievement and the rate
 * dialog's answers. Several tests start the game's or UI's coroutines directly instead of playing
 * a round.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The rules and branches the jobs rest on.
public class rulesTests {

	[Fact]
	public void comboMultiplierSteps2At5And3At10And4At20WithTheirAchievements(){
		var s = new session();
		s.play();
		// The multiplier turns 2 on the 5th point, 3 on the 10th and 4 on the 20th. Points after
		// the 5th count 2 each, so 10 points give 5 + 10 = 15 ball points.
		s.collect(4);
		Assert.Equal(1, s.game.comboMultiplier);
		s.collect(1);
		Assert.Equal(2, s.game.comboMultiplier);
		Assert.Equal(5, s.game.gameBallPoints);
		s.collect(5);
		Assert.Equal(3, s.game.comboMultiplier);
		Assert.Equal(15, s.game.gameBallPoints);
		s.collect(9);
		Assert.Equal(3, s.game.comboMultiplier);
		s.collect(1);
		Assert.Equal(4, s.game.comboMultiplier);
		Assert.Equal(new[] { "ach_2x_combo", "ach_3x_combo", "ach_4x_combo" }, GameCenterManager.achievements.Where(a => a.EndsWith("_combo")));
		// a combo broken in the half second before 3x comes stays at 1x
		s.game.killCombo();
		s.collect(9);
		var tenth = s.level.pointObjects.First(p => p.activeSelf && p.GetComponent<bpCollider>().spawned);
		s.run("enter " + tenth.name + " " + s.ball + "; wait 0.2");
		s.game.killCombo();
		s.run("wait 0.5");
		Assert.Equal(1, s.game.comboMultiplier);
	}

	[Fact]
	public void eachSpeedLevelFillsTheBarBySmallerSteps(){
		var s = new session();
		float[] steps = { 0.2f, 0.15f, 0.1f, 0.08f, 0.06f, 0.04f, 0.02f, 0.01f, 0.005f, 0.0025f, 0.0025f };
		for(int level = 0; level < steps.Length; level++){
			// Clearing speedTimer before each call lets increaseTimer add its step at once. Levels
			// 9 and 10 share the smallest step, 0.0025.
			s.game.speedLevel = level;
			s.game.speedBar = 0;
			s.game.speedTimer = false;
			s.game.StartCoroutine(s.game.increaseTimer());
			Assert.Equal(steps[level], s.game.speedBar);
		}
		// A call made 0.2 seconds after the last one adds nothing at first. 0.6 seconds later the
		// bar shows one more step: 0.0025 + 0.0025 = 0.005.
		s.run("wait 0.2");
		s.game.StartCoroutine(s.game.increaseTimer());
		Assert.Equal(0.0025f, s.game.speedBar);
		s.run("wait 0.6");
		Assert.Equal(0.005f, s.game.speedBar);
	}

	[Fact]
	public void reachingTheTargetUnlocksTheNextStageAndOneShortSaysHowMany(){
		var s = new session();
		// Stage 1's target is 10. A score of 9 reports 1 more point and keeps stage 2 locked; a
		// score of 10 hides the target text and unlocks stage 2.
		s.ui.StartCoroutine(s.ui.showGameOver(9));
		Assert.Equal("SCORE <COLOR=#FFFFFF>1</COLOR> MORE POINTS TO UNLOCK THE NEXT STAGE", s.text("ui.targetText"));
		Assert.True(s.scene.stageBtns[1].GetComponent<stageUIcontroller>().locked);
		s.ui.StartCoroutine(s.ui.showGameOver(10));
		Assert.False(s.find("ui.targetTextObj").activeSelf);
		Assert.False(s.scene.stageBtns[1].GetComponent<stageUIcontroller>().locked);
	}

	[Fact]
	public void interstitialsComeOnThe1st3rd5thAnd6thGameOverWhileAdsAreOn(){
		var s = new session();
		var shown = new bool[8];
		for(int round = 1; round <= 7; round++){
			s.ui.StartCoroutine(s.ui.showGameOver(0));
			// Each showGameOver call gets 1.6 seconds before its log is read. Over rounds 1 to 7
			// the expected pattern is shown, skipped, shown, skipped, shown, shown, shown, and
			// there is none after removeJSAds.
			shown[round] = s.run("wait 1.6").Contains("interstitial");
		}
		Assert.Equal(new[] { true, false, true, false, true, true, true }, shown.Skip(1));
		s.ui.removeJSAds();
		s.ui.StartCoroutine(s.ui.showGameOver(0));
		Assert.DoesNotContain("interstitial", s.run("wait 1.6"));
	}

	[Fact]
	public void theFirstPointComesThreeSecondsAfterSpawningStarts(){
		var s = new session();
		s.run("press playGame; wait 1");
		Assert.True(s.level.enemyContainer.All(e => !e.activeSelf));
		// After play is pressed, no enemy is out at 1 second, no point at 3.95, and exactly one
		// point at 4.05.
		s.run("wait 2.95");
		Assert.True(s.level.pointObjects.All(p => !p.activeSelf));
		s.run("wait 0.1");
		Assert.Single(s.level.pointObjects, p => p.activeSelf);
	}

	[Fact]
	public void scoreAchievementsGoUpToTheScore(){
		var s = new session();
		s.ui.StartCoroutine(s.ui.showGameOver(130));
		// A score of 130 earns every step up to it, listed from 125 down to 50.
		Assert.Equal(new[] { "ach_hs_125", "ach_hs_100", "ach_hs_75", "ach_hs_50" }, GameCenterManager.achievements.Where(a => a.StartsWith("ach_hs")));
	}

	[Fact]
	public void aSecondGameOverInARoundSkipsTheContinueOffer(){
		var s = new session(before: () => PlayerPrefs.SetInt("cb_ball_points", 50));
		s.play();
		s.hit();
		s.run("press spendCoinsAd; wait 2");
		s.hit();
		s.run("wait 0.1");
		Assert.Equal("game_over", s.ui.currentMenu);
	}

	[Fact]
	public void theHighScoreBannerShowsOnceARound(){
		// With a saved high score of 1, the second point beats it and shows banner sprite 1. After
		// the banner's state is cleared, a third point leaves it empty.
		var s = new session(before: () => PlayerPrefs.SetInt("jgb_stage1_highscore", 1));
		s.play();
		s.collect(1);
		Assert.False(s.game.newHS_display);
		s.collect(1);
		Assert.Equal(s.game.powerupSprites[1], s.get<UnityEngine.UI.Image>("game.powerupTop").sprite);
		s.game.powerupTop.GetComponent<Animator>().state = null;
		s.run("wait 2");
		s.collect(1);
		Assert.Null(s.state("game.powerupTop"));
	}

	[Fact]
	public void theNinthBallUnlockedEarnsItsAchievement(){
		var s = new session(before: () => {
			// Balls 1 to 7 are seeded as unlocked, so Ball 8 together with ball 0 makes nine.
			for(int n = 1; n <= 7; n++) PlayerPrefs.SetString("cb_unlocked_Ball " + n, "unlocked");
			PlayerPrefs.SetInt("cb_ball_points", 800);
		});
		s.run("press unlockBall 8");
		Assert.Contains("ach_balls_9", GameCenterManager.achievements);
	}

	[Fact]
	public void theRateDialogAsksOnBothPlatformsFirstAndAfterRemindAndNoMoreAfterRated(){
		var s = new session();
		s.scene.ios.SendMessage("rateGame");
		Assert.Contains("IOSRateUsPopUp", s.printed);
		Assert.Contains("AndroidRateUsPopUp", s.printed);
		s.run("answer remind");
		s.scene.ios.SendMessage("rateGame");
		// Each ask prints both platforms' dialogs, so after remind the count is 4. After rated, a
		// further ask prints none.
		Assert.Equal(4, Regex.Matches(s.printed, "RateUsPopUp").Count);
		s.run("answer rated");
		Assert.Equal("rated", PlayerPrefs.GetString("js_rate_option"));
		int asked = Regex.Matches(s.printed, "RateUsPopUp").Count;
		s.scene.ios.SendMessage("rateGame");
		Assert.Equal(asked, Regex.Matches(s.printed, "RateUsPopUp").Count);
	}
}
