using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityEngine.Experimental;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[Serializable]
public class uiManager : MonoBehaviour
{
	[NonSerialized]
	public static bool previewBallActive = true;

	[NonSerialized]
	public static string audioEnabled = "on";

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

	public int highScore;

	public GameObject uiObject;

	public Animator mainUI;

	public Animator previewUI;

	public GameObject previewBall;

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

	public bool updateBallPoints;

	public int oldBallPoints;

	public int newBallPoints;

	public Text ballPointsText;

	public int newBPvalues;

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

	public int selectedStage;

	public GameObject[] previewStageContainer;

	public GameObject[] stageBtns;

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

	public int targetScore;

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

	public int ballsUnlocked;

	public int adPlayCount;

	public int temp_score;

	public Animator timer_anim;

	public Animator continue_popup;

	public bool continue_bp;

	public Animator bp_btn_anim;

	public GameObject continue_blocker;

	public GameObject removeAdsBtn;

	public Text removeAdsText;

	public bool adsEnabled = true;

	public float minSwipeLength = 5f;

	private Vector2 firstPressPos;

	private Vector2 secondPressPos;

	private Vector2 currentSwipe;

	private Vector2 firstClickPos;

	private Vector2 secondClickPos;

	public bool changeStage;

	public int currentStage;

	public bool changeBallPage;

	public int currentBallPage;

	public Vector3 oldPosition;

	public Vector3 targetPosition;

	public float smoothTime = 1f;

	public float stageTimer;

	public Vector3 velocity = Vector3.zero;

	public int maxStages = 2;

	public int maxBallPages = 2;

	public Image[] pageIcons;

	public Image[] ballPageIcons;

	public GameObject uiBlockTransform;

	public GameObject[] swipePanels;

	public bool menuOpen;

	public GameObject sfx;

	public bool pause;

	public GameObject promoPopup;

