/*
 * Covers start-up and the home screen. The tests check that saved values come back, that the
 * camera size and UI state follow the aspect ratio, and that the preview ball's bounce sound is
 * throttled. They also check that settings survive across two sessions sharing one prefs file, and
 * how escape and the arrow keys behave. Each test builds sessions, drives them with commands, then
 * reads objects by their dotted hierarchy names.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 1, 2, 19 and 26: start-up, the preview ball, settings, keys.
public class startTests {

	[Fact]
	public void startUpBringsBackTheSavedHomeScreen(){
		// These values are written into the empty prefs file before the scene is built, so
		// start-up reads them as if they had been saved earlier.
		var s = new session(before: () => {
			PlayerPrefs.SetInt("cb_ball_points", 420);
			PlayerPrefs.SetInt("chrasball_ball_nmb", 3);
			PlayerPrefs.SetString("cb_unlocked_Ball 3", "unlocked");
			PlayerPrefs.SetInt("jgb_selected_stage", 2);
			PlayerPrefs.SetString("jgb_locked_stage3", "unlocked");
			PlayerPrefs.SetInt("jgb_stage3_highscore", 42);
			PlayerPrefs.SetInt("js_rank_stage3_tod", 7);
			PlayerPrefs.SetString("jgb_iap_ads_removed", "yes");
			PlayerPrefs.SetString("js_settings_particles", "off");
		});
		Assert.True(s.find("ui.previewBallContainer.3").activeSelf);
		Assert.Equal("ui.gameBallContainer.3", s.ball);
		Assert.True(s.find("ui.previewStageContainer.2").activeSelf);
		// The saved keys are one-based while gameLevel is zero-based: level 2 shows the 42 stored
		// under jgb_stage3_highscore.
		Assert.Equal(2, s.game.gameLevel);
		Assert.Equal("42", s.text("ui.introScoreText"));
		Assert.Equal("WORLD RANK:7TH", s.text("ui.introRankText"));
		Assert.True(s.find("ui.ballBtns.3.activeInfo").activeSelf);
		Assert.True(s.find("ui.ballBtns.4.lockedInfo").activeSelf);
		Assert.True(s.find("ui.stageBtns.2.activeInfo").activeSelf);
		Assert.True(s.find("ui.stageBtns.3.lockedInfo").activeSelf);
		Assert.Equal("420<color=#FFFFFF90>BP</color>", s.text("game.ballPointsText"));
		Assert.False(s.find("ui.removeAdsBtn").activeSelf);
		Assert.True(s.get<AudioSource>("sfx.MusicAudioSource").isPlaying);
		Assert.False(s.find("ui.particleBtn").activeSelf);
		Assert.Equal(18, IOSInAppPurchaseManager.Instance.Products.Count);
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.State);
	}

	[Fact]
	public void layoutFollowsTheScreensShape(){
		var phone = new session(aspect: 9f / 16);
		// A 9:16 portrait screen gives orthographic size 13 and the phoneUI state; 3:4 gives 10
		// and defaultUI.
		Assert.Equal(13f, phone.get<Camera>("camera").orthographicSize);
		Assert.Equal("phoneUI", phone.state("ui.phoneUI"));
		var tablet = new session(aspect: 3f / 4);
		Assert.Equal(10f, tablet.get<Camera>("camera").orthographicSize);
		Assert.Equal("defaultUI", tablet.state("ui.phoneUI"));
	}

	[Fact]
	public void previewBallJumpsAndBouncesWithASoundAtMostEveryThreeTenths(){
		var s = new session();
		// Space and tap each make a jump, so two jump sounds from clips 4 to 6 are expected.
		s.run("key space; tap");
		Assert.Equal(10f, s.get<Rigidbody>("ui.previewBallContainer.0").velocity.y);
		Assert.Equal("jump", s.state("ui.previewBallContainer.0.springAnim"));
		Assert.Equal(2, s.sounds(4, 5, 6));
		// The second hit comes 0.25 s after the first and stays silent; after a further 0.1 s
		// (0.35 s in all) a hit sounds again.
		s.run("hit ui.previewBallContainer.0 ui.previewStageContainer.0; wait 0.25; hit ui.previewBallContainer.0 ui.previewStageContainer.0");
		Assert.Equal(1, s.sounds(0, 1, 2));
		s.run("wait 0.1; hit ui.previewBallContainer.0 ui.previewStageContainer.0");
		Assert.Equal(2, s.sounds(0, 1, 2));
	}

	[Fact]
	public void settingsOpenCloseAndAreKeptAcrossStarts(){
		// Both sessions share one prefs path, so the second reads what the first saved.
		string prefs = session.newPrefs();
		var s = new session(prefs);
		Assert.All(new[] { "ui.settingsContainer", "ui.unlockPopup", "ui.promoPopup" }, popup => Assert.False(s.find(popup).activeSelf));
		s.run("press openSettings");
		Assert.True(s.find("ui.settingsContainer").activeSelf);
		s.run("press changeAudio; press changeParticles; press closeSettings");
		Assert.False(s.find("ui.settingsContainer").activeSelf);
		Assert.False(s.get<AudioSource>("sfx.MusicAudioSource").isPlaying);
		s.run("key space");
		Assert.Equal(0, s.sounds(4, 5, 6));
		Assert.False(s.get<ParticleSystem>("ui.previewBallContainer.0").isPlaying);
		var again = new session(prefs);
		// The second session reset every static field, so these off values can only have come from
		// the file.
		Assert.Equal("off", uiManager.audioEnabled);
		Assert.Equal("off", uiManager.particlesEnabled);
		Assert.False(again.find("ui.audioBtn").activeSelf);
		again.run("press changeAudio; press changeParticles; key space");
		Assert.True(again.get<AudioSource>("sfx.MusicAudioSource").isPlaying);
		Assert.Equal(1, again.sounds(4, 5, 6));
		Assert.True(again.get<ParticleSystem>("ui.previewBallContainer.0").isPlaying);
	}

	[Fact]
	public void escapeGoesBackAndQuitsOnReleaseArrowsStepTheTheme(){
		var s = new session();
		// A single escape from stage select both returns home and sets the quit flag.
		s.run("press showStageSelect; wait 0.5; key escape");
		Assert.Equal("home", s.ui.currentMenu);
		Assert.Equal("stage_goHome", s.state("ui.mainUI"));
		Assert.True(EngineHost.quit);
		s = new session();
		// Two presses step from 0 to 2, and the wait lets the colour change finish before the blob
		// colour is compared.
		s.run("key right; key right; wait 2.1");
		Assert.Equal(2, s.game.currentClr);
		Assert.Equal(s.game.blob1Array[2], s.get<Image>("game.blob1ClrObj").color);
		s.run("key left");
		Assert.Equal(1, s.game.currentClr);
		// Stepping right from 7 wraps around to 0.
		s.game.currentClr = 7;
		s.run("key right");
		Assert.Equal(0, s.game.currentClr);
	}
}
