/*
 * Runs the menus and in-game overlays of a ball game. On Start it restores the saved ball, stage,
 * unlocks and settings from PlayerPrefs and picks a tall or wide layout from the camera aspect.
 * The currentMenu string ("home", "balls", "stages", "help", "game", "continue", "game_over")
 * decides what goBack, hidePreview, hidePages and DetectSwipe do, and Animator states plus short
 * coroutine waits order each transition. After a run, showContinue offers a continue that either
 * resumes play or falls through hideContinue to showGameOver, which stores high scores, unlocks
 * the next stage and starts the ball point count-up. Update animates that count-up and the stage
 * and ball page slides set up by DetectSwipe, goToStage or goToBallStage, and routes Escape to
 * goBack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Experimental;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class uiManager : MonoBehaviour
{
	/// <summary>
	/// Static and not serialized, so one value is shared by every instance; hidePreview clears it,
	/// and showPreviewBall and selectStartBall set it again.
	/// </summary>
	[NonSerialized]
	public static bool previewBallActive = true;

	/// <summary>
	/// Holds "on" or "off" as text; checkSettings loads it from js_settings_audio and changeAudio
	/// flips it, treating any value other than "off" as on.
	/// </summary>
	[NonSerialized]
	public static string audioEnabled = "on";

	/// <summary>
	/// showPreviewBall plays the spawn burst only when this equals "on"; changeParticles flips it
	/// and stores it under js_settings_particles.
	/// </summary>
	[NonSerialized]
	public static string particlesEnabled = "on";

	public Animator uiAnimator;

	public Animator gameOverAnimator;

	public GameObject gameOverObject;

	public Animator gameLevelAnimator;

	public GameObject gameControllerObject;

	public Camera cameraObject;

	public Transform vignetteObject;

	public GameObject stageSelectObject;

	/// <summary>
	/// Best score of the selected stage; selectStartStage reads it from PlayerPrefs, selectStage
	/// from the stage button, and showGameOver raises it and writes it back.
	/// </summary>
	public int highScore;

	public GameObject uiObject;

	public Animator mainUI;

	public Animator previewUI;

	public GameObject previewBall;

	/// <summary>
	/// goBack, hidePreview, hidePages, openLeaderBoard and DetectSwipe all branch on this string,
	/// so new menus must be added to each of them.
	/// </summary>
	public string currentMenu = "home";

	public GameObject backBtn;

	public GameObject helpBtn;

	public Text hs_text;

	public Text score_text;

	public Transform speedUIObject;
	
	public GameObject homeContainer;

	public Transform ballContainer;

	public Transform gameOverContainer;

	public Transform stageContainer;

	public Transform ballsList;

	public Animator phoneUI;

	public Transform ballsTitle;

	public Text introScoreText;

	public Text introRankText;

	/// <summary>
	/// While true, Update counts ballPointsText up from 0 to newBallPoints and the total label from
	/// oldAlltimeBP to allTimeBP over one second, then clears it.
	/// </summary>
	public bool updateBallPoints;

	public int oldBallPoints;

	public int newBallPoints;

	public Text ballPointsText;

	/// <summary>
	/// Per-frame value written to ballPointsText during the count-up; newATBPvalues plays the same
	/// role for the total label.
	/// </summary>
	public int newBPvalues;

	/// <summary>
	/// Progress of the count-up from 0 to 1; reset to zero when the count-up finishes.
	/// </summary>
	public float bpTimer;

	public int oldAlltimeBP;

	public int allTimeBP;

	public int newATBPvalues;

	public GameObject hideBG;

	public GameObject spawnParticle;

	public ParticleSystem killParticle;

	public GameObject[] previewBallContainer;

	public GameObject[] gameBallContainer;

	public Sprite[] ballSprites;

	public GameObject uiBallShadow;

	public Image ballSpriteBtn;

	public Sprite[] stageSprites;

	public Image stageSpriteBtn;

	public GameObject[] ballBtns;

	/// <summary>
	/// Index into stageBtns, stageSprites and previewStageContainer; stored under
	/// jgb_selected_stage by selectStage.
	/// </summary>
	public int selectedStage;

	public GameObject[] previewStageContainer;

	public GameObject[] stageBtns;

	/// <summary>
	/// Set by hidePreview once a submenu is open and cleared by goBack; Update drops any pending
	/// slide while it is false.
	/// </summary>
	public bool allowSwipe;

	public bool movePage;

	public GameObject[] uiStageContainers;

	public GameObject[] uiBallContainers;

	public GameObject defaultBallBtn;

	public Sprite[] selectBallSprites;

	public GameObject unlockPopup;

	public Text unlockText;

	public GameObject unlockStageObject;

	public Sprite[] unlockStageSprite;

	public Image unlockStageImage;

	public GameObject unlockBallObject;

	public Sprite[] unlockBallSprite;

	public GameObject unlockBallImage;

	public GameObject replayBtn;

	public GameObject rewardBtn;

	public GameObject[] unlockContainers;

	public Text bp_Title;

	/// <summary>
	/// unlockScore of the stage after the selected one; 99999999 marks that there is no next stage.
	/// </summary>
	public int targetScore;

	/// <summary>
	/// Index of the stage that showGameOver may unlock; it is only updated while a next stage
	/// exists.
	/// </summary>
	public int nextStage_id;

	public Text targetText;

	public GameObject targetTextObj;

	public GameObject bpObject;

	public string levelName;

	public GameObject recordObj;

	public GameObject settingsContainer;

	public GameObject audioBtn;

	public GameObject particleBtn;

	public GameObject iosHelper;

	public GameObject adsController;

	public GameObject fglController;

	/// <summary>
	/// Counted in Start and raised by checkBallUnlocks, which fires achievements at exact counts.
	/// </summary>
	public int ballsUnlocked;

	/// <summary>
	/// Number of game overs since the last reset, used by showGameOver to space ads.
	/// </summary>
	public int adPlayCount;

	/// <summary>
	/// Holds the run's score from showContinue until hideContinue passes it to showGameOver.
	/// </summary>
	public int temp_score;

	public Animator timer_anim;

	public Animator continue_popup;

	/// <summary>
	/// Set when a continue is paid with points and cleared when the count-up ends.
	/// </summary>
	public bool continue_bp;

	public Animator bp_btn_anim;

	public GameObject continue_blocker;

	public GameObject removeAdsBtn;

	public Text removeAdsText;

	public bool adsEnabled = true;

	/// <summary>
	/// Minimum distance in screen pixels between press and release for DetectSwipe to treat it as a
	/// swipe.
	/// </summary>
	public float minSwipeLength = 5f;

	private Vector2 firstPressPos;

	private Vector2 secondPressPos;

	private Vector2 currentSwipe;

	private Vector2 firstClickPos;

	private Vector2 secondClickPos;

	/// <summary>
	/// Request flag for a stage page slide; Update moves uiBlockTransform while it is set.
	/// </summary>
	public bool changeStage;

	/// <summary>
	/// Current stage page index, saved as jgb_selected_stagepage when a slide ends.
	/// </summary>
	public int currentStage;

	/// <summary>
	/// Request flag for a ball page slide, handled in Update like changeStage.
	/// </summary>
	public bool changeBallPage;

	/// <summary>
	/// Current ball page index, saved as jgb_selected_ballpage when a slide ends.
	/// </summary>
	public int currentBallPage;

	/// <summary>
	/// Start position of the running slide, captured from uiBlockTransform when it begins.
	/// </summary>
	public Vector3 oldPosition;

	/// <summary>
	/// End position of the running slide; swipes step its x by 750 per page.
	/// </summary>
	public Vector3 targetPosition;

	/// <summary>
	/// Duration of one page slide in seconds.
	/// </summary>
	public float smoothTime = 1f;

	/// <summary>
	/// Slide progress from 0 to 1, shared by the stage and ball page slides.
	/// </summary>
	public float stageTimer;

	public Vector3 velocity = Vector3.zero;

	/// <summary>
	/// Number of stage pages; swipes stop at index maxStages - 1.
	/// </summary>
	public int maxStages = 2;

	/// <summary>
	/// Number of ball pages; swipes stop at index maxBallPages - 1.
	/// </summary>
	public int maxBallPages = 2;

	public Image[] pageIcons;

	public Image[] ballPageIcons;

	/// <summary>
	/// The panel currently being slid: swipePanels[0] for stages and swipePanels[1] for balls,
	/// reassigned when either menu opens.
	/// </summary>
	public GameObject uiBlockTransform;

	public GameObject[] swipePanels;

	/// <summary>
	/// Tracks whether the settings panel is shown, so openSettings can toggle it.
	/// </summary>
	public bool menuOpen;

	public GameObject sfx;

	/// <summary>
	/// Tracks the pause toggle in pauseGame.
	/// </summary>
	public bool pause;

	public GameObject promoPopup;

	public virtual void Start()
	{
		// The stored int is compared with an empty string; when that matches, ball 0 is stored and
		// selected.
		if (PlayerPrefs.GetInt("chrasball_ball_nmb").Equals(string.Empty))
		{
			PlayerPrefs.SetInt("chrasball_ball_nmb", 0);
			selectStartBall(0);
		}
		else
		{
			selectStartBall(PlayerPrefs.GetInt("chrasball_ball_nmb"));
		}
		// A stored ad removal is applied again at launch, hiding the banner and the remove-ads
		// button.
		if (PlayerPrefs.GetString("jgb_iap_ads_removed") == "yes")
		{
			removeJSAds();
		}
		// Restores the saved stage, its target and high score, and puts the stage panel on the
		// saved page.
		selectStartStage();
		// Aspect below 0.65 means a tall portrait screen, which gets a larger camera view and the
		// phone UI layout.
		if (cameraObject.aspect < 0.65f)
		{
			cameraObject.orthographicSize = 13f;
			speedUIObject.localScale = new Vector3(0.71f, 0.71f, 0.71f);
			// The tall layout also enlarges the ball, game over and stage containers and lowers
			// the ball list; the wide layout keeps the scene's sizes.
			ballContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 260f);
			ballsList.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -90f);
			uiBallContainers[0].GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 150f);
			uiBallContainers[1].GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 150f);
			replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(255f, -205f);
			rewardBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-255f, -205f);
			gameOverContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 260f);
			stageContainer.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 245f);
			phoneUI.Play("phoneUI");
		}
		else
		{
			// Wide screens keep the smaller camera view and only shift the replay and reward
			// buttons inward by less.
			cameraObject.orthographicSize = 10f;
			speedUIObject.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(275f, -205f);
			rewardBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-275f, -205f);
			phoneUI.Play("defaultUI");
		}
		// The home screen starts with help visible and back hidden; hidePreview swaps them when a
		// submenu opens.
		backBtn.SetActive(false);
		helpBtn.SetActive(true);
		// Loads the audio and particle settings, starting or stopping the music.
		checkSettings();
		// Index 0 is always unlocked and counted as well, so ballsUnlocked also grows by one for
		// it when it is stored as unlocked.
		for (int x = 0; x < ballBtns.Length; x++)
		{
			if (PlayerPrefs.GetString("cb_unlocked_" + ballBtns[x].GetComponent<ballUIcontroller>().ballName) == "unlocked")
			{
				ballBtns[x].GetComponent<ballUIcontroller>().locked = false;
				ballsUnlocked++;
			}
			else
			{
				ballBtns[x].GetComponent<ballUIcontroller>().locked = true;
			}
			if (x == 0)
			{
				ballBtns[0].GetComponent<ballUIcontroller>().locked = false;
				ballsUnlocked++;
			}
			// Called after the lock is decided, so the button shows the final state, including the
			// forced unlock of index 0.
			ballBtns[x].GetComponent<ballUIcontroller>().setUnlockState();
		}
		// Stage 0 is skipped and keeps its own lock state; stage keys are numbered from 1, so
		// index x uses jgb_locked_stage{x+1}.
		for (int x = 1; x < stageBtns.Length; x++)
		{
			// The stored value must be exactly "unlocked"; any other value, including nothing
			// stored, leaves the stage locked.
			if (PlayerPrefs.GetString("jgb_locked_stage" + (x + 1)) == "unlocked")
			{
				stageBtns[x].GetComponent<stageUIcontroller>().locked = false;
			}
			else
			{
				stageBtns[x].GetComponent<stageUIcontroller>().locked = true;
			}
			stageBtns[x].GetComponent<stageUIcontroller>().setUnlockState();
		}
	}

    /// <summary>
    /// For stages the next stage button is unlocked before the half-second wait, so the popup
    /// appears after the state change.
    /// </summary>
    public virtual IEnumerator showUnlock(string type, int image_id)
    {
        unlockPopup.SetActive(true);
        // Container 0 holds the unlock message and container 1 the points shop; showShop shows the
        // reverse pair.
        unlockContainers[0].SetActive(true);
        unlockContainers[1].SetActive(false);
        if (type == "Stage")
        {
            unlockBallObject.SetActive(false);
            unlockBallImage.SetActive(false);
            unlockStageObject.SetActive(true);
            // image_id indexes unlockStageSprite for stages and unlockBallSprite for balls.
            unlockStageImage.sprite = unlockStageSprite[image_id];
            unlockStageImage.SetNativeSize();
            // Stage numbers shown are one-based: image_id 1 shows "STAGE 2".
            unlockText.text = "YOU HAVE UNLOCKED STAGE " + (image_id + 1) + "!";
            // The button unlocked here is nextStage_id, not image_id; showGameOver passes
            // nextStage_id for both, so they match on that path.
            stageBtns[nextStage_id].GetComponent<stageUIcontroller>().locked = false;
            stageBtns[nextStage_id].GetComponent<stageUIcontroller>().unlockStage();
            yield return new WaitForSeconds(0.5f);
            unlockPopup.GetComponent<Animator>().Play("showStagePopup");
            sfx.GetComponent<soundManager>().playSound(9);
        }
        else
        {
            unlockBallImage.SetActive(true);
            unlockStageObject.SetActive(false);
            unlockBallImage.GetComponent<Image>().sprite = unlockBallSprite[image_id];
            unlockBallImage.GetComponent<Image>().SetNativeSize();
            // These ball ids hide unlockBallObject, in line with the shadowless ids in the ball
            // selection switches.
            if (image_id == 7 || image_id == 16 || image_id == 17 || image_id == 26 || image_id == 28 || image_id == 31)
            {
                unlockBallObject.SetActive(false);
            }
            else
            {
                unlockBallObject.SetActive(true);
            }
            sfx.GetComponent<soundManager>().playSound(9);
            // type is used as the shown name, so the caller's string appears in the message as
            // given.
            unlockText.text = "YOU HAVE UNLOCKED THE " + type + "!";
            unlockPopup.GetComponent<Animator>().Play("showStagePopup");
        }
    }

    /// <summary>
    /// Shows the same stage popup as showUnlock but at once, and leaves every stage button's lock
    /// state as it is.
    /// </summary>
    public virtual void showStageBuyUnlock(int image_id)
	{
		unlockPopup.SetActive(true);
		unlockContainers[0].SetActive(true);
		unlockContainers[1].SetActive(false);
		unlockBallImage.SetActive(false);
		unlockBallObject.SetActive(false);
		unlockStageObject.SetActive(true);
		unlockStageImage.sprite = unlockStageSprite[image_id];
		unlockStageImage.SetNativeSize();
		unlockText.text = "YOU HAVE UNLOCKED STAGE " + (image_id + 1) + "!";
		unlockPopup.GetComponent<Animator>().Play("showStagePopup");
		sfx.GetComponent<soundManager>().playSound(9);
	}

	/// <summary>
	/// Counts one more unlocked ball and submits the matching achievement through iosHelper.
	/// </summary>
	public virtual void checkBallUnlocks()
	{
		ballsUnlocked++;
		// Achievements fire only when the count lands exactly on 9, 18 or 27, so each call must
		// add exactly one.
		if (ballsUnlocked == 27)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_balls_27");
		}
		else if (ballsUnlocked == 18)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_balls_18");
		}
		else if (ballsUnlocked == 9)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_balls_9");
		}
	}

	/// <summary>
	/// type "shop" titles the popup as a purchase; any other value shows the not-enough-points
	/// title.
	/// </summary>
	public virtual void showShop(string type)
	{
		unlockPopup.SetActive(true);
		unlockContainers[0].SetActive(false);
		unlockContainers[1].SetActive(true);
		if (type == "shop")
		{
			bp_Title.text = "BUY BALLPOINTS";
		}
		else
		{
			bp_Title.text = "NOT ENOUGH POINTS!";
		}
		unlockPopup.GetComponent<Animator>().Play("showStagePopup");
	}

	public virtual void hideUnlock()
	{
		unlockPopup.GetComponent<Animator>().Play("hideStagePopup");
		// The popup is deactivated 0.5 s later so the hide animation can play first.
		StartCoroutine(disableUnlock());
	}

	/// <summary>
	/// Deactivates the popup after the hide animation has had 0.5 s to play.
	/// </summary>
	public virtual IEnumerator disableUnlock()
	{
		yield return new WaitForSeconds(0.5f);
		unlockPopup.SetActive(false);
	}

	/// <summary>
	/// currentMenu is set before hidePreview, because hidePreview reads it after its wait to choose
	/// the help animation.
	/// </summary>
	public virtual void showHelp()
	{
		closeSettings();
		currentMenu = "help";
		StartCoroutine(hidePreview());
	}

	/// <summary>
	/// changeBallPages restores the saved ball page and also assigns swipePanels[1] to
	/// uiBlockTransform.
	/// </summary>
	public virtual void showBallSelect()
	{
		closeSettings();
		currentMenu = "balls";
		StartCoroutine(changeBallPages());
		uiBlockTransform = swipePanels[1];
		StartCoroutine(hidePreview());
	}

	/// <summary>
	/// Every stage button refreshes its score info before the menu opens, then changePage restores
	/// the saved stage page.
	/// </summary>
	public virtual void showStageSelect()
	{
		closeSettings();
		currentMenu = "stages";
		uiBlockTransform = swipePanels[0];
		for (int x = 0; x < stageBtns.Length; x++)
		{
			stageBtns[x].GetComponent<stageUIcontroller>().updateScoreInfo();
		}
		StartCoroutine(hidePreview());
		changePage();
	}

	/// <summary>
	/// previewBallActive is cleared at once; menu animation, swiping and the back button wait 0.5 s
	/// for the preview to hide.
	/// </summary>
	public virtual IEnumerator hidePreview()
	{
		previewBallActive = false;
		previewBall.SetActive(false);
		previewUI.Play("hidePreview");
		yield return new WaitForSeconds(0.5f);
		// currentMenu is read after the wait, so a change during that half second picks the later
		// menu's animation.
		if (currentMenu == "balls")
		{
			mainUI.Play("selectBall");
		}
		else if (currentMenu == "stages")
		{
			mainUI.Play("selectStage");
		}
		else if (currentMenu == "help")
		{
			mainUI.Play("showHelp");
		}
		allowSwipe = true;
		backBtn.SetActive(true);
		helpBtn.SetActive(false);
	}

	/// <summary>
	/// From game over the stage leaderboard opens; from any other menu the general one.
	/// </summary>
	public virtual void openLeaderBoard()
	{
		if (currentMenu == "game_over")
		{
			iosHelper.SendMessage("showStageLeaderBoard");
		}
		else
		{
			iosHelper.SendMessage("showLeaderBoard");
		}
	}

	/// <summary>
	/// previewBallContainer and gameBallContainer are indexed in parallel, so both arrays need at
	/// least as many entries as previewBallContainer.
	/// </summary>
	public virtual void selectNewBall(int nmb)
	{
		for (int x = 0; x < previewBallContainer.Length; x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		previewBall = previewBallContainer[nmb];
		gameControllerObject.GetComponent<gameController>().playerObject = gameBallContainer[nmb];
		ballSpriteBtn.sprite = ballSprites[nmb];
		ballSpriteBtn.SetNativeSize();
		// Stored so Start restores this ball on the next launch.
		PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
		recordObj.SendMessage("setBallname", ballBtns[nmb].GetComponent<ballUIcontroller>().ballName);
		iosHelper.SendMessage("trackUnlockBall", ballBtns[nmb].GetComponent<ballUIcontroller>().ballName);
		// Unlike selectBall, this does not show the preview ball or close the menu.
		selectBallUI(nmb);
	}

	/// <summary>
	/// Resets every ball button and the default button to sprite 0, then gives button nmb sprite 1;
	/// nmb 0 marks ballBtns[0], not defaultBallBtn.
	/// </summary>
	public virtual void selectBallUI(int nmb)
	{
		for (int x = 0; x < ballBtns.Length; x++)
		{
			ballBtns[x].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[0];
		}
		defaultBallBtn.GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[0];
		ballBtns[nmb].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[1];
	}

	public virtual void selectStartBall(int nmb)
	{
		for (int x = 0; x < previewBallContainer.Length; x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		// Ball 0 is shown through defaultBallBtn and named "Default Ball"; other ids use their own
		// button.
		if (nmb != 0)
		{
			selectBallUI(nmb);
			recordObj.SendMessage("setBallname", ballBtns[nmb].GetComponent<ballUIcontroller>().ballName);
		}
		else
		{
			for (int x = 0; x < ballBtns.Length; x++)
			{
				ballBtns[x].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[0];
			}
			defaultBallBtn.GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[1];
			recordObj.SendMessage("setBallname", "Default Ball");
		}
		previewBall = previewBallContainer[nmb];
		gameControllerObject.GetComponent<gameController>().playerObject = gameBallContainer[nmb];
		// The kill burst takes partColor1 of the chosen ball's button, so each ball's burst
		// matches it.
		killParticle.startColor = ballBtns[nmb].GetComponent<ballUIcontroller>().partColor1;
		ballSpriteBtn.sprite = ballSprites[nmb];
		ballSpriteBtn.SetNativeSize();
		switch (nmb)
		{
			case 7:
			case 16:
			case 17:
			case 26:
			case 28:
			case 31:
				{
					uiBallShadow.SetActive(false);
					break;
				}
			default:
				{
					uiBallShadow.SetActive(true);
					break;
				}
		}
		PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
		// The preview is shown and reset at once here, as no goBack follows to run
		// showPreviewBall.
		previewBall.SetActive(true);
		previewBallActive = true;
		previewBall.GetComponent<previewBallController>().resetPreviewBall();
	}

	/// <summary>
	/// Like selectStartBall for the default button: it highlights defaultBallBtn, stores nmb and
	/// closes the menu, and goBack shows the preview later.
	/// </summary>
	public virtual void selectDefaultBall(int nmb)
	{
		for (int x = 0; x < previewBallContainer.Length; x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		for (int x = 0; x < ballBtns.Length; x++)
		{
			ballBtns[x].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[0];
		}
		defaultBallBtn.GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[1];
		previewBall = previewBallContainer[nmb];
		// gameController is handed the matching game ball, so the next run plays with it.
		gameControllerObject.GetComponent<gameController>().playerObject = gameBallContainer[nmb];
		ballSpriteBtn.sprite = ballSprites[nmb];
		killParticle.startColor = ballBtns[nmb].GetComponent<ballUIcontroller>().partColor1;
		ballSpriteBtn.SetNativeSize();
		switch (nmb)
		{
			case 7:
			case 16:
			case 17:
			case 26:
			case 28:
			case 31:
				{
					uiBallShadow.SetActive(false);
					break;
				}
			default:
				{
					uiBallShadow.SetActive(true);
					break;
				}
		}
		PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
		recordObj.SendMessage("setBallname", "Default Ball");
		// goBack returns home and shows the preview through showPreviewBall.
		goBack();
	}

	/// <summary>
	/// Locked balls are ignored; the selection is stored and the menu closes only for unlocked
	/// ones.
	/// </summary>
	public virtual void selectBall(int nmb)
	{
		if (!ballBtns[nmb].GetComponent<ballUIcontroller>().locked)
		{
			for (int x = 0; x < previewBallContainer.Length; x++)
			{
				previewBallContainer[x].SetActive(false);
				gameBallContainer[x].SetActive(false);
			}
			selectBallUI(nmb);
			previewBall = previewBallContainer[nmb];
			gameControllerObject.GetComponent<gameController>().playerObject = gameBallContainer[nmb];
			ballSpriteBtn.sprite = ballSprites[nmb];
			ballSpriteBtn.SetNativeSize();
			switch (nmb)
			{
				case 7:
				case 16:
				case 17:
				case 26:
				case 28:
				case 31:
					{
						uiBallShadow.SetActive(false);
						break;
					}
				default:
					{
						uiBallShadow.SetActive(true);
						break;
					}
			}
			// The highlight ends with only button nmb on sprite 1, the same result selectBallUI
			// gives.
			for (int x = 0; x < ballBtns.Length; x++)
			{
				ballBtns[x].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[0];
			}
			ballBtns[nmb].GetComponent<ballUIcontroller>().selectBall.sprite = selectBallSprites[1];
			PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
			recordObj.SendMessage("setBallname", ballBtns[nmb].GetComponent<ballUIcontroller>().ballName);
			killParticle.startColor = ballBtns[nmb].GetComponent<ballUIcontroller>().partColor1;
			// Closing the menu runs showPreviewBall, which shows the newly chosen previewBall.
			goBack();
		}
	}

	public virtual void selectStartStage()
	{
		int selectedStage = PlayerPrefs.GetInt("jgb_selected_stage");
		// Zero and negative stored values fall back to stage 0.
		if (selectedStage.Equals(string.Empty) || selectedStage <= 0)
		{
			selectedStage = 0;
		}
		for (int x = 0; x < previewStageContainer.Length; x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		// With no next stage, targetScore is set very high so no score unlocks anything.
		if ((selectedStage + 1) < stageBtns.Length)
		{
			targetScore = stageBtns[selectedStage + 1].GetComponent<stageUIcontroller>().unlockScore;
			nextStage_id = selectedStage + 1;
		}
		else
		{
			targetScore = 99999999;
		}
		stageSpriteBtn.sprite = stageSprites[selectedStage];
		stageSpriteBtn.SetNativeSize();
		this.selectedStage = selectedStage;
		// The high score comes from the stored key here, while selectStage takes it from the stage
		// button.
		highScore = PlayerPrefs.GetInt("jgb_stage" + (selectedStage + 1) + "_highscore");
		setScoreInfo();
		levelName = stageBtns[selectedStage].GetComponent<stageUIcontroller>().stageName;
		// iosHelper gets the stage's stageNmb, so score and leaderboard calls go to this stage.
		iosHelper.SendMessage("setStage", stageBtns[selectedStage].GetComponent<stageUIcontroller>().stageNmb);
		changePage();
		previewStageContainer[selectedStage].SetActive(true);
		// gameController's level follows the restored stage, so the first run uses it.
		gameControllerObject.GetComponent<gameController>().gameLevel = selectedStage;
	}

	/// <summary>
	/// Unlike selectStartStage, this stores the choice under jgb_selected_stage and closes the menu
	/// with goBack.
	/// </summary>
	public virtual void selectStage(int nmb)
	{
		for (int x = 0; x < previewStageContainer.Length; x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		previewStageContainer[nmb].SetActive(true);
		stageSpriteBtn.sprite = stageSprites[nmb];
		stageSpriteBtn.SetNativeSize();
		selectedStage = nmb;
		gameControllerObject.GetComponent<gameController>().gameLevel = nmb;
		// highScore comes from the button, so it is whatever the button last loaded.
		highScore = stageBtns[nmb].GetComponent<stageUIcontroller>().highscore;
		if ((nmb + 1) < stageBtns.Length)
		{
			targetScore = stageBtns[nmb + 1].GetComponent<stageUIcontroller>().unlockScore;
			nextStage_id = nmb + 1;
		}
		else
		{
			targetScore = 99999999;
		}
		setScoreInfo();
		levelName = stageBtns[nmb].GetComponent<stageUIcontroller>().stageName;
		iosHelper.SendMessage("setStage", stageBtns[nmb].GetComponent<stageUIcontroller>().stageNmb);
		PlayerPrefs.SetInt("jgb_selected_stage", nmb);
		changePage();
		goBack();
	}

	/// <summary>
	/// Writes the selected stage's high score and world rank to the intro labels.
	/// </summary>
	public virtual void setScoreInfo()
	{
		// Scores below 10 get a leading zero, e.g. 7 shows "07".
		if (highScore < 10)
		{
			introScoreText.text = "0" + highScore;
		}
		else
		{
			introScoreText.text = "" + highScore;
		}
		if (stageBtns[selectedStage].GetComponent<stageUIcontroller>().worldrank <= 0)
		{
			introRankText.text = "NOT RANKED YET";
		}
		else
		{
			// A worldrank of 3 shows "WORLD RANK:3TH".
			introRankText.text = "WORLD RANK:" + stageBtns[selectedStage].GetComponent<stageUIcontroller>().worldrank + "TH";
		}
	}

	public virtual void goBack()
	{
		// Cleared first so Update drops any page slide still pending.
		allowSwipe = false;
		backBtn.SetActive(false);
		closeSettings();
		print("go back: " + currentMenu);
		if (currentMenu == "balls")
		{
			mainUI.Play("balls_goHome");
			// hidePages runs while currentMenu still names the submenu, as it branches on it;
			// currentMenu becomes "home" only afterwards.
			hidePages();
			StartCoroutine(showPreviewBall());
			currentMenu = "home";
			setScoreInfo();
		}
		else if (currentMenu == "stages")
		{
			mainUI.Play("stage_goHome");
			hidePages();
			StartCoroutine(showPreviewBall());
			currentMenu = "home";
			setScoreInfo();
		}
		else if (currentMenu == "game_over")
		{
			cameraObject.GetComponent<RandomShake>().disableBlur();
			// The game level is hidden by gameController while goHome plays the home animation 0.2
			// s later.
			StartCoroutine(gameControllerObject.GetComponent<gameController>().hideGameLevel());
			currentMenu = "home";
			// The play count rises on every return home from game over; goHome asks for a rating
			// when it reaches 4 and then resets it.
			PlayerPrefs.SetInt("js_times_played", PlayerPrefs.GetInt("js_times_played") + 1);
			setScoreInfo();
			StartCoroutine(goHome());
		}
		else if (currentMenu == "help")
		{
			cameraObject.GetComponent<RandomShake>().disableBlur();
			setScoreInfo();
			mainUI.Play("hideHelp");
			StartCoroutine(showPreviewBall());
			currentMenu = "home";
		}
		else
		{
			// "game" deliberately does nothing, so Escape during play cannot leave the game.
			if (currentMenu != "home")
			{
				if (currentMenu == "game")
				{
					return;
				}
				if (currentMenu == "continue")
				{
					closeContinue();
				}
			}
		}
	}

	/// <summary>
	/// The 0.2 s wait lets the game level start hiding before the home animation plays.
	/// </summary>
	public virtual IEnumerator goHome()
	{
		yield return new WaitForSeconds(0.2f);
		mainUI.Play("goHome");
		StartCoroutine(showPreviewBall());
		if (PlayerPrefs.GetInt("js_times_played") == 4)
		{
			iosHelper.SendMessage("rateGame");
			PlayerPrefs.SetInt("js_times_played", 0);
		}
	}

	/// <summary>
	/// The stage preview is hidden after 0.5 s and the whole UI after 1 s, so the playGame
	/// animation can run first.
	/// </summary>
	public virtual void playGame()
	{
		currentMenu = "game";
		// The reward state is reset at the start of every run, here and in replayGame.
		fglController.SendMessage("resetReward");
		previewBall.GetComponent<previewBallController>().killBall();
		previewBall.SetActive(false);
		closeSettings();
		previewUI.Play("hidePreview");
		mainUI.Play("playGame");
		recordObj.SendMessage("startRecord", levelName);
		// firstStart runs as a coroutine, while replayGame calls startGame directly.
		StartCoroutine(gameControllerObject.GetComponent<gameController>().firstStart());
		StartCoroutine(hidePreviewStage());
		StartCoroutine(hideUI());
	}

	public virtual IEnumerator hidePreviewStage()
	{
		yield return new WaitForSeconds(0.5f);
		for (int x = 0; x < previewStageContainer.Length; x++)
		{
			previewStageContainer[x].SetActive(false);
		}
	}

	public virtual IEnumerator hideUI()
	{
		yield return new WaitForSeconds(1f);
		uiObject.SetActive(false);
		previewBall.SetActive(false);
	}

	/// <summary>
	/// Starts another run from game over; hideGameOver removes the blur and plays the replay
	/// animation.
	/// </summary>
	public virtual void replayGame()
	{
		currentMenu = "game";
		fglController.SendMessage("resetReward");
		backBtn.SetActive(false);
		helpBtn.SetActive(false);
		recordObj.SendMessage("startRecord", levelName);
		closeSettings();
		hideGameOver();
		gameControllerObject.GetComponent<gameController>().startGame();
		StartCoroutine(hideUI());
	}

	/// <summary>
	/// Steps are timed after the return animation: the stage preview at 0.5 s, the preview UI and
	/// help button at 0.6 s and the ball at 0.9 s.
	/// </summary>
	public virtual IEnumerator showPreviewBall()
	{
		yield return new WaitForSeconds(0.5f);
		for (int x = 0; x < previewStageContainer.Length; x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		// Only the selected stage's preview stays active.
		previewStageContainer[selectedStage].SetActive(true);
		yield return new WaitForSeconds(0.1f);
		previewUI.Play("showPreview");
		helpBtn.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		previewBall.SetActive(true);
		if (particlesEnabled == "on")
		{
			// Clear removes particles left from an earlier burst before the emitter is moved onto
			// the ball and played again.
			spawnParticle.GetComponent<ParticleSystem>().Clear();
			spawnParticle.GetComponent<Transform>().position = previewBall.GetComponent<Transform>().position;
			spawnParticle.GetComponent<ParticleSystem>().Play();
		}
		previewBallActive = true;
		previewBall.GetComponent<previewBallController>().resetPreviewBall();
	}

    public virtual void showContinue(int score)
    {
        currentMenu = "continue";
        uiObject.SetActive(true);
        mainUI.Play("showBP");
        // Kept so hideContinue can pass it to showGameOver when the offer ends.
        temp_score = score;
        // The blocker is off while the offer is open and turned back on once an ad or points
        // choice is made.
        continue_blocker.SetActive(false);
        cameraObject.GetComponent<RandomShake>().enableBlur();
        continue_popup.Play("show");
        // Plays "start" on layer 1 from normalized time 0, so the timer restarts on every offer.
        timer_anim.Play("start", 1, 0f);
        // The offer closes by itself after 5.25 s unless an ad or points choice cancels this
        // pending call.
        Invoke(nameof(hideContinue), 5.25f);
    }

    /// <summary>
    /// Only the timeout is cancelled here; nothing in this method resumes play.
    /// </summary>
    public virtual void watchContinueAd()
	{
		timer_anim.Stop();
		continue_blocker.SetActive(true);
		CancelInvoke("hideContinue");
		fglController.SendMessage("ShowRewardedAd_continue");
	}

	public virtual void spendCoinsAd()
	{
		// A continue costs 50 points; below that only an error animation plays.
		if (gameControllerObject.GetComponent<gameController>().ballpoints >= 50)
		{
			timer_anim.Stop();
			CancelInvoke("hideContinue");
			continue_blocker.SetActive(true);
			// The old and new totals are set before ballpoints is lowered, so Update counts the
			// label down from the old value.
			oldAlltimeBP = gameControllerObject.GetComponent<gameController>().ballpoints;
			allTimeBP = gameControllerObject.GetComponent<gameController>().ballpoints - 50;
			gameControllerObject.GetComponent<gameController>().ballpoints = gameControllerObject.GetComponent<gameController>().ballpoints - 50;
			updateBallPoints = true;
			continue_bp = true;
			// resumeGame hides the offer and spawns the continue ball while Update counts the
			// label down by 50.
			resumeGame();
		}
		else
		{
			bp_btn_anim.Play("showError");
		}
	}

	/// <summary>
	/// Reached from goBack while currentMenu is "continue".
	/// </summary>
	public virtual void closeContinue()
	{
		hideContinue();
	}

	/// <summary>
	/// currentMenu returns to "game", so Escape is ignored again; the overlay UI turns off 0.3 s
	/// later.
	/// </summary>
	public virtual void resumeGame()
	{
		currentMenu = "game";
		continue_popup.Play("hide");
		mainUI.Play("hideBP");
		cameraObject.GetComponent<RandomShake>().disableBlur();
		StartCoroutine(gameControllerObject.GetComponent<gameController>().spawnContinueBall());
		StartCoroutine(hideGOUI());
	}

	/// <summary>
	/// Waits 0.3 s so the hideBP animation can play before the UI is switched off.
	/// </summary>
	public virtual IEnumerator hideGOUI()
	{
		yield return new WaitForSeconds(0.3f);
		uiObject.SetActive(false);
	}

	/// <summary>
	/// CancelInvoke stops a pending timeout from opening the game-over screen a second time after a
	/// manual close.
	/// </summary>
	public virtual void hideContinue()
	{
		mainUI.Play("hideBP");
		CancelInvoke("hideContinue");
		timer_anim.Stop();
		continue_popup.Play("hide");
		// Game over starts with the score saved by showContinue.
		StartCoroutine(showGameOver(temp_score));
	}

	public virtual IEnumerator showGameOver(int score)
	{
		// The UI is switched on again because the run hid it.
		uiObject.SetActive(true);
		backBtn.SetActive(true);
		helpBtn.SetActive(false);
		currentMenu = "game_over";
		if (score < 10)
		{
			score_text.text = "0" + score;
		}
		else
		{
			score_text.text = "" + score;
		}
		// The score is submitted on every game over, whether or not it beats the high score.
		iosHelper.SendMessage("SubmitScore", score);
		stageBtns[selectedStage].GetComponent<stageUIcontroller>().updateScoreInfo();
		// Only a strictly greater score counts; an equal score shows the old high score.
		if (score > highScore)
		{
			hs_text.text = "NEW HIGHSCORE!";
			highScore = score;
			// The key uses selectedStage + 1, so stage index 0 is stored under
			// jgb_stage1_highscore.
			PlayerPrefs.SetInt("jgb_stage" + (selectedStage + 1) + "_highscore", score);
		}
		else
		{
			hs_text.text = "HIGHSCORE:" + highScore;
		}
		// The unlock path depends on nextStage_id, which keeps its previous value when the last
		// stage is selected, because selectStage and selectStartStage set it only while a next
		// stage exists.
		if (stageBtns[nextStage_id].GetComponent<stageUIcontroller>().locked)
		{
			if (score >= targetScore)
			{
				if (stageBtns[nextStage_id].GetComponent<stageUIcontroller>().locked)
				{
					// The unlock popup runs alongside the rest of the game-over sequence.
					StartCoroutine(showUnlock("Stage", nextStage_id));
				}
				// bpObject sits at y -1150 when there is no target text, at -140 below the target
				// text and at -115 when the next stage is already unlocked.
				targetTextObj.SetActive(false);
				Vector2 bpPosition = bpObject.GetComponent<RectTransform>().anchoredPosition;
				bpPosition.y = -1150f;
				bpObject.GetComponent<RectTransform>().anchoredPosition = bpPosition;
			}
			else if (targetScore != 99999999)
			{
				targetTextObj.SetActive(true);
				// Example: targetScore 40 and score 25 gives "SCORE 15 MORE POINTS TO UNLOCK THE
				// NEXT STAGE".
				targetText.text = "SCORE <COLOR=#FFFFFF>" + (targetScore - score) + "</COLOR> MORE POINTS TO UNLOCK THE NEXT STAGE";
				Vector2 bpPosition = bpObject.GetComponent<RectTransform>().anchoredPosition;
				bpPosition.y = -140f;
				bpObject.GetComponent<RectTransform>().anchoredPosition = bpPosition;
			}
			else
			{
				targetTextObj.SetActive(false);
				Vector2 bpPosition = bpObject.GetComponent<RectTransform>().anchoredPosition;
				bpPosition.y = -1150f;
				bpObject.GetComponent<RectTransform>().anchoredPosition = bpPosition;
			}
		}
		else
		{
			targetTextObj.SetActive(false);
			Vector2 bpPosition = bpObject.GetComponent<RectTransform>().anchoredPosition;
			bpPosition.y = -115f;
			bpObject.GetComponent<RectTransform>().anchoredPosition = bpPosition;
		}
		setScoreInfo();
		// Every threshold at or below the score is submitted, so a score of 130 sends the 125,
		// 100, 75 and 50 achievements.
		if (score >= 150)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_hs_150");
		}
		if (score >= 125)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_hs_125");
		}
		if (score >= 100)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_hs_100");
		}
		if (score >= 75)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_hs_75");
		}
		if (score >= 50)
		{
			iosHelper.SendMessage("SubmitAchievement", "ach_hs_50");
		}
		// The camera shakes first and the blur is turned on half a second later.
		cameraObject.GetComponent<RandomShake>().shakeCam();
		yield return new WaitForSeconds(0.5f);
		cameraObject.GetComponent<RandomShake>().enableBlur();
		// Small gains of five points or fewer are applied at once without the count-up animation;
		// larger ones set updateBallPoints and are animated by Update.
		if (gameControllerObject.GetComponent<gameController>().gameBallPoints <= 5)
		{
			newBallPoints = gameControllerObject.GetComponent<gameController>().gameBallPoints;
			gameControllerObject.GetComponent<gameController>().ballpoints = gameControllerObject.GetComponent<gameController>().ballpoints + newBallPoints;
			ballPointsText.text = "+" + newBallPoints;
			gameControllerObject.GetComponent<gameController>().ballPointsText.text = gameControllerObject.GetComponent<gameController>().ballpoints + "<color=#FFFFFF90>BP</color>";
			// Small gains are stored at once through setBallPoints, since no count-up follows.
			gameControllerObject.GetComponent<gameController>().setBallPoints();
		}
		else
		{
			// The total shown during the count-up runs from oldAlltimeBP to allTimeBP, so both
			// must be captured before ballpoints is raised on the next line.
			oldAlltimeBP = gameControllerObject.GetComponent<gameController>().ballpoints;
			allTimeBP = gameControllerObject.GetComponent<gameController>().gameBallPoints + oldAlltimeBP;
			newBallPoints = gameControllerObject.GetComponent<gameController>().gameBallPoints;
			gameControllerObject.GetComponent<gameController>().ballpoints = gameControllerObject.GetComponent<gameController>().ballpoints + newBallPoints;
			updateBallPoints = true;
		}
		// adPlayCount drives the ad spacing below: with ads enabled an ad shows on the 1st, 3rd,
		// 5th and 6th game over, then the count restarts at zero.
		adPlayCount++;
		mainUI.Play("showGameOver");
		yield return new WaitForSeconds(1f);
		// Recording stops one second after the game-over animation starts.
		recordObj.SendMessage("stopRecord", score);
		// Ads are skipped entirely after ad removal, while adPlayCount still rises.
		if (adsEnabled)
		{
			if (adPlayCount == 1 || adPlayCount == 3 || adPlayCount == 5)
			{
				fglController.SendMessage("showOrbitAd");
			}
			else if (adPlayCount == 6)
			{
				fglController.SendMessage("showOrbitAd");
				adPlayCount = 0;
			}
		}
	}

	/// <summary>
	/// Adds bp and starts the count-up from the old total; 200 points on 1300 animates the total
	/// from 1300 to 1500.
	/// </summary>
	public virtual void buyPoints(int bp)
	{
		oldAlltimeBP = gameControllerObject.GetComponent<gameController>().ballpoints;
		allTimeBP = bp + oldAlltimeBP;
		gameControllerObject.GetComponent<gameController>().ballpoints = gameControllerObject.GetComponent<gameController>().ballpoints + bp;
		updateBallPoints = true;
	}

	/// <summary>
	/// Storing "yes" makes Start apply the removal again on the next launch.
	/// </summary>
	public virtual void removeJSAds()
	{
		adsController.SendMessage("hideBanner");
		removeAdsBtn.SetActive(false);
		removeAdsText.text = "Ads are removed.";
		adsEnabled = false;
		PlayerPrefs.SetString("jgb_iap_ads_removed", "yes");
	}

	/// <summary>
	/// Removes the blur, plays the replay animation and resets the reward state before a new run.
	/// </summary>
	public virtual void hideGameOver()
	{
		cameraObject.GetComponent<RandomShake>().disableBlur();
		mainUI.Play("replayGame");
		fglController.SendMessage("resetReward");
	}

	/// <summary>
	/// Runs swipe detection every frame, then advances the ball point count-up and the two page
	/// slides, each ending by snapping to its end value and clearing its flag.
	/// </summary>
	public virtual void Update()
	{
		DetectSwipe();
		if (updateBallPoints)
		{
			// bpTimer is reset to zero only in the finishing branch, so the next count-up always
			// starts from the old total again.
			if (bpTimer < 1f)
			{
				bpTimer += Time.deltaTime / 1f;
				// Both counters ease linearly over one second of unscaled-by-pause frame time:
				// with oldAlltimeBP 120, allTimeBP 170 and bpTimer 0.5 the total shows 145 while
				// the gain shows half of newBallPoints.
				newBPvalues = (int)Mathf.Lerp(0, newBallPoints, bpTimer);
				newATBPvalues = (int)Mathf.Lerp(oldAlltimeBP, allTimeBP, bpTimer);
				ballPointsText.text = "+" + newBPvalues;
				gameControllerObject.GetComponent<gameController>().ballPointsText.text = newATBPvalues + "<color=#FFFFFF90>BP</color>";
			}
			else
			{
				// setBallPoints runs once when the count-up ends, after ballpoints already holds
				// the new total.
				gameControllerObject.GetComponent<gameController>().setBallPoints();
				updateBallPoints = false;
				bpTimer = 0f;
				if (continue_bp)
				{
					continue_bp = false;
				}
			}
		}
		if (changeStage)
		{
			if (allowSwipe)
			{
				// stageTimer is shared with the ball page slide, so each slide resets it when it
				// ends.
				stageTimer += Time.deltaTime / smoothTime;
				// Lerp with SmoothStep eases in and out over smoothTime seconds; the else branch
				// snaps exactly to targetPosition to remove rounding drift.
				if (stageTimer <= 1f)
				{
					uiBlockTransform.GetComponent<Transform>().localPosition = Vector3.Lerp(oldPosition, targetPosition, Mathf.SmoothStep(0f, 1f, stageTimer));
				}
				else
				{
					changeStage = false;
					uiBlockTransform.GetComponent<Transform>().localPosition = targetPosition;
					stageTimer = 0f;
					// The page is saved only after the slide finishes, so changePage restores the
					// last settled page.
					PlayerPrefs.SetInt("jgb_selected_stagepage", currentStage);
					changePageIcon();
				}
			}
			else
			{
				// A pending slide is dropped without moving the panel or resetting stageTimer.
				changeStage = false;
			}
		}
		if (changeBallPage)
		{
			if (allowSwipe)
			{
				stageTimer += Time.deltaTime / smoothTime;
				if (stageTimer <= 1f)
				{
					uiBlockTransform.GetComponent<Transform>().localPosition = Vector3.Lerp(oldPosition, targetPosition, Mathf.SmoothStep(0f, 1f, stageTimer));
				}
				else
				{
					changeBallPage = false;
					uiBlockTransform.GetComponent<Transform>().localPosition = targetPosition;
					stageTimer = 0f;
					PlayerPrefs.SetInt("jgb_selected_ballpage", currentBallPage);
					changeBallPageIcon();
				}
			}
			else
			{
				changeBallPage = false;
			}
		}
		// Escape acts as the back button in every menu; goBack ignores it during play.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			goBack();
		}
	}

	/// <summary>
	/// Turns a press and release into a page step, using the mouse when there are no touches and
	/// otherwise the first touch; only the release frame acts.
	/// </summary>
	public virtual void DetectSwipe()
	{
		if (Input.touches.Length <= 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				firstClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			if (Input.GetMouseButtonUp(0))
			{
				secondClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
				// The Vector3 is stored in a Vector2 field, so z is dropped.
				currentSwipe = new Vector3(secondClickPos.x - firstClickPos.x, secondClickPos.y - firstClickPos.y);
				// A release closer than minSwipeLength pixels to the press counts as a tap, not a
				// swipe.
				if (!(currentSwipe.magnitude < minSwipeLength))
				{
					currentSwipe.Normalize();
					// After normalising, |y| < 0.5 keeps only swipes within about 30 degrees of
					// horizontal; a leftward swipe moves to the next page.
					if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
					{
						// currentStage + 1 <= maxStages - 1 keeps the index within 0..maxStages-1,
						// and !changeStage ignores swipes while a slide is still running.
						if (currentMenu == "stages" && (currentStage + 1) <= (maxStages - 1) && !changeStage)
						{
							currentStage++;
							stageBtns[currentStage].GetComponent<stageUIcontroller>().updateScoreInfo();
							// Pages are 750 units apart; moving one page forward shifts the panel
							// target 750 to the left.
							targetPosition.x = targetPosition.x - 750f;
							oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
							changeStage = true;
						}
						if (currentMenu == "balls" && (currentBallPage + 1) <= (maxBallPages - 1) && !changeBallPage)
						{
							currentBallPage++;
							stageBtns[currentStage].GetComponent<stageUIcontroller>().updateScoreInfo();
							targetPosition.x = targetPosition.x - 750f;
							oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
							changeBallPage = true;
						}
					}
					else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
					{
						if (currentMenu == "stages" && currentStage >= 1 && !changeStage)
						{
							currentStage--;
							targetPosition.x = targetPosition.x + 750f;
							oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
							changeStage = true;
						}
						if (currentMenu == "balls" && currentBallPage >= 1 && !changeBallPage)
						{
							currentBallPage--;
							targetPosition.x = targetPosition.x + 750f;
							oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
							changeBallPage = true;
						}
					}
				}
			}
			// Returning here keeps the touch path from running in the same frame.
			return;
		}
		// Only the first touch is tracked; with no touches the mouse path above handles swipes
		// instead.
		Touch touch = Input.GetTouch(0);
		// firstPressPos is kept from the Began frame until the Ended frame of the same touch.
		if (touch.phase == TouchPhase.Began)
		{
			firstPressPos = new Vector2(touch.position.x, touch.position.y);
		}
		if (touch.phase == TouchPhase.Ended)
		{
			secondPressPos = new Vector2(touch.position.x, touch.position.y);
			currentSwipe = new Vector3(secondPressPos.x - firstPressPos.x, secondPressPos.y - firstPressPos.y);
			if (!(currentSwipe.magnitude < minSwipeLength))
			{
				currentSwipe.Normalize();
				// Same direction and bound checks as the mouse path: a leftward swipe goes to the
				// next page.
				if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					if (currentMenu == "stages" && (currentStage + 1) <= (maxStages - 1) && !changeStage)
					{
						currentStage++;
						targetPosition.x = targetPosition.x - 750f;
						oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
						changeStage = true;
					}
					if (currentMenu == "balls" && (currentBallPage + 1) <= (maxBallPages - 1) && !changeBallPage)
					{
						currentBallPage++;
						targetPosition.x = targetPosition.x - 750f;
						oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
						changeBallPage = true;
					}
				}
				else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					if (currentMenu == "stages" && currentStage >= 1 && !changeStage)
					{
						currentStage--;
						targetPosition.x = targetPosition.x + 750f;
						oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
						changeStage = true;
					}
					if (currentMenu == "balls" && currentBallPage >= 1 && !changeBallPage)
					{
						currentBallPage--;
						targetPosition.x = targetPosition.x + 750f;
						oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
						changeBallPage = true;
					}
				}
			}
		}
	}

	/// <summary>
	/// Jumps to page nmb with an absolute target, -750 times the page, instead of stepping by 750.
	/// </summary>
	public virtual void goToStage(int nmb)
	{
		currentStage = nmb;
		// Page n sits at x = -750 * n, e.g. page 2 at -1500.
		targetPosition.x = -(currentStage * 750);
		oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		changeStage = true;
	}

	/// <summary>
	/// Ball page version of goToStage, using changeBallPage and currentBallPage.
	/// </summary>
	public virtual void goToBallStage(int nmb)
	{
		currentBallPage = nmb;
		targetPosition.x = -(currentBallPage * 750);
		oldPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		changeBallPage = true;
	}

	public virtual void changePage()
	{
		// The saved page is read back here, so the panel returns to the last settled page.
		currentStage = PlayerPrefs.GetInt("jgb_selected_stagepage");
		uiBlockTransform = swipePanels[0];
		Vector3 panelPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		// The panel is first set to x = 0 so the saved page offset is applied from a fixed origin,
		// not added to wherever it was left.
		panelPosition.x = 0f;
		uiBlockTransform.GetComponent<Transform>().localPosition = panelPosition;
		panelPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		panelPosition.x = uiBlockTransform.GetComponent<Transform>().localPosition.x - currentStage * 750;
		uiBlockTransform.GetComponent<Transform>().localPosition = panelPosition;
		// targetPosition must match the restored position, because swipes step it by ±750 from
		// here.
		targetPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		for (int x = 0; x < uiStageContainers.Length; x++)
		{
			uiStageContainers[x].SetActive(false);
		}
		// Only the current page is active at first; the others are switched back on after a delay,
		// by showAllStages here and after 1.2 s for ball pages.
		uiStageContainers[currentStage].SetActive(true);
		changePageIcon();
		// Cancelling first keeps repeated calls from stacking several pending showAllStages calls.
		CancelInvoke("showAllStages");
		// After 1.5 s every stage page is active again, so neighbouring pages show during swipes.
		Invoke("showAllStages", 1.5f);
	}

	/// <summary>
	/// Reactivates every stage page after changePage's delay.
	/// </summary>
	public virtual void showAllStages()
	{
		for (int x = 0; x < uiStageContainers.Length; x++)
		{
			uiStageContainers[x].SetActive(true);
		}
	}

	/// <summary>
	/// Ball page version of changePage: the panel is placed on the saved page, and the other pages
	/// return after 1.2 s.
	/// </summary>
	public virtual IEnumerator changeBallPages()
	{
		currentBallPage = PlayerPrefs.GetInt("jgb_selected_ballpage");
		uiBlockTransform = swipePanels[1];
		int x;
		Vector3 panelPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		panelPosition.x = 0f;
		uiBlockTransform.GetComponent<Transform>().localPosition = panelPosition;
		panelPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		panelPosition.x = uiBlockTransform.GetComponent<Transform>().localPosition.x - currentBallPage * 750;
		uiBlockTransform.GetComponent<Transform>().localPosition = panelPosition;
		targetPosition = uiBlockTransform.GetComponent<Transform>().localPosition;
		for (x = 0; x < uiBallContainers.Length; x++)
		{
			uiBallContainers[x].SetActive(false);
		}
		uiBallContainers[currentBallPage].SetActive(true);
		changeBallPageIcon();
		yield return new WaitForSeconds(1.2f);
		for (x = 0; x < uiBallContainers.Length; x++)
		{
			uiBallContainers[x].SetActive(true);
		}
	}

	/// <summary>
	/// Leaves only the current page active while the menu animates back home.
	/// </summary>
	public virtual void hidePages()
	{
		int x;
		if (currentMenu == "stages")
		{
			for (x = 0; x < uiStageContainers.Length; x++)
			{
				uiStageContainers[x].SetActive(false);
			}
			uiStageContainers[currentStage].SetActive(true);
		}
		if (currentMenu == "balls")
		{
			for (x = 0; x < uiBallContainers.Length; x++)
			{
				uiBallContainers[x].SetActive(false);
			}
			uiBallContainers[currentBallPage].SetActive(true);
		}
	}

	/// <summary>
	/// The current page's icon is opaque white and the others black at 25 % alpha.
	/// </summary>
	public virtual void changePageIcon()
	{
		for (int x = 0; x < pageIcons.Length; x++)
		{
			if (x == currentStage)
			{
				pageIcons[x].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				pageIcons[x].color = new Color(0f, 0f, 0f, 0.25f);
			}
		}
	}

	/// <summary>
	/// Same colouring as changePageIcon for the ball pages.
	/// </summary>
	public virtual void changeBallPageIcon()
	{
		for (int x = 0; x < ballPageIcons.Length; x++)
		{
			if (x == currentBallPage)
			{
				ballPageIcons[x].color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				ballPageIcons[x].color = new Color(0f, 0f, 0f, 0.25f);
			}
		}
	}

	/// <summary>
	/// Animates the total down to zero; 800 points count down to 0 over one second.
	/// </summary>
	public virtual void resetBallPoints()
	{
		oldAlltimeBP = gameControllerObject.GetComponent<gameController>().ballpoints;
		allTimeBP = 0;
		gameControllerObject.GetComponent<gameController>().ballpoints = 0;
		updateBallPoints = true;
		print("ballpoints reset");
	}

	/// <summary>
	/// Ball index 0 is locked here too; Start unlocks it again on the next launch. Ball points and
	/// settings stay unchanged.
	/// </summary>
	public virtual void resetScores()
	{
		for (int x = 0; x < ballBtns.Length; x++)
		{
			ballBtns[x].GetComponent<ballUIcontroller>().locked = true;
			PlayerPrefs.SetString("cb_unlocked_" + ballBtns[x].GetComponent<ballUIcontroller>().ballName, "locked");
			ballBtns[x].GetComponent<ballUIcontroller>().setUnlockState();
		}
		PlayerPrefs.SetInt("jgb_stage1_highscore", 0);
		// Stage 1's lock key is never written, matching Start, which reads locks only from index
		// 1.
		for (int x = 1; x < stageBtns.Length; x++)
		{
			PlayerPrefs.SetInt("jgb_stage" + (x + 1) + "_highscore", 0);
			PlayerPrefs.SetString("jgb_locked_stage" + (x + 1), "locked");
			stageBtns[x].GetComponent<stageUIcontroller>().locked = true;
			stageBtns[x].GetComponent<stageUIcontroller>().setUnlockState();
		}
		// Ads become enabled again, and the stored flag no longer skips them at launch.
		PlayerPrefs.SetString("jgb_iap_ads_removed", "no");
		adsEnabled = true;
		highScore = 0;
		setScoreInfo();
		print("unlocks reset");
	}

	/// <summary>
	/// Toggles the settings panel; closeSettings is also called by each menu change above.
	/// </summary>
	public virtual void openSettings()
	{
		if (!menuOpen)
		{
			settingsContainer.SetActive(true);
			menuOpen = true;
		}
		else
		{
			settingsContainer.SetActive(false);
			menuOpen = false;
		}
	}

	public virtual void closeSettings()
	{
		settingsContainer.SetActive(false);
		menuOpen = false;
	}

	public virtual void checkSettings()
	{
		// An empty string means no setting has been saved yet; it defaults to on and is saved.
		if (PlayerPrefs.GetString("js_settings_audio") == string.Empty)
		{
			PlayerPrefs.SetString("js_settings_audio", "on");
			audioEnabled = "on";
			audioBtn.SetActive(true);
			sfx.GetComponent<soundManager>().playMusic();
		}
		else
		{
			// Any stored value other than "off" counts as on.
			audioEnabled = PlayerPrefs.GetString("js_settings_audio");
			if (audioEnabled == "off")
			{
				audioBtn.SetActive(false);
				sfx.GetComponent<soundManager>().stopMusic();
			}
			else
			{
				audioBtn.SetActive(true);
				sfx.GetComponent<soundManager>().playMusic();
			}
		}
		if (PlayerPrefs.GetString("js_settings_particles") == string.Empty)
		{
			PlayerPrefs.SetString("js_settings_particles", "on");
			particlesEnabled = "on";
			particleBtn.SetActive(true);
		}
		else
		{
			// As with audio, any stored value other than "off" counts as on.
			particlesEnabled = PlayerPrefs.GetString("js_settings_particles");
			if (particlesEnabled == "off")
			{
				particleBtn.SetActive(false);
			}
			else
			{
				particleBtn.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Any state other than "off" turns audio off; the choice is stored at once.
	/// </summary>
	public virtual void changeAudio()
	{
		if (audioEnabled == "off")
		{
			audioBtn.SetActive(true);
			audioEnabled = "on";
			PlayerPrefs.SetString("js_settings_audio", "on");
			sfx.GetComponent<soundManager>().playMusic();
		}
		else
		{
			audioBtn.SetActive(false);
			audioEnabled = "off";
			PlayerPrefs.SetString("js_settings_audio", "off");
			sfx.GetComponent<soundManager>().stopMusic();
		}
	}

	/// <summary>
	/// Flips the particle setting and stores it at once; showPreviewBall reads it when spawning.
	/// </summary>
	public virtual void changeParticles()
	{
		if (particlesEnabled == "off")
		{
			particleBtn.SetActive(true);
			particlesEnabled = "on";
			PlayerPrefs.SetString("js_settings_particles", "on");
		}
		else
		{
			particleBtn.SetActive(false);
			particlesEnabled = "off";
			PlayerPrefs.SetString("js_settings_particles", "off");
		}
	}

	/// <summary>
	/// Toggles between a full stop and normal speed; any other timeScale set elsewhere is
	/// overwritten.
	/// </summary>
	public virtual void pauseGame()
	{
		if (!pause)
		{
			// A timeScale of 0 also stalls WaitForSeconds coroutines and the deltaTime-based
			// slides and count-up until unpaused.
			Time.timeScale = 0f;
			pause = true;
		}
		else
		{
			Time.timeScale = 1f;
			pause = false;
		}
	}

	public virtual void openDaltaVoSite(string action)
	{
		// The "reset" action clears progress through resetScores; any other action opens an
		// external page.
		if (action == "reset")
		{
			resetScores();
		}
		else
		{
			Application.OpenURL("https://itunes.apple.com/us/developer/example-developer/id000000000");
		}
	}

	public virtual void showPromoPopup()
	{
		promoPopup.SetActive(true);
		promoPopup.GetComponent<Animator>().Play("showStagePopup");
		// The promo grants ad removal and 1500 points every time the popup is shown.
		js_unlockPromo();
	}

	/// <summary>
	/// Like hideUnlock, the popup is deactivated 0.5 s after its hide animation starts.
	/// </summary>
	public virtual void hidePromoPopup()
	{
		promoPopup.GetComponent<Animator>().Play("hideStagePopup");
		StartCoroutine(disablePromoPopup());
	}

	public virtual IEnumerator disablePromoPopup()
	{
		yield return new WaitForSeconds(0.5f);
		promoPopup.SetActive(false);
	}

	/// <summary>
	/// Removes ads and adds 1500 ball points, which starts the count-up animation.
	/// </summary>
	public virtual void js_unlockPromo()
	{
		removeJSAds();
		buyPoints(1500);
	}
}