	public virtual void Start()
	{
		// The stored int is compared with an empty string through the runtime equality helper;
		// when that matches, ball 0 is stored and selected.
		if (RuntimeServices.EqualityOperator(PlayerPrefs.GetInt("chrasball_ball_nmb"), string.Empty))
		{
			PlayerPrefs.SetInt("chrasball_ball_nmb", 0);
			selectStartBall(0);
		}
		else
		{
			selectStartBall(PlayerPrefs.GetInt("chrasball_ball_nmb"));
		}
		if (PlayerPrefs.GetString("jgb_iap_ads_removed") == "yes")
		{
			removeJSAds();
		}
		selectStartStage();
		// Aspect below 0.65 means a tall portrait screen, which gets a larger camera view and the
		// phone UI layout.
		if (cameraObject.aspect < 0.65f)
		{
			cameraObject.orthographicSize = 13f;
			speedUIObject.localScale = new Vector3(0.71f, 0.71f, 0.71f);
			((Component)ballContainer).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 260f);
			((Component)ballsList).GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, -90f);
			uiBallContainers[0].GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 150f);
			uiBallContainers[1].GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 150f);
			replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(255f, -205f);
			rewardBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-255f, -205f);
			((Component)gameOverContainer).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 260f);
			((Component)stageContainer).GetComponent<RectTransform>().sizeDelta = new Vector2(100f, 245f);
			phoneUI.Play("phoneUI");
		}
		else
		{
			cameraObject.orthographicSize = 10f;
			speedUIObject.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			replayBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(275f, -205f);
			rewardBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-275f, -205f);
			phoneUI.Play("defaultUI");
		}
		backBtn.SetActive(false);
		helpBtn.SetActive(true);
		checkSettings();
		// Index 0 is always unlocked and counted as well, so ballsUnlocked also grows by one for
		// it when it is stored as unlocked.
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
		{
			if (PlayerPrefs.GetString(RuntimeServices.op_Addition("cb_unlocked_", ((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).ballName)) == "unlocked")
			{
				((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).locked = false;
				ballsUnlocked++;
			}
			else
			{
				((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).locked = true;
			}
			if (x == 0)
			{
				((ballUIcontroller)ballBtns[0].GetComponent(typeof(ballUIcontroller))).locked = false;
				ballsUnlocked++;
			}
			((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).setUnlockState();
		}
		// Stage 0 is skipped and keeps its own lock state; stage keys are numbered from 1, so
		// index x uses jgb_locked_stage{x+1}.
		for (int x = 1; x < UnityScript.Lang.Extensions.get_length((Array)stageBtns); x++)
		{
			if (PlayerPrefs.GetString(RuntimeServices.op_Addition("jgb_locked_stage", (object)(x + 1))) == "unlocked")
			{
				((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).locked = false;
			}
			else
			{
				((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).locked = true;
			}
			((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).setUnlockState();
		}
	}

    /// <summary>
    /// For stages the next stage button is unlocked before the half-second wait, so the popup
    /// appears after the state change.
    /// </summary>
    public virtual IEnumerator showUnlock(string type, int image_id)
    {
        unlockPopup.SetActive(true);
        unlockContainers[0].SetActive(true);
        unlockContainers[1].SetActive(false);
        if (type == "Stage")
        {
            unlockBallObject.SetActive(false);
            unlockBallImage.SetActive(false);
            unlockStageObject.SetActive(true);
            unlockStageImage.sprite = unlockStageSprite[image_id];
            unlockStageImage.SetNativeSize();
            // Stage numbers shown are one-based: image_id 1 shows "STAGE 2".
            unlockText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("YOU HAVE UNLOCKED STAGE ", (image_id + 1)), "!");
            ((stageUIcontroller)stageBtns[nextStage_id].GetComponent(typeof(stageUIcontroller))).locked = false;
            ((stageUIcontroller)stageBtns[nextStage_id].GetComponent(typeof(stageUIcontroller))).unlockStage();
            yield return new WaitForSeconds(0.5f);
            ((Animator)unlockPopup.GetComponent(typeof(Animator))).Play("showStagePopup");
            ((soundManager)sfx.GetComponent(typeof(soundManager))).playSound(9);
        }
        else
        {
            unlockBallImage.SetActive(true);
            unlockStageObject.SetActive(false);
            ((Image)unlockBallImage.GetComponent(typeof(Image))).sprite = unlockBallSprite[image_id];
            ((Image)unlockBallImage.GetComponent(typeof(Image))).SetNativeSize();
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
            ((soundManager)sfx.GetComponent(typeof(soundManager))).playSound(9);
            unlockText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("YOU HAVE UNLOCKED THE ", type), "!");
            ((Animator)unlockPopup.GetComponent(typeof(Animator))).Play("showStagePopup");
        }
    }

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
		unlockText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("YOU HAVE UNLOCKED STAGE ", (image_id + 1)), "!");
		((Animator)unlockPopup.GetComponent(typeof(Animator))).Play("showStagePopup");
		((soundManager)sfx.GetComponent(typeof(soundManager))).playSound(9);
	}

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
		((Animator)unlockPopup.GetComponent(typeof(Animator))).Play("showStagePopup");
	}

	public virtual void hideUnlock()
	{
		((Animator)unlockPopup.GetComponent(typeof(Animator))).Play("hideStagePopup");
		// The popup is deactivated 0.5 s later so the hide animation can play first.
		StartCoroutine(disableUnlock());
	}

	public virtual IEnumerator disableUnlock()
	{
		yield return new WaitForSeconds(0.5f);
		unlockPopup.SetActive(false);
	}

	public virtual void showHelp()
	{
		closeSettings();
		currentMenu = "help";
		StartCoroutine(hidePreview());
	}

	public virtual void showBallSelect()
	{
		closeSettings();
		currentMenu = "balls";
		StartCoroutine(changeBallPages());
		uiBlockTransform = swipePanels[1];
		StartCoroutine(hidePreview());
	}

	public virtual void showStageSelect()
	{
		closeSettings();
		currentMenu = "stages";
		uiBlockTransform = swipePanels[0];
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)stageBtns); x++)
		{
			((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).updateScoreInfo();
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
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewBallContainer); x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		previewBall = previewBallContainer[nmb];
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).playerObject = gameBallContainer[nmb];
		ballSpriteBtn.sprite = ballSprites[nmb];
		ballSpriteBtn.SetNativeSize();
		PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
		recordObj.SendMessage("setBallname", ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).ballName);
		iosHelper.SendMessage("trackUnlockBall", ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).ballName);
		selectBallUI(nmb);
	}

	public virtual void selectBallUI(int nmb)
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
		{
			((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[0];
		}
		((ballUIcontroller)defaultBallBtn.GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[0];
		((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[1];
	}

	public virtual void selectStartBall(int nmb)
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewBallContainer); x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		// Ball 0 is shown through defaultBallBtn and named "Default Ball"; other ids use their own
		// button.
		if (nmb != 0)
		{
			selectBallUI(nmb);
			recordObj.SendMessage("setBallname", ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).ballName);
		}
		else
		{
			for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
			{
				((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[0];
			}
			((ballUIcontroller)defaultBallBtn.GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[1];
			recordObj.SendMessage("setBallname", "Default Ball");
		}
		previewBall = previewBallContainer[nmb];
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).playerObject = gameBallContainer[nmb];
		killParticle.startColor = ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).partColor1;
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
		previewBall.SetActive(true);
		previewBallActive = true;
		((previewBallController)previewBall.GetComponent(typeof(previewBallController))).resetPreviewBall();
	}

	public virtual void selectDefaultBall(int nmb)
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewBallContainer); x++)
		{
			previewBallContainer[x].SetActive(false);
			gameBallContainer[x].SetActive(false);
		}
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
		{
			((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[0];
		}
		((ballUIcontroller)defaultBallBtn.GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[1];
		previewBall = previewBallContainer[nmb];
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).playerObject = gameBallContainer[nmb];
		ballSpriteBtn.sprite = ballSprites[nmb];
		killParticle.startColor = ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).partColor1;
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
		goBack();
	}

	/// <summary>
	/// Locked balls are ignored; the selection is stored and the menu closes only for unlocked
	/// ones.
	/// </summary>
	public virtual void selectBall(int nmb)
	{
		if (!((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).locked)
		{
			for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewBallContainer); x++)
			{
				previewBallContainer[x].SetActive(false);
				gameBallContainer[x].SetActive(false);
			}
			selectBallUI(nmb);
			previewBall = previewBallContainer[nmb];
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).playerObject = gameBallContainer[nmb];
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
			for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
			{
				((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[0];
			}
			((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).selectBall.sprite = selectBallSprites[1];
			PlayerPrefs.SetInt("chrasball_ball_nmb", nmb);
			recordObj.SendMessage("setBallname", ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).ballName);
			killParticle.startColor = ((ballUIcontroller)ballBtns[nmb].GetComponent(typeof(ballUIcontroller))).partColor1;
			goBack();
		}
	}

	public virtual void selectStartStage()
	{
		int selectedStage = PlayerPrefs.GetInt("jgb_selected_stage");
		// Zero and negative stored values fall back to stage 0.
		if (RuntimeServices.EqualityOperator(selectedStage, string.Empty) || selectedStage <= 0)
		{
			selectedStage = 0;
		}
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewStageContainer); x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		// With no next stage, targetScore is set very high so no score unlocks anything.
		if ((selectedStage + 1) < UnityScript.Lang.Extensions.get_length((Array)stageBtns))
		{
			targetScore = ((stageUIcontroller)stageBtns[selectedStage + 1].GetComponent(typeof(stageUIcontroller))).unlockScore;
			nextStage_id = selectedStage + 1;
		}
		else
		{
			targetScore = 99999999;
		}
		stageSpriteBtn.sprite = stageSprites[selectedStage];
		stageSpriteBtn.SetNativeSize();
		this.selectedStage = selectedStage;
		highScore = PlayerPrefs.GetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("jgb_stage", (selectedStage + 1)), "_highscore"));
		setScoreInfo();
		levelName = ((stageUIcontroller)stageBtns[selectedStage].GetComponent(typeof(stageUIcontroller))).stageName;
		iosHelper.SendMessage("setStage", ((stageUIcontroller)stageBtns[selectedStage].GetComponent(typeof(stageUIcontroller))).stageNmb);
		changePage();
		previewStageContainer[selectedStage].SetActive(true);
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameLevel = selectedStage;
	}

	public virtual void selectStage(int nmb)
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewStageContainer); x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		previewStageContainer[nmb].SetActive(true);
		stageSpriteBtn.sprite = stageSprites[nmb];
		stageSpriteBtn.SetNativeSize();
		selectedStage = nmb;
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameLevel = nmb;
		highScore = ((stageUIcontroller)stageBtns[nmb].GetComponent(typeof(stageUIcontroller))).highscore;
		if ((nmb + 1) < UnityScript.Lang.Extensions.get_length((Array)stageBtns))
		{
			targetScore = ((stageUIcontroller)stageBtns[nmb + 1].GetComponent(typeof(stageUIcontroller))).unlockScore;
			nextStage_id = nmb + 1;
		}
		else
		{
			targetScore = 99999999;
		}
		setScoreInfo();
		levelName = ((stageUIcontroller)stageBtns[nmb].GetComponent(typeof(stageUIcontroller))).stageName;
		iosHelper.SendMessage("setStage", ((stageUIcontroller)stageBtns[nmb].GetComponent(typeof(stageUIcontroller))).stageNmb);
		PlayerPrefs.SetInt("jgb_selected_stage", nmb);
		changePage();
		goBack();
	}

	public virtual void setScoreInfo()
	{
		// Scores below 10 get a leading zero, e.g. 7 shows "07".
		if (highScore < 10)
		{
			introScoreText.text = RuntimeServices.op_Addition("0", highScore);
		}
		else
		{
			introScoreText.text = RuntimeServices.op_Addition(string.Empty, highScore);
		}
		if (((stageUIcontroller)stageBtns[selectedStage].GetComponent(typeof(stageUIcontroller))).worldrank <= 0)
		{
			introRankText.text = "NOT RANKED YET";
		}
		else
		{
			introRankText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("WORLD RANK:", ((stageUIcontroller)stageBtns[selectedStage].GetComponent(typeof(stageUIcontroller))).worldrank), "TH");
		}
	}

	public virtual void goBack()
	{
		allowSwipe = false;
		backBtn.SetActive(false);
		closeSettings();
		print(RuntimeServices.op_Addition("go back: ", currentMenu));
		if (currentMenu == "balls")
		{
			mainUI.Play("balls_goHome");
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
			((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).disableBlur();
			StartCoroutine(((gameController)gameControllerObject.GetComponent(typeof(gameController))).hideGameLevel());
			currentMenu = "home";
			// The play count rises on every return home from game over; goHome asks for a rating
			// when it reaches 4 and then resets it.
			PlayerPrefs.SetInt("js_times_played", PlayerPrefs.GetInt("js_times_played") + 1);
			setScoreInfo();
			StartCoroutine(goHome());
		}
		else if (currentMenu == "help")
		{
			((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).disableBlur();
			setScoreInfo();
			mainUI.Play("hideHelp");
			StartCoroutine(showPreviewBall());
			currentMenu = "home";
		}
		else
		{
			// "game" deliberately does nothing, so Escape during play cannot leave the game.
			if (!(currentMenu == "home"))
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

	public virtual void playGame()
	{
		currentMenu = "game";
		fglController.SendMessage("resetReward");
		((previewBallController)previewBall.GetComponent(typeof(previewBallController))).killBall();
		previewBall.SetActive(false);
		closeSettings();
		previewUI.Play("hidePreview");
		mainUI.Play("playGame");
		recordObj.SendMessage("startRecord", levelName);
		StartCoroutine(((gameController)gameControllerObject.GetComponent(typeof(gameController))).firstStart());
		StartCoroutine(hidePreviewStage());
		StartCoroutine(hideUI());
	}

	public virtual IEnumerator hidePreviewStage()
	{
		yield return new WaitForSeconds(0.5f);
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewStageContainer); x++)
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

	public virtual void replayGame()
	{
		currentMenu = "game";
		fglController.SendMessage("resetReward");
		backBtn.SetActive(false);
		helpBtn.SetActive(false);
		recordObj.SendMessage("startRecord", levelName);
		closeSettings();
		hideGameOver();
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).startGame();
		StartCoroutine(hideUI());
	}

	public virtual IEnumerator showPreviewBall()
	{
		yield return new WaitForSeconds(0.5f);
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)previewStageContainer); x++)
		{
			previewStageContainer[x].SetActive(false);
		}
		previewStageContainer[selectedStage].SetActive(true);
		yield return new WaitForSeconds(0.1f);
		previewUI.Play("showPreview");
		helpBtn.SetActive(true);
		yield return new WaitForSeconds(0.3f);
		previewBall.SetActive(true);
		if (particlesEnabled == "on")
		{
			((ParticleSystem)spawnParticle.GetComponent(typeof(ParticleSystem))).Clear();
			((Transform)spawnParticle.GetComponent(typeof(Transform))).position = ((Transform)previewBall.GetComponent(typeof(Transform))).position;
			((ParticleSystem)spawnParticle.GetComponent(typeof(ParticleSystem))).Play();
		}
		previewBallActive = true;
		((previewBallController)previewBall.GetComponent(typeof(previewBallController))).resetPreviewBall();
	}

    public virtual void showContinue(int score)
    {
        currentMenu = "continue";
        uiObject.SetActive(true);
        mainUI.Play("showBP");
        temp_score = score;
        continue_blocker.SetActive(false);
        ((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).enableBlur();
        continue_popup.Play("show");
        timer_anim.Play("start", 1, 0f);
        // The offer closes by itself after 5.25 s unless an ad or points choice cancels this
        // pending call.
        Invoke(nameof(hideContinue), 5.25f);
    }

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
		if (((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints >= 50)
		{
			timer_anim.Stop();
			CancelInvoke("hideContinue");
			continue_blocker.SetActive(true);
			// The old and new totals are set before ballpoints is lowered, so Update counts the
			// label down from the old value.
			oldAlltimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints;
			allTimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints + -50;
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints + -50;
			updateBallPoints = true;
			continue_bp = true;
			resumeGame();
		}
		else
		{
			bp_btn_anim.Play("showError");
		}
	}

	public virtual void closeContinue()
	{
		hideContinue();
	}

	public virtual void resumeGame()
	{
		currentMenu = "game";
		continue_popup.Play("hide");
		mainUI.Play("hideBP");
		((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).disableBlur();
		StartCoroutine(((gameController)gameControllerObject.GetComponent(typeof(gameController))).spawnContinueBall());
		StartCoroutine(hideGOUI());
	}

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
		StartCoroutine(showGameOver(temp_score));
	}

	public virtual IEnumerator showGameOver(int score)
	{
		uiObject.SetActive(true);
		backBtn.SetActive(true);
		helpBtn.SetActive(false);
		currentMenu = "game_over";
		if (score < 10)
		{
			score_text.text = RuntimeServices.op_Addition("0", score);
		}
		else
		{
			score_text.text = RuntimeServices.op_Addition(string.Empty, score);
		}
		iosHelper.SendMessage("SubmitScore", score);
		((stageUIcontroller)stageBtns[selectedStage].GetComponent(typeof(stageUIcontroller))).updateScoreInfo();
		if (score > highScore)
		{
			hs_text.text = "NEW HIGHSCORE!";
			highScore = score;
			// The key uses selectedStage + 1, so stage index 0 is stored under
			// jgb_stage1_highscore.
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("jgb_stage", (selectedStage + 1)), "_highscore"), score);
		}
		else
		{
			hs_text.text = RuntimeServices.op_Addition("HIGHSCORE:", highScore);
		}
		// The unlock path depends on nextStage_id, which keeps its previous value when the last
		// stage is selected, because selectStage and selectStartStage set it only while a next
		// stage exists.
		if (((stageUIcontroller)stageBtns[nextStage_id].GetComponent(typeof(stageUIcontroller))).locked)
		{
			if (score >= targetScore)
			{
				if (((stageUIcontroller)stageBtns[nextStage_id].GetComponent(typeof(stageUIcontroller))).locked)
				{
					StartCoroutine(showUnlock("Stage", nextStage_id));
				}
				targetTextObj.SetActive(false);
				Vector2 bpPosition = ((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition;
				bpPosition.y = -1150f;
				((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition = bpPosition;
			}
			else if (targetScore != 99999999)
			{
				targetTextObj.SetActive(true);
				// Example: targetScore 40 and score 25 gives "SCORE 15 MORE POINTS TO UNLOCK THE
				// NEXT STAGE".
				targetText.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition("SCORE <COLOR=#FFFFFF>", targetScore - score), "</COLOR> MORE POINTS TO UNLOCK THE NEXT STAGE");
				Vector2 bpPosition = ((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition;
				bpPosition.y = -140f;
				((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition = bpPosition;
			}
			else
			{
				targetTextObj.SetActive(false);
				Vector2 bpPosition = ((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition;
				bpPosition.y = -1150f;
				((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition = bpPosition;
			}
		}
		else
		{
			targetTextObj.SetActive(false);
			Vector2 bpPosition = ((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition;
			bpPosition.y = -115f;
			((RectTransform)bpObject.GetComponent(typeof(RectTransform))).anchoredPosition = bpPosition;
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
		((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).shakeCam();
		yield return new WaitForSeconds(0.5f);
		((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).enableBlur();
		// Small gains of five points or fewer are applied at once without the count-up animation;
		// larger ones set updateBallPoints and are animated by Update.
		if (((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameBallPoints <= 5)
		{
			newBallPoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameBallPoints;
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints + newBallPoints;
			ballPointsText.text = RuntimeServices.op_Addition("+", newBallPoints);
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballPointsText.text = RuntimeServices.op_Addition(((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints, "<color=#FFFFFF90>BP</color>");
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).setBallPoints();
		}
		else
		{
			// The total shown during the count-up runs from oldAlltimeBP to allTimeBP, so both
			// must be captured before ballpoints is raised on the next line.
			oldAlltimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints;
			allTimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameBallPoints + oldAlltimeBP;
			newBallPoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).gameBallPoints;
			((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints + newBallPoints;
			updateBallPoints = true;
		}
		// adPlayCount drives the ad spacing below: with ads enabled an ad shows on the 1st, 3rd,
		// 5th and 6th game over, then the count restarts at zero.
		adPlayCount++;
		mainUI.Play("showGameOver");
		yield return new WaitForSeconds(1f);
		// Recording stops one second after the game-over animation starts.
		recordObj.SendMessage("stopRecord", score);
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

	public virtual void buyPoints(int bp)
	{
		oldAlltimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints;
		allTimeBP = bp + oldAlltimeBP;
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints + bp;
		updateBallPoints = true;
	}

	public virtual void removeJSAds()
	{
		adsController.SendMessage("hideBanner");
		removeAdsBtn.SetActive(false);
		removeAdsText.text = "Ads are removed.";
		adsEnabled = false;
		PlayerPrefs.SetString("jgb_iap_ads_removed", "yes");
	}

	public virtual void hideGameOver()
	{
		((RandomShake)((Component)cameraObject).GetComponent(typeof(RandomShake))).disableBlur();
		mainUI.Play("replayGame");
		fglController.SendMessage("resetReward");
	}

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
				ballPointsText.text = RuntimeServices.op_Addition("+", newBPvalues);
				((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballPointsText.text = RuntimeServices.op_Addition(newATBPvalues, "<color=#FFFFFF90>BP</color>");
			}
			else
			{
				((gameController)gameControllerObject.GetComponent(typeof(gameController))).setBallPoints();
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
				stageTimer += Time.deltaTime / smoothTime;
				// Lerp with SmoothStep eases in and out over smoothTime seconds; the else branch
				// snaps exactly to targetPosition to remove rounding drift.
				if (stageTimer <= 1f)
				{
					((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = Vector3.Lerp(oldPosition, targetPosition, Mathf.SmoothStep(0f, 1f, stageTimer));
				}
				else
				{
					changeStage = false;
					((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = targetPosition;
					stageTimer = 0f;
					// The page is saved only after the slide finishes, so changePage restores the
					// last settled page.
					PlayerPrefs.SetInt("jgb_selected_stagepage", currentStage);
					changePageIcon();
				}
			}
			else
			{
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
					((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = Vector3.Lerp(oldPosition, targetPosition, Mathf.SmoothStep(0f, 1f, stageTimer));
				}
				else
				{
					changeBallPage = false;
					((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = targetPosition;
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
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			goBack();
		}
	}

	public virtual void DetectSwipe()
	{
		if (((Array)Input.touches).Length <= 0)
		{
			if (Input.GetMouseButtonDown(0))
			{
				firstClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			if (Input.GetMouseButtonUp(0))
			{
				secondClickPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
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
							((stageUIcontroller)stageBtns[currentStage].GetComponent(typeof(stageUIcontroller))).updateScoreInfo();
							// Pages are 750 units apart; moving one page forward shifts the panel
							// target 750 to the left.
							targetPosition.x = targetPosition.x - 750f;
							oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
							changeStage = true;
						}
						if (currentMenu == "balls" && (currentBallPage + 1) <= (maxBallPages - 1) && !changeBallPage)
						{
							currentBallPage++;
							((stageUIcontroller)stageBtns[currentStage].GetComponent(typeof(stageUIcontroller))).updateScoreInfo();
							targetPosition.x = targetPosition.x - 750f;
							oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
							changeBallPage = true;
						}
					}
					else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
					{
						if (currentMenu == "stages" && currentStage >= 1 && !changeStage)
						{
							currentStage--;
							targetPosition.x = targetPosition.x + 750f;
							oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
							changeStage = true;
						}
						if (currentMenu == "balls" && currentBallPage >= 1 && !changeBallPage)
						{
							currentBallPage--;
							targetPosition.x = targetPosition.x + 750f;
							oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
							changeBallPage = true;
						}
					}
				}
			}
			return;
		}
		// Only the first touch is tracked; with no touches the mouse path above handles swipes
		// instead.
		Touch touch = Input.GetTouch(0);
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
				if (currentSwipe.x < 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					if (currentMenu == "stages" && (currentStage + 1) <= (maxStages - 1) && !changeStage)
					{
						currentStage++;
						targetPosition.x = targetPosition.x - 750f;
						oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
						changeStage = true;
					}
					if (currentMenu == "balls" && (currentBallPage + 1) <= (maxBallPages - 1) && !changeBallPage)
					{
						currentBallPage++;
						targetPosition.x = targetPosition.x - 750f;
						oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
						changeBallPage = true;
					}
				}
				else if (currentSwipe.x > 0 && currentSwipe.y > -0.5f && currentSwipe.y < 0.5f)
				{
					if (currentMenu == "stages" && currentStage >= 1 && !changeStage)
					{
						currentStage--;
						targetPosition.x = targetPosition.x + 750f;
						oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
						changeStage = true;
					}
					if (currentMenu == "balls" && currentBallPage >= 1 && !changeBallPage)
					{
						currentBallPage--;
						targetPosition.x = targetPosition.x + 750f;
						oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
						changeBallPage = true;
					}
				}
			}
		}
	}

	public virtual void goToStage(int nmb)
	{
		currentStage = nmb;
		// Page n sits at x = -750 * n, e.g. page 2 at -1500.
		targetPosition.x = -(currentStage * 750);
		oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		changeStage = true;
	}

	public virtual void goToBallStage(int nmb)
	{
		currentBallPage = nmb;
		targetPosition.x = -(currentBallPage * 750);
		oldPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		changeBallPage = true;
	}

	public virtual void changePage()
	{
		currentStage = PlayerPrefs.GetInt("jgb_selected_stagepage");
		uiBlockTransform = swipePanels[0];
		Vector3 panelPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		// The panel is first set to x = 0 so the saved page offset is applied from a fixed origin,
		// not added to wherever it was left.
		panelPosition.x = 0f;
		((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = panelPosition;
		panelPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		panelPosition.x = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition.x - currentStage * 750;
		((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = panelPosition;
		// targetPosition must match the restored position, because swipes step it by ±750 from
		// here.
		targetPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiStageContainers); x++)
		{
			uiStageContainers[x].SetActive(false);
		}
		// Only the current page is active at first; the others are switched back on after a delay,
		// by showAllStages here and after 1.2 s for ball pages.
		uiStageContainers[currentStage].SetActive(true);
		changePageIcon();
		// Cancelling first keeps repeated calls from stacking several pending showAllStages calls.
		CancelInvoke("showAllStages");
		Invoke("showAllStages", 1.5f);
	}

	public virtual void showAllStages()
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiStageContainers); x++)
		{
			uiStageContainers[x].SetActive(true);
		}
	}

	public virtual IEnumerator changeBallPages()
	{
		currentBallPage = PlayerPrefs.GetInt("jgb_selected_ballpage");
		uiBlockTransform = swipePanels[1];
		int x;
		Vector3 panelPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		panelPosition.x = 0f;
		((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = panelPosition;
		panelPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		panelPosition.x = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition.x - currentBallPage * 750;
		((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition = panelPosition;
		targetPosition = ((Transform)uiBlockTransform.GetComponent(typeof(Transform))).localPosition;
		for (x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiBallContainers); x++)
		{
			uiBallContainers[x].SetActive(false);
		}
		uiBallContainers[currentBallPage].SetActive(true);
		changeBallPageIcon();
		yield return new WaitForSeconds(1.2f);
		for (x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiBallContainers); x++)
		{
			uiBallContainers[x].SetActive(true);
		}
	}

	public virtual void hidePages()
	{
		int x;
		if (currentMenu == "stages")
		{
			for (x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiStageContainers); x++)
			{
				uiStageContainers[x].SetActive(false);
			}
			uiStageContainers[currentStage].SetActive(true);
		}
		if (currentMenu == "balls")
		{
			for (x = 0; x < UnityScript.Lang.Extensions.get_length((Array)uiBallContainers); x++)
			{
				uiBallContainers[x].SetActive(false);
			}
			uiBallContainers[currentBallPage].SetActive(true);
		}
	}

	public virtual void changePageIcon()
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)pageIcons); x++)
		{
			if (x == currentStage)
			{
				((Graphic)pageIcons[x]).color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				((Graphic)pageIcons[x]).color = new Color(0f, 0f, 0f, 0.25f);
			}
		}
	}

	public virtual void changeBallPageIcon()
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballPageIcons); x++)
		{
			if (x == currentBallPage)
			{
				((Graphic)ballPageIcons[x]).color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				((Graphic)ballPageIcons[x]).color = new Color(0f, 0f, 0f, 0.25f);
			}
		}
	}

	public virtual void resetBallPoints()
	{
		oldAlltimeBP = ((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints;
		allTimeBP = 0;
		((gameController)gameControllerObject.GetComponent(typeof(gameController))).ballpoints = 0;
		updateBallPoints = true;
		print("ballpoints reset");
	}

	public virtual void resetScores()
	{
		for (int x = 0; x < UnityScript.Lang.Extensions.get_length((Array)ballBtns); x++)
		{
			((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).locked = true;
			PlayerPrefs.SetString(RuntimeServices.op_Addition("cb_unlocked_", ((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).ballName), "locked");
			((ballUIcontroller)ballBtns[x].GetComponent(typeof(ballUIcontroller))).setUnlockState();
		}
		PlayerPrefs.SetInt("jgb_stage1_highscore", 0);
		// Stage 1's lock key is never written, matching Start, which reads locks only from index
		// 1.
		for (int x = 1; x < UnityScript.Lang.Extensions.get_length((Array)stageBtns); x++)
		{
			PlayerPrefs.SetInt(RuntimeServices.op_Addition(RuntimeServices.op_Addition("jgb_stage", (x + 1)), "_highscore"), 0);
			PlayerPrefs.SetString(RuntimeServices.op_Addition("jgb_locked_stage", (x + 1)), "locked");
			((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).locked = true;
			((stageUIcontroller)stageBtns[x].GetComponent(typeof(stageUIcontroller))).setUnlockState();
		}
		PlayerPrefs.SetString("jgb_iap_ads_removed", "no");
		adsEnabled = true;
		highScore = 0;
		setScoreInfo();
		print("unlocks reset");
	}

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
			((soundManager)sfx.GetComponent(typeof(soundManager))).playMusic();
		}
		else
		{
			audioEnabled = PlayerPrefs.GetString("js_settings_audio");
			if (audioEnabled == "off")
			{
				audioBtn.SetActive(false);
				((soundManager)sfx.GetComponent(typeof(soundManager))).stopMusic();
			}
			else
			{
				audioBtn.SetActive(true);
				((soundManager)sfx.GetComponent(typeof(soundManager))).playMusic();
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

	public virtual void changeAudio()
	{
		if (audioEnabled == "off")
		{
			audioBtn.SetActive(true);
			audioEnabled = "on";
			PlayerPrefs.SetString("js_settings_audio", "on");
			((soundManager)sfx.GetComponent(typeof(soundManager))).playMusic();
		}
		else
		{
			audioBtn.SetActive(false);
			audioEnabled = "off";
			PlayerPrefs.SetString("js_settings_audio", "off");
			((soundManager)sfx.GetComponent(typeof(soundManager))).stopMusic();
		}
	}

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
			Time.timeScale = 0f;
			pause = true;
		}
		else
		{
			Time.timeScale = 1f;
			pause = false;
		}
	}

	public virtual void openDaltaVoSite(string export_type)
	{
		if (export_type == "reset")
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
		((Animator)promoPopup.GetComponent(typeof(Animator))).Play("showStagePopup");
		// The promo grants ad removal and 1500 points every time the popup is shown.
		js_unlockPromo();
	}

	public virtual void hidePromoPopup()
	{
		((Animator)promoPopup.GetComponent(typeof(Animator))).Play("hideStagePopup");
		StartCoroutine(disablePromoPopup());
	}

	public virtual IEnumerator disablePromoPopup()
	{
		yield return new WaitForSeconds(0.5f);
		promoPopup.SetActive(false);
	}

	public virtual void js_unlockPromo()
	{
		removeJSAds();
		buyPoints(1500);
	}
}
