/// <summary>
/// One ball entry in the shop: it shows the name and price and shows either the locked or the
/// active panel. unlockBall compares gameController.ballpoints with unlockprice. If there is
/// enough, it starts the unlock display on uiManager, swaps the panels, gives uiManager the before
/// and after totals, deducts the price, selects the ball and stores an unlocked flag in
/// PlayerPrefs. Otherwise it opens the shop's BALLS page.
/// </summary>
[System.Serializable]
public class ballUIcontroller : UnityEngine.MonoBehaviour
{
	public bool locked;
	public int ball_id;
	public UnityEngine.GameObject lockedInfo;
	public UnityEngine.GameObject activeInfo;
	public int unlockprice = 500;
	public UnityEngine.UI.Text unlockprice_text;

	public string ballName;
	public UnityEngine.UI.Text ballName_text;
	public UnityEngine.GameObject gameControllerObj;
	public UnityEngine.GameObject uiController;
		
	public UnityEngine.UI.Image selectBall;
		public UnityEngine.Color partColor1;
		public UnityEngine.Color partColor2;
		
		
	public virtual void Start()
	{
		// The price shows as text, e.g. 500 becomes "500".
		this.unlockprice_text.text = "" + unlockprice;
		this.ballName_text.text = ballName;
		
		// Start only mirrors the current locked value onto the panels and does not read
		// PlayerPrefs itself.
		setUnlockState();
	}
	
	/// <summary>
	///	
	///	Unlock block
	/// 
	///	Sets the dynamic and active content
	/// </summary>
	public virtual void unlockBall()
	{
		// An equal balance is enough: 500 points buys a 500 ball and leaves 0.
		if(gameControllerObj.GetComponent<gameController>().ballpoints >= unlockprice)
		{
			StartCoroutine(uiController.GetComponent<uiManager>().showUnlock(ballName, ball_id));
			uiController.GetComponent<uiManager>().checkBallUnlocks();
			
			this.activeInfo.SetActive(true);
			this.lockedInfo.SetActive(false);
			
			// These values are taken before the deduction. With 800 points and price 500,
			// oldAlltimeBP is 800 and allTimeBP is 300.
			uiController.GetComponent<uiManager>().oldAlltimeBP = gameControllerObj.GetComponent<gameController>().ballpoints;
			uiController.GetComponent<uiManager>().allTimeBP = gameControllerObj.GetComponent<gameController>().ballpoints - unlockprice;
			
			gameControllerObj.GetComponent<gameController>().ballpoints = gameControllerObj.GetComponent<gameController>().ballpoints - unlockprice;
			uiController.GetComponent<uiManager>().updateBallPoints = true;
			
			uiController.GetComponent<uiManager>().selectNewBall(ball_id);
			// The key is "cb_unlocked_" plus ballName, so two balls with the same name would share
			// one flag.
			UnityEngine.PlayerPrefs.SetString("cb_unlocked_" + ballName, "unlocked");
			
			this.locked = false;
		}
		else
			uiController.GetComponent<uiManager>().showShop("BALLS");
		
	}
	
	/// <summary>
	///	Button behaviour for locked and unlocked balls
	/// </summary>
	public virtual void setUnlockState()
	{
		// Exactly one of the two panels is left active.
		if(locked)
		{
			this.lockedInfo.SetActive(true);
			this.activeInfo.SetActive(false);
		}
		else
		{
			this.activeInfo.SetActive(true);
			this.lockedInfo.SetActive(false);
		}
	}
	
	 public virtual void Update()
	{
		
	}
	
}
