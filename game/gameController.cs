/*
 * Runs a round of play in Unity. It starts and restarts the active level, counts score and combo,
 * fills a speed-up bar and fades the background colours. Start loads the saved ball points.
 * firstStart waits a second, shows only the level at gameLevel, then calls startGame, which resets
 * every per-round counter and starts spawning. increaseTimer and changeColors only set targets in
 * shared fields (speedTimer, sp_time, changeColorVar, tColor), and Update animates toward them
 * each frame. GameOver stops spawning and offers one continue per round before the game-over
 * screen.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

[Serializable]
public class gameController : MonoBehaviour {
	
	//INIT
	public static bool gameActive;
	//INT
	public GameObject wedgeObject;
	/// <summary>
	/// Rises by exactly one per increaseScore call, whatever the combo multiplier; only
	/// gameBallPoints uses the multiplier.
	/// </summary>
	public int score;
	public GameObject gameScoreText;
	public GameObject gameOverScreenObject;
	public Text scoreText;
	public TextMesh scoreTextM;
	public Animator scoreTextAnim;
	public GameObject playerObject;
	public GameObject[] LevelContainer;
	public GameObject levelContainerObj;
	/// <summary>
	/// Rotation put back on the player at every start and continue, so a spin from the previous
	/// ball doesn't carry over.
	/// </summary>
	public Quaternion originalRotationValue;
	public GameObject uiControllerObject;
	public Image speedup_ui;
	/// <summary>
	/// 0 means the continue offer is still unused this round; GameOver raises it to 1, so the next
	/// death goes straight to the game-over screen.
	/// </summary>
	public int continue_time;
	public int gameLevel;
	public int speedLevel;
	/// <summary>
	/// Ranges from 1 to 4 and also picks pointSprites[comboMultiplier-1], so pointSprites needs at
	/// least four entries.
	/// </summary>
	public int comboMultiplier = 1;
	public int comboCount;
	public Text tutText;
	/// <summary>
	/// True while Update is animating the bar toward speedBar; increaseTimer adds nothing while it
	/// is set.
	/// </summary>
	public bool speedTimer;
	public float sp_time;
	public float speedBar;
	public float oldSpeedBar;
	/// <summary>
	/// Indexes used here: 0 on a speed level-up and 1 on a new high score (top banner), 2 as the
	/// bottom sprite at round start, 3 to 5 for the 2x, 3x and 4x combos, and 6 when a combo is
	/// lost.
	/// </summary>
	public Sprite[] powerupSprites;
	public GameObject powerupTop;
	public GameObject powerupBottom;
	public Text powerupText;
	public Animator powerupTextAnim;
	public Animator gameLevelAnimator;
	public GameObject gameUICanvas;
	
	//COLOR
	public Color newBckClr;
	public Color oldBckClr;
	public Color[] bckClrArray;
	
	public Color newBlob1Clr;
	public Color oldBlob1Clr;
	public Color[] blob1Array;
	
	public Color newBlob2Clr;
	public Color oldBlob2Clr;
	public Color[] blob2Array;
	
	public Image bckClrObj;
	public Image blob1ClrObj;
	public Image blob2ClrObj;
	public Image blob3ClrObj;
	/// <summary>
	/// Progress of the colour fade from 0 to 1; it rises by half the frame time, so a fade takes
	/// two seconds.
	/// </summary>
	public float tColor;
	public bool changeColorVar;
	public int currentClr;
	
	//BP
	public Text ballPointsText;
	/// <summary>
	/// ballpoints is the saved total under "cb_ball_points". gameBallPoints is this round's tally
	/// with the multiplier applied, and nothing here adds it to ballpoints.
	/// </summary>
	public int ballpoints;
	public int gameBallPoints;
	public GameObject[] pointContainers;
	public Animator[] pointContainersAnim;
	/// <summary>
	/// Next slot in the pointContainers ring; with 5 containers, the sixth point reuses slot 0.
	/// </summary>
	public int pointContainersIndex;
	public SpriteRenderer[] pointSpriteContainer;
	public Sprite[] pointSprites;
	public ParticleSystem comboParticle;
	public ParticleSystem powerupParticle;
	
	//BANNER
	public bool newHS_display;
	public GameObject speedBarImage;
	
	//TUT ANIM
	public Animator tutAnim;
	
	//OTHER
	public GameObject sfx;
	public GameObject iosHelper;
	public GameObject adsController;
	/// <summary>
	/// Keeps two top banners from playing at once; a banner requested while one is showing is
	/// retried by showBanner.
	/// </summary>
	public bool bannerActive;
	
	//START
	void Start () {
		Application.targetFrameRate = 60;
		
		// The level stays hidden until firstStart turns it on.
		levelContainerObj.SetActive(false);
		
		if(PlayerPrefs.HasKey("cb_ball_points")) {
			ballpoints = PlayerPrefs.GetInt("cb_ball_points");
		} else {
			ballpoints = 0;
		}
		// Writes the loaded value straight back to PlayerPrefs, so the key exists after the first
		// launch.
		setBallPoints();
		// Only starts a fade when currentClr isn't already 0, because changeColors ignores the
		// colour it is already on.
		changeColors(0);
		gameScoreText.SetActive(false);
		
		
	}
	
	//UPDATE
	void Update () {	
		if(speedTimer == true) {
			// Dividing by .5 makes the bar animation last half a second. For example, from 0.2 to
			// 0.4 at sp_time 0.5, SmoothStep gives 0.5 and the fill shows 0.3.
			sp_time += Time.deltaTime / .5f;
			if(sp_time <= 1) {
				speedup_ui.fillAmount = Mathf.Lerp(oldSpeedBar, speedBar, Mathf.SmoothStep(0,1,sp_time));
			} else {
				speedTimer = false;
				sp_time = 0;
				speedup_ui.fillAmount = speedBar;
				
				// Full bar: any overshoot is dropped by resetting to 0. The level animation is
				// sped up 12% per level (1 → 1.12 → 1.2544), and the next colour set and banner 0
				// are shown.
				if(speedup_ui.fillAmount >= 1) {
					speedBar = 0;
					speedLevel++;
					changeColors(currentClr + 1);
					speedup_ui.fillAmount = 0f;
					LevelContainer[gameLevel].GetComponent<levelManager>().animSpeed = LevelContainer[gameLevel].GetComponent<levelManager>().animSpeed * 1.12f;
					uiControllerObject.GetComponent<uiManager>().cameraObject.GetComponent<RandomShake>().platformRumble();
					StartCoroutine(showBanner(0));
				}
			}
		
		}
		
		
		//COLORS---------------
		if(changeColorVar == true) {
			tColor += Time.deltaTime / 2;
			if(tColor <= 1) {
				bckClrObj.color = Color.Lerp(oldBckClr, newBckClr, Mathf.SmoothStep(0,1,tColor));
				blob1ClrObj.color = Color.Lerp(oldBlob1Clr, newBlob1Clr, Mathf.SmoothStep(0,1,tColor));
				blob2ClrObj.color = Color.Lerp(oldBlob2Clr, newBlob2Clr, Mathf.SmoothStep(0,1,tColor));
				// The third blob reuses the second blob's colours.
				blob3ClrObj.color = Color.Lerp(oldBlob2Clr, newBlob2Clr, Mathf.SmoothStep(0,1,tColor));
			} else {
				tColor = 0;
				changeColorVar = false;
			}
		}
		
		// Keyboard shortcuts: the arrows step through the colour sets and Z pauses.
		if(Input.GetKeyUp(KeyCode.RightArrow)) {
			changeColors(currentClr + 1);
		}
		if(Input.GetKeyUp(KeyCode.Z)) {
			uiControllerObject.GetComponent<uiManager>().pauseGame();
		}
		if(Input.GetKeyUp(KeyCode.LeftArrow)) {
			changeColors(currentClr - 1);
		}
		
		
		if(Input.GetKeyUp(KeyCode.Escape)) {
			Application.Quit();
		}
		
	}
	
	public IEnumerator firstStart() {
		yield return new WaitForSeconds(1);
		levelContainerObj.SetActive(true);
		for(int x = 0; x < LevelContainer.Length; x++) {
			// Exactly one level container stays active, the one at gameLevel.
			LevelContainer[x].SetActive(x == gameLevel);
		}
		startGame();
	}
	
	public IEnumerator hideGameLevel() {	
		yield return new WaitForSeconds(3);
		// Hides the levels after three seconds unless the menu has gone back to "game" in the
		// meantime.
		if(uiControllerObject.GetComponent<uiManager>().currentMenu != "game") levelContainerObj.SetActive(false);
	}
	

	public void startGame () {
		gameActive = true;
		continue_time = 0;
		// Resetting to 1 undoes every speed-up from the previous round.
		LevelContainer[gameLevel].GetComponent<levelManager>().animSpeed = 1f;
		StartCoroutine(LevelContainer[gameLevel].GetComponent<levelManager>().startSpawning());
		speedBarImage.GetComponent<changeRotation>().setSpeedImage(gameLevel);
		
		playerObject.SetActive(true);
		playerObject.GetComponent<Transform>().position = LevelContainer[gameLevel].GetComponent<levelManager>().startPos.position;
		playerObject.GetComponent<Transform>().rotation = originalRotationValue;
		playerObject.GetComponent<ballController>().jumpPlayer();
		
		// Plays the particle effect only when the particles setting is "on"; the effect is placed
		// at this controller's position.
		if(uiManager.particlesEnabled == "on") {
			playerObject.GetComponent<ballController>().killParticle.GetComponent<ParticleSystem>().Clear();
			playerObject.GetComponent<ballController>().killParticle.GetComponent<Transform>().position = GetComponent<Transform>().position;
			playerObject.GetComponent<ballController>().killParticle.GetComponent<ParticleSystem>().Play();
		}
	
		// Clears every per-round counter. The continue counter was already cleared above, so a new
		// round always gets one continue.
		newHS_display = false;
		gameBallPoints = 0;
		comboMultiplier = 1;
		speedBar = 0;
		speedLevel = 0;
		score = 0;
		comboCount = 0;
		speedup_ui.fillAmount = 0f;
		changeColors(0);
		// The bottom powerup sits at y -830 with sprite 2 until the first point hides it, in
		// updateScoreText.
		powerupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -830);
		powerupBottom.GetComponent<Image>().sprite = powerupSprites[2];
		powerupBottom.GetComponent<Image>().SetNativeSize();
		powerupBottom.GetComponent<Animator>().Play("loopPowerup");
		
		if(uiControllerObject.GetComponent<uiManager>().adsEnabled == true) {
			adsController.SendMessage("showBanner");
		}
		updateScoreText();
	}
	
	/// <summary>
	/// Places the ball as startGame does, after a 0.3 second delay. It keeps score, combo, speed
	/// bar and level speed, so the player carries on from where they died.
	/// </summary>
	public IEnumerator spawnContinueBall() {
		yield return new WaitForSeconds(0.3f); 
		gameActive = true;
		
		playerObject.SetActive(true);
		playerObject.GetComponent<Transform>().position = LevelContainer[gameLevel].GetComponent<levelManager>().startPos.position;
		playerObject.GetComponent<Transform>().rotation = originalRotationValue;
		playerObject.GetComponent<ballController>().jumpPlayer();
		
		if(uiManager.particlesEnabled == "on") {
			playerObject.GetComponent<ballController>().killParticle.GetComponent<ParticleSystem>().Clear();
			playerObject.GetComponent<ballController>().killParticle.GetComponent<Transform>().position = GetComponent<Transform>().position;
			playerObject.GetComponent<ballController>().killParticle.GetComponent<ParticleSystem>().Play();
		}
		StartCoroutine(LevelContainer[gameLevel].GetComponent<levelManager>().startSpawning());
	}
	
	public void finishGame () {
		LevelContainer[gameLevel].GetComponent<levelManager>().stopSpawning();
	}

	public void GameOver () {
		finishGame();
		sfx.GetComponent<soundManager>().playSound(19);
		sfx.GetComponent<soundManager>().playSound(11);
		adsController.SendMessage("hideBanner");
		// The first death in a round offers a continue, and any later death shows the game-over
		// screen with the score.
		if(continue_time == 0) {
			uiControllerObject.GetComponent<uiManager>().showContinue(score);
			continue_time = continue_time + 1;
		} else {
			StartCoroutine(uiControllerObject.GetComponent<uiManager>().showGameOver(score));
		}
		StartCoroutine(playerObject.GetComponent<ballController>().resetError());
		uiControllerObject.GetComponent<uiManager>().cameraObject.GetComponent<RandomShake>().killShake();
	}
	
	public IEnumerator increaseScore(Vector3 ppos) {
			// The slot is saved before the index advances, so the same container is hidden a
			// second later even after newer points reuse the ring.
			int id = pointContainersIndex;
			pointContainers[pointContainersIndex].SetActive(true);
			pointContainers[pointContainersIndex].GetComponent<Transform>().position = ppos;
			pointSpriteContainer[pointContainersIndex].sprite = pointSprites[comboMultiplier-1];
			pointContainersAnim[pointContainersIndex].Play("popText");
			sfx.GetComponent<soundManager>().playSound(3);
			
			pointContainersIndex++;
			if(pointContainersIndex >= pointContainers.Length) {
				pointContainersIndex = 0;
			}
			
			// Adds the multiplier to this round's ball points, so a hit at 3x adds 3 while score
			// adds 1.
			gameBallPoints = gameBallPoints + (1 * comboMultiplier);
			score = score + 1;
			updateScoreText();
			
			yield return new WaitForSeconds(1);
			
			pointContainers[id].SetActive(false);
	}
	
	public void setBallPoints () {
		PlayerPrefs.SetInt("cb_ball_points", ballpoints);
		// Saves before displaying, so the shown value always matches what is stored.
		ballPointsText.text = ballpoints + "<color=#FFFFFF90>BP</color>";
	}
	
	public IEnumerator increaseCombo () {
		// The thresholds use equality, so each multiplier step happens once per combo. A combo
		// must be killed and rebuilt to pass 5 again.
		comboCount++;
		
		if(comboCount == 5) {
			comboMultiplier = 2;
			comboParticle.Clear();
			comboParticle.Play();
			
			powerupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -850);
			powerupBottom.GetComponent<Image>().sprite = powerupSprites[3];
			powerupBottom.GetComponent<Image>().SetNativeSize();
			powerupBottom.GetComponent<Animator>().Play("loopPowerup");
			
			sfx.GetComponent<soundManager>().playSound(10);
			
			iosHelper.SendMessage("SubmitAchievement", "ach_2x_combo");
		}
		if(comboCount == 10) {
			powerupBottom.GetComponent<Animator>().Play("hidePowerup");
			// The old powerup gets 0.5 seconds to hide before the new multiplier and sprite
			// appear; hits in that half second still use the old multiplier, and a combo broken
			// in it stays at 1x.
			yield return new WaitForSeconds(0.5f);
			// killCombo may have reset the count during the wait; if it did, the 3x upgrade is
			// dropped.
			if(comboCount < 10) yield break;
			comboMultiplier = 3;
			comboParticle.Clear();
			comboParticle.Play();
			
			powerupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -850);
			powerupBottom.GetComponent<Image>().sprite = powerupSprites[4];
			powerupBottom.GetComponent<Image>().SetNativeSize();
			powerupBottom.GetComponent<Animator>().Play("loopPowerup");
			
			sfx.GetComponent<soundManager>().playSound(10);
			
			iosHelper.SendMessage("SubmitAchievement", "ach_3x_combo");
		}
		if(comboCount == 20) {
			powerupBottom.GetComponent<Animator>().Play("hidePowerup");
			yield return new WaitForSeconds(0.5f);
			// Same check as the 3x step. A combo broken during this wait stays at 1x after
			// killCombo, not at 3x.
			if(comboCount < 20) yield break;
			comboMultiplier = 4;
			comboParticle.Clear();
			comboParticle.Play();
			
			powerupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -850);
			powerupBottom.GetComponent<Image>().sprite = powerupSprites[5];
			powerupBottom.GetComponent<Image>().SetNativeSize();
			powerupBottom.GetComponent<Animator>().Play("loopPowerup");
			
			sfx.GetComponent<soundManager>().playSound(10);
			
			iosHelper.SendMessage("SubmitAchievement", "ach_4x_combo");
		}
		
	}
	
	public void killCombo () {
		// The lost-combo banner and sound only play if the combo had reached a multiplier, which
		// starts at 5 hits.
		if(comboCount >= 5) {
			powerupBottom.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -850);
			powerupBottom.GetComponent<Animator>().Play("hidePowerup");
			sfx.GetComponent<soundManager>().playSound(19);
			
			StartCoroutine(showBanner(6));
		}
		
		comboMultiplier = 1;
		comboCount = 0;
	}
		
	
	public IEnumerator showBanner (int id) {
		if(!bannerActive) {
			bannerActive = true;
			powerupTop.GetComponent<Image>().sprite = powerupSprites[id];
			powerupTop.GetComponent<Image>().SetNativeSize();
			powerupTop.GetComponent<Animator>().Play("spawnPowerup");
			// Banners 0 and 1, speed level-up and high score, also get particles and a sound.
			if(id == 1 || id == 0) {
				powerupParticle.Clear();
				powerupParticle.Play();
				sfx.GetComponent<soundManager>().playSound(9);
			}
			// The banner holds the slot for two seconds before another can show.
			yield return new WaitForSeconds(2);
			bannerActive = false;
		} else {
			// A blocked banner retries every second through tryBanner until the slot is free, so
			// requests queue up and are not lost.
			yield return new WaitForSeconds(1f);
			tryBanner(id);
		}
	}
	
	public void tryBanner (int id) {
		StartCoroutine(showBanner(id));
	}
	
	public void updateScoreText () {
		// The first point of a round hides the bottom powerup shown by startGame.
		if(score == 1) {
			powerupBottom.GetComponent<Animator>().Play("hidePowerup");
		}
		
		// Pads single digits, so 7 shows as "07" and 12 as "12".
		if(score < 10) {
			scoreText.text = "0" + score;
		} else {
			scoreText.text = "" + score;
		}
		
		// newHS_display limits the high-score banner to once per round; startGame clears it.
		if(!newHS_display) {
			if(score > uiControllerObject.GetComponent<uiManager>().highScore) {
				newHS_display = true;
				StartCoroutine(showBanner(1));
			}
		}
		
		scoreTextAnim.Play("IUI_scorePop");
	}
	
	public IEnumerator increaseTimer () {
		if(!speedTimer) {
			oldSpeedBar = speedBar;
			// Each speed level fills the bar in smaller steps. At level 1, 0.15 per hit needs
			// seven hits (1.05) to fill. Past level 8, each hit adds only 0.0025.
			if(speedLevel <= 0) {
				speedBar = speedBar + 0.2f;
			} else if(speedLevel <= 1) {
				speedBar = speedBar + 0.15f;
			} else if(speedLevel <= 2) {
				speedBar = speedBar + 0.1f;
			} else if(speedLevel <= 3) {
				speedBar = speedBar + 0.08f;
			} else if(speedLevel <= 4) {
				speedBar = speedBar + 0.06f;
			} else if(speedLevel <= 5) {
				speedBar = speedBar + 0.04f;
			} else if(speedLevel <= 6) {
				speedBar = speedBar + 0.02f;
			} else if(speedLevel <= 7) {
				speedBar = speedBar + 0.01f;
			} else if(speedLevel <= 8) {
				speedBar = speedBar + 0.005f;
			} else {
				speedBar = speedBar + 0.0025f;
			}
			uiControllerObject.GetComponent<uiManager>().cameraObject.GetComponent<RandomShake>().shakeSmall();
			speedTimer = true;
		} else {
			// While the bar is still animating, the hit is retried every half second instead of
			// being dropped.
			yield return new WaitForSeconds (0.5f);
			retryTimer();
		}
	}
	
	public void retryTimer () {
		StartCoroutine(increaseTimer());
	}
	
	public void changeColors (int clr) {
		
		// Wraps only past the top, so stepping up from the last colour set returns to set 0.
		if(clr >= blob1Array.Length) {
			clr = 0;
		}
		
		if(currentClr != clr) {
			currentClr = clr;
			// Starts the new fade from the colours on screen now, so a change during a running
			// fade continues smoothly instead of jumping.
			oldBlob1Clr = blob1ClrObj.color;
			oldBlob2Clr = blob2ClrObj.color;
			oldBckClr = bckClrObj.color;
			tColor = 0;
		
			// The branches cover colour sets 0 to 7; any higher index within the array length
			// leaves the previous targets.
			if(clr == 0) {
				newBlob1Clr = blob1Array[0];
				newBlob2Clr = blob2Array[0];
				newBckClr = bckClrArray[0];
			}
			if(clr == 1) {
				newBlob1Clr = blob1Array[1];
				newBlob2Clr = blob2Array[1];
				newBckClr = bckClrArray[1];
			} else if(clr == 2) {
				newBlob1Clr = blob1Array[2];
				newBlob2Clr = blob2Array[2];
				newBckClr = bckClrArray[2];
			} else if(clr == 3) {
				newBlob1Clr = blob1Array[3];
				newBlob2Clr = blob2Array[3];
				newBckClr = bckClrArray[3];
			} else if(clr == 4) {
				newBlob1Clr = blob1Array[4];
				newBlob2Clr = blob2Array[4];
				newBckClr = bckClrArray[4];
			} else if(clr == 5) {
				newBlob1Clr = blob1Array[5];
				newBlob2Clr = blob2Array[5];
				newBckClr = bckClrArray[5];
			} else if(clr == 6) {
				newBlob1Clr = blob1Array[6];
				newBlob2Clr = blob2Array[6];
				newBckClr = bckClrArray[6];
			} else if(clr == 7) {
				newBlob1Clr = blob1Array[7];
				newBlob2Clr = blob2Array[7];
				newBckClr = bckClrArray[7];
			}
			
			changeColorVar = true;
		}
	}
	
}
