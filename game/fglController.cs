using UnityEngine;

[System.Serializable]
public class fglController : MonoBehaviour {

	public GameObject uiController;
	public bool rewardGiven = false;

	//interstitial
	//-----------------
	public void showOrbitAd(){
		AdNetwork.ShowInterstitial();
	}

	//rewarded continue
	//-----------------
	public void ShowRewardedAd_continue(){
		// Only the ad's reward moves the game on; watchContinueAd has already stopped the timeout.
		AdNetwork.ShowRewarded(giveReward);
	}

	public void giveReward(){
		// The reward comes once a round; resetReward clears it for the next one.
		if(!rewardGiven){
			rewardGiven = true;
			uiController.GetComponent<uiManager>().resumeGame();
		}
	}

	public void resetReward(){
		rewardGiven = false;
	}
}
