/*
 * Fills a stage card with its name, number, highscore and world rank from PlayerPrefs, and shows
 * the locked or active panel according to locked. unlockStage stores the unlock under a key built
 * from the stage number. For any stage but 1 it also sends the achievement to iosHelper through
 * SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

[System.Serializable]
public class stageUIcontroller : MonoBehaviour {

	public bool locked = false;

	public GameObject lockedInfo;
	public GameObject activeInfo;
	public int stageNmb;
	public Text stageNmb_txt;
	public string stageName;
	public Text stageName_txt;

	public int highscore;
	public Text highscore_text;
	public string leaderboardId;
	public string achievementId;
	public int worldrank;
	public Text worldrank_text;

	public GameObject gameControllerObj;
	public GameObject uiController;

	public int unlockScore;
	public Text unlockScore_txt;
	public GameObject iosHelper;

	public void Start () {
		stageName_txt.text = stageName;
		stageNmb_txt.text = "STAGE "+stageNmb;
		// Both calls run here, so the rank text left on screen is the one loadStartInfo formats.
		updateScoreInfo();
		loadStartInfo();
		// The previous stage is named, so stage 3 reads "IN STAGE 2".
		unlockScore_txt.text = "GET A HIGHSCORE OF " + unlockScore + " POINTS IN STAGE " + (stageNmb-1) +" TO UNLOCK THIS STAGE";
		setUnlockState();
	}

	public void setUnlockState(){
		if(locked){
			lockedInfo.SetActive(true);
			activeInfo.SetActive(false);
		}else{
			activeInfo.SetActive(true);
			lockedInfo.SetActive(false);
		}
	}

	public void buyStage(){
		unlockStage();
	}

	public void unlockStage(){
		activeInfo.SetActive(true);
		lockedInfo.SetActive(false);
		PlayerPrefs.SetString("jgb_locked_stage"+stageNmb,"unlocked");
		if(stageNmb != 1) iosHelper.SendMessage( "SubmitAchievement", achievementId );//SEND ACHIEVEMENT
		locked = false;
	}

	public void loadStartInfo(){
		highscore = PlayerPrefs.GetInt("jgb_stage"+stageNmb+"_highscore");
		worldrank = PlayerPrefs.GetInt("js_rank_"+leaderboardId);
			

		// Single digits get a leading zero, so 7 shows "07".
		if(highscore < 10) highscore_text.text = "0"+highscore; else highscore_text.text = ""+highscore;

		// GetInt yields 0 for a missing key, which shows as not ranked; a rank of 5 becomes "WORLD
		// RANK:5TH".
		if(worldrank <= 0) worldrank_text.text = "NOT RANKED YET";
		else worldrank_text.text = "WORLD RANK:"+worldrank+"TH";
	}

	public void updateScoreInfo(){
		// The stored rank is read right after this request, so it shows whatever PlayerPrefs holds
		// at that moment.
		iosHelper.SendMessage( "loadScore", leaderboardId );
		highscore = PlayerPrefs.GetInt("jgb_stage"+stageNmb+"_highscore");
		worldrank = PlayerPrefs.GetInt("js_rank_"+leaderboardId);

		if(highscore < 10) highscore_text.text = "0"+highscore; else highscore_text.text = ""+highscore;
		// Any score above zero on a stage other than 1 resends the achievement on every update.
		if(highscore > 0 && stageNmb != 1) iosHelper.SendMessage( "SubmitAchievement", achievementId );//SEND ACHIEVEMENT		
		if(worldrank <= 0) worldrank_text.text = "NOT RANKED YET";
		else worldrank_text.text = "WORLD RANK: "+worldrank+"th";
	}
}
