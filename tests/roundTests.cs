/*
 * Plays rounds from pressing PLAY to the ball's end through scripted presses, keys, taps, trigger
 * and collision events and waits. The tests check the level, the ball's physics, enemies, points,
 * the speed bar and the recording plug-in. A trigger event names the trigger object first and the
 * entering object second, and hit names two colliding objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Jobs 3 to 9, 22 and 25: a round, from PLAY to the ball's end.
public class roundTests {

	[Fact]
	public void playStartsARoundOnTheSelectedStage(){
		var s = new session();
		// The six-second wait lets the stage's warning, the first enemy and a point appear.
		string printed = s.run("press playGame; wait 6");
		Assert.True(s.find("game.levelContainerObj").activeSelf);
		Assert.True(s.find("game.LevelContainer.0").activeSelf);
		Assert.False(s.find("game.LevelContainer.1").activeSelf);
		Assert.True(s.game.playerObject.activeSelf);
		Assert.Equal(s.level.startPos.position, s.game.playerObject.transform.position);
		Assert.Equal(5f, s.get<Rigidbody>(s.ball).velocity.y);
		Assert.Equal("showWarning", s.state("game.LevelContainer.0.warningObject"));
		Assert.Equal("Go", s.activeEnemy.GetComponent<Animation>().state);
		Assert.Contains(s.level.pointObjects, p => p.activeSelf);
		Assert.Equal("00", s.text("game.scoreText"));
		Assert.Contains("AdNetwork: banner shown", printed);
		Assert.Contains("Everyplay metadata stage: Circle Of Doom", printed);
		Assert.Contains("Everyplay metadata ball: Default Ball", printed);
		Assert.Contains("Everyplay recording started", printed);
	}

	[Fact]
	public void goingHomeHidesTheLevelAndAnotherStagePlaysOnlyItsOwnLevel(){
		var s = new session(before: () => PlayerPrefs.SetString("jgb_locked_stage2", "unlocked"));
		s.gameOver(0);
		// Going home hides the level container only after about three seconds: it is still active
		// at 2.9 and gone by 3.1.
		s.run("press goBack; wait 2.9");
		Assert.True(s.find("game.levelContainerObj").activeSelf);
		s.run("wait 0.2");
		Assert.False(s.find("game.levelContainerObj").activeSelf);
		s.run("press showStageSelect; wait 0.5; press selectStage 1; wait 1; press playGame; wait 1.1");
		Assert.True(s.find("game.levelContainerObj").activeSelf);
		Assert.True(s.find("game.LevelContainer.1").activeSelf);
		Assert.False(s.find("game.LevelContainer.0").activeSelf);
		Assert.Equal(s.level.startPos.position, s.game.playerObject.transform.position);
		s.run("wait 3.4");
		s.hit();
		// Playing again after a finished round on the second stage must show the level container
		// again.
		s.run("wait 5.3; wait 1.6; press goBack; wait 1; press playGame; wait 2.2");
		Assert.True(s.find("game.levelContainerObj").activeSelf);
	}

	[Fact]
	public void xOrATapMakesTheBallJump(){
		var s = new session();
		s.play();
		// Key x and a tap each count as a jump. Two sounds from clips 4 to 6 play, and the ball,
		// its spring and its particles show the jump.
		s.run("key x; tap");
		Assert.Equal(15f, s.get<Rigidbody>(s.ball).velocity.y);
		Assert.Equal("jump", s.state(s.ball + ".springAnim"));
		Assert.Equal("jump", s.get<Animation>(s.ball + ".jumpAnim").state);
		Assert.True(s.get<ParticleSystem>(s.ball).isPlaying);
		Assert.Equal(2, s.sounds(4, 5, 6));
	}

	[Fact]
	public void collectingAPointScoresFillsTheBarAndReplacesIt(){
		var s = new session();
		s.play();
		var point = s.level.pointObjects.First(p => p.activeSelf);
		// At speed level 0, a point is worth 1 score, 1 ball point and a 0.2 step on the speed
		// bar. After 0.6 seconds the point is counted and a fresh one spawns. With no more points,
		// the combo drops to 0 within 5.1 seconds more.
		s.run("enter " + point.name + " " + s.ball + "; wait 0.1");
		Assert.Equal(1, s.game.score);
		Assert.Equal(1, s.game.gameBallPoints);
		Assert.Equal(0.2f, s.game.speedBar);
		Assert.Equal("collectPoint", point.GetComponent<Animator>().state);
		Assert.Equal("popText", s.state("game.pointContainers.0"));
		s.run("wait 0.6");
		Assert.Equal(1, s.level.bpCount);
		Assert.Equal(1, s.game.comboCount);
		Assert.Single(s.level.pointObjects, p => p.activeSelf && p.GetComponent<Animator>().state == "spawnPoint");
		s.run("wait 5.1");
		Assert.Equal(0, s.game.comboCount);
	}

	[Fact]
	public void anEnemyAtTheFinishIsClearedScoresAndAsksForANewOne(){
		var s = new session();
		s.play();
		var enemy = s.activeEnemy;
		// An enemy reaching the finish is removed and scores like a point. It also raises
		// enemyCount, so a new enemy is out within 0.6 seconds.
		s.run("enter game.LevelContainer.0.finish " + enemy.name);
		Assert.False(enemy.activeSelf);
		Assert.Equal(1, s.game.score);
		Assert.Equal(0.2f, s.game.speedBar);
		Assert.Equal("flash", s.state("game.LevelContainer.0.finish.lightAnim"));
		Assert.Equal(1, s.level.enemyCount);
		s.run("wait 0.6");
		Assert.Single(s.level.enemyContainer, e => e.activeSelf);
	}

	[Fact]
	public void aFullBarSpeedsUpChangesTheThemeRumblesAndShowsTheBanner(){
		var s = new session();
		s.play();
		// Five points at 0.2 each fill the bar to 1. The speed level rises to 1, the animation
		// speed to 1.12 and the colour theme to 1, the bar starts again from 0, and the camera
		// shakes for 1.5 seconds.
		s.collect(5);
		Assert.Equal(1, s.game.speedLevel);
		Assert.Equal(1.12f, s.level.animSpeed);
		Assert.Equal(1, s.game.currentClr);
		Assert.Equal(0f, s.game.speedBar);
		Assert.Equal(1.5f, s.get<RandomShake>("camera").duration);
		s.run("wait 1");
		Assert.Equal(s.game.powerupSprites[0], s.get<Image>("game.powerupTop").sprite);
		Assert.Equal("spawnPowerup", s.state("game.powerupTop"));
	}

	[Fact]
	public void enemyContactsRemoveSpawnSweepAndWarn(){
		var s = new session(before: () => {
			// The saved stage index 5 and the unlocked stage 6 put the round on the level that has
			// the spawn and sweep triggers.
			PlayerPrefs.SetInt("jgb_selected_stage", 5);
			PlayerPrefs.SetString("jgb_locked_stage6", "unlocked");
		});
		s.play();
		var first = s.activeEnemy;
		s.run("enter game.LevelContainer.5.spawn " + first.name + "; wait 0.6");
		var second = s.level.enemyContainer.First(e => e.activeSelf && e != first);
		s.run("enter game.LevelContainer.5.sweep " + first.name);
		Assert.Equal("move_up", s.get<Animation>("game.LevelContainer.5.sweep.mover").state);
		s.run("exit game.LevelContainer.5.sweep " + first.name);
		Assert.Equal("move_down", s.get<Animation>("game.LevelContainer.5.sweep.mover").state);
		s.run("enter " + first.name + " " + s.ball);
		Assert.Equal("showError", s.state(s.ball + ".errorMC"));
		s.run("exit " + first.name + " " + s.ball);
		Assert.Equal("hideError", s.state(s.ball + ".errorMC"));
		// Two enemies colliding remove each other and bring enemyCount to 0.
		s.run("hit " + first.name + " " + second.name);
		Assert.False(first.activeSelf);
		Assert.False(second.activeSelf);
		Assert.Equal(0, s.level.enemyCount);
	}

	[Fact]
	public void anEnemyHittingTheBallOffersAContinueThatTimesOutAfter525(){
		var s = new session();
		s.play();
		string printed = s.run("hit " + s.activeEnemy.name + " " + s.ball);
		Assert.False(s.game.playerObject.activeSelf);
		Assert.Contains("AdNetwork: banner hidden", printed);
		Assert.Equal("continue", s.ui.currentMenu);
		Assert.Equal("show", s.state("ui.continue_popup"));
		// The continue offer ends between 5.2 and 5.3 seconds after the hit.
		s.run("wait 5.2");
		Assert.Equal("continue", s.ui.currentMenu);
		s.run("wait 0.1");
		Assert.Equal("game_over", s.ui.currentMenu);
		Assert.Equal("hide", s.state("ui.continue_popup"));
	}

	[Fact]
	public void zOrThePauseButtonStopsAndRestartsGameTime(){
		var s = new session();
		s.run("press playGame; key z; wait 3");
		Assert.Equal(0f, Time.timeScale);
		Assert.False(s.find("game.levelContainerObj").activeSelf);
		s.run("press pauseGame; wait 1.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.True(s.find("game.levelContainerObj").activeSelf);
	}

	[Fact]
	public void leavingTheAppPausesTheRecordingAndComingBackResumesIt(){
		var s = new session();
		s.play();
		// The background and foreground commands pause and resume the recording without stopping
		// it.
		Assert.Contains("Everyplay recording paused", s.run("background"));
		Assert.True(Everyplay.IsPaused());
		Assert.Contains("Everyplay recording resumed", s.run("foreground"));
		Assert.False(Everyplay.IsPaused());
		Assert.True(Everyplay.IsRecording());
	}
}
