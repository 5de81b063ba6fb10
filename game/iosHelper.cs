/*
 * Connects the game to its store, score and social services on iOS and Android from one
 * MonoBehaviour. On Start it wires Game Center and Google Play Games, then sets up two purchase
 * paths side by side: the native StoreKit plugin and Unity IAP. Each path reports a finished
 * purchase to its own callback, which grants the item by sending messages to uiController and the
 * stage buttons and logs a GameAnalytics business event. The stage chosen with setStage decides
 * which pair of leaderboard ids score submission, leaderboard display and challenges use. Ranks
 * read back from either service are cached in PlayerPrefs under js_rank_ plus the stage's Game
 * Center id, the rating prompt keeps the player's answer there too, and Everyplay recording is
 * paused and resumed as the app loses and regains focus.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using GameAnalyticsSDK;

/// <summary>
/// iOS helper.
/// Handles: 
/// 		Game Center
/// 		Native StoreKit
/// 		Unity Purchase
/// 		GameCenter For Addroid
/// 		Google Play Games Services
/// 		Native UI
///  		NativeReview 
///  		Gameanalytics.com
///  		Native Sharing
///  		Everyplay
/// 
/// </summary> 
public class iosHelper : MonoBehaviour, IStoreListener {
	/// <summary>
	/// Static, like m_StoreController declared further down, so the Unity IAP references outlive
	/// this component and a later instance finds purchasing already set up; both are assigned
	/// together in OnInitialized.
	/// </summary>
	static IExtensionProvider m_StoreExtensionProvider;


	/// <summary>
	/// Stage unlock buttons, indexed by stage number minus two, so stage 2 is element 0 and stage
	/// 15 is element 13. Both purchase callbacks index up to 13, so the array needs at least 14
	/// entries.
	/// </summary>
	public GameObject[] stageBtns;
	/// <summary>
	/// Guards the native store's product registration and event subscriptions in InitStore, so a
	/// later instance neither adds the products nor attaches the handlers a second time; being
	/// static, it lasts for the whole run.
	/// </summary>
	static bool IsInitialized = false;


	//IAP
	public const string iap_bp_750 	= "js_iap_bp_1";
	/// <summary>
	/// These ids are shared by both purchase paths and are the keys that the switch in
	/// UnlockProducts and the comparisons in ProcessPurchase match on; a stage N id maps to stage
	/// button N-2.
	/// </summary>
	public const string iap_bp_1500 = "js_iap_bp_2";
	public const string iap_bp_3000 = "js_iap_bp_3";
	public const string iap_remove_ads = "js_iap_remove_ads";
	public const string iap_unlock_stage2 = "js_iap_unlock_stage2";
	public const string iap_unlock_stage3 = "js_iap_unlock_stage3";
	public const string iap_unlock_stage4 = "js_iap_unlock_stage4";
	public const string iap_unlock_stage5 = "js_iap_unlock_stage5";
	public const string iap_unlock_stage6 = "js_iap_unlock_stage6";
	public const string iap_unlock_stage7 = "js_iap_unlock_stage7";
	public const string iap_unlock_stage8 = "js_iap_unlock_stage8";
	public const string iap_unlock_stage9 = "js_iap_unlock_stage9";
	public const string iap_unlock_stage10 = "js_iap_unlock_stage10";
	public const string iap_unlock_stage11 = "js_iap_unlock_stage11";
	public const string iap_unlock_stage12 = "js_iap_unlock_stage12";
	public const string iap_unlock_stage13 = "js_iap_unlock_stage13";
	public const string iap_unlock_stage14 = "js_iap_unlock_stage14";
	public const string iap_unlock_stage15 = "js_iap_unlock_stage15";

	/// <summary>
	/// Price labels filled by two routes. OnStoreKitInitComplete writes indices 0 to 2 for the
	/// three point packs and 3 to 16 for stages 2 to 15 (stage N at index N+1), so it needs 17
	/// labels. OnInitialized instead writes every element from the three point-pack prices.
	/// </summary>
	public Text[] priceTexts;
	/// <summary>
	/// Receives the grant messages through SendMessage, so the receiving methods are found by name
	/// at runtime: buyPoints with the point amount, removeJSAds, and showStageBuyUnlock with the
	/// stage number minus one.
	/// </summary>
	public GameObject uiController;

	// LEADERBOARDS & ACHIEVEMENTS

	public string stageName = "Circle Of Doom";
	/// <summary>
	/// Game Center leaderboard of the current stage. It starts on stage 1 and is changed only by
	/// setStage; SubmitScore, showStageLeaderBoard and challengeFriends read it.
	/// </summary>
	public string leaderboardId = "stage1_cod";
	 /// <summary>
	 /// Per-stage Game Center ids, each paired by stage number with the _an id of the same number
	 /// below. OnLeaderBoardsLoaded uses these strings, not the Google Play ids, as the suffix of
	 /// the js_rank_ keys, so both services write to the same key for a stage.
	 /// </summary>
	 string leaderboardId_stage1 = "stage1_cod";
	 string leaderboardId_stage2 = "stage2_sod";
	 string leaderboardId_stage3 = "stage3_tod";
	 string leaderboardId_stage4 = "stage4_hod";
	 string leaderboardId_stage5 = "stage5_ood";
	 string leaderboardId_stage6 = "stage6_sweep";
	 string leaderboardId_stage7 = "stage7_platform";
	 string leaderboardId_stage8 = "stage8_clock";
	 string leaderboardId_stage9 = "stage9_sod";
	 string leaderboardId_stage10 = "stage10_pumps";
	 string leaderboardId_stage11 = "stage11_bumpy_road";
	 string leaderboardId_stage12 = "stage12_wedge";
	 string leaderboardId_stage13 = "stage13_flower";
	 string leaderboardId_stage14 = "stage14_star";
	 string leaderboardId_stage15 = "stage15_eight";

	/// <summary>
	/// Google Play leaderboard id for the current stage. setStage keeps it in step with
	/// leaderboardId, and it is used for score submission and the single-board view.
	/// </summary>
	public string leaderboardId_an = "CgkIl9aSp7IFEAIQAQ";
	 string leaderboardId_stage1_an = "CgkIl9aSp7IFEAIQAQ";
	 string leaderboardId_stage2_an = "CgkIl9aSp7IFEAIQAg";
	 string leaderboardId_stage3_an = "CgkIl9aSp7IFEAIQAw";
	 string leaderboardId_stage4_an = "CgkIl9aSp7IFEAIQBA";
	 string leaderboardId_stage5_an = "CgkIl9aSp7IFEAIQBQ";
	 string leaderboardId_stage6_an = "CgkIl9aSp7IFEAIQBg";
	 string leaderboardId_stage7_an = "CgkIl9aSp7IFEAIQBw";
	 string leaderboardId_stage8_an = "CgkIl9aSp7IFEAIQCA";
	 string leaderboardId_stage9_an = "CgkIl9aSp7IFEAIQCQ";
	 string leaderboardId_stage10_an = "CgkIl9aSp7IFEAIQCg";
	 string leaderboardId_stage11_an = "CgkIl9aSp7IFEAIQCw";
	 string leaderboardId_stage12_an = "CgkIl9aSp7IFEAIQDA";
	 string leaderboardId_stage13_an = "CgkIl9aSp7IFEAIQDQ";
	 string leaderboardId_stage14_an = "CgkIl9aSp7IFEAIQDg";
	 string leaderboardId_stage15_an = "CgkIl9aSp7IFEAIQDw";



	//NATIVE UI

	string rateText = "Want more Stages, Balls and other updates? Please rate Juggle Struggle to support future updates!";
	/// <summary>
	/// Passed both to the Android rate popup and to OpenAppRatingPage in rateGameStore.
	/// </summary>
	string rateUrl = "https://play.google.com/store/apps/details?id=com.daltavo.JuggleStruggle";






	/// <summary>
	/// Filled from GooglePlayManager after a successful connection. OnLeaderBoardsLoaded reads its
	/// playerId, which works because leaderboards are requested only after this assignment.
	/// </summary>
	public GooglePlayerTemplate player_id;
	/// <summary>
	/// Last score passed to SubmitScore and quoted in the invite text by SendInvitation; it stays 0
	/// until a score is submitted in this run.
	/// </summary>
	int challenge_score = 0;

	/// <summary>
	/// Game services are set up before the stores. Neither call waits on the other, because each
	/// reports back through its own events.
	/// </summary>
	void Start() {

		InitGameCenter();
		InitStore ();
	}

	/// <summary>
	/// Runs the native StoreKit setup and then the Unity IAP setup. IsInitialized limits product
	/// registration and subscriptions to once per run, but LoadStore sits outside that guard, so
	/// each new instance still asks the plugin to load the store.
	/// </summary>
	private void InitStore() {
		//BASIC STORE INIT
		if(!IsInitialized) {
			// The same 18 ids are added to the Unity IAP builder in InitializePurchasing; a
			// product added to one list must be added to the other for both paths to sell it.
			IOSInAppPurchaseManager.Instance.AddProductId(iap_bp_750); 
			IOSInAppPurchaseManager.Instance.AddProductId(iap_bp_1500);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_bp_3000);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_remove_ads);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage2);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage3);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage4);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage5);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage6);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage7);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage8);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage9);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage10);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage11);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage12);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage13);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage14);
			IOSInAppPurchaseManager.Instance.AddProductId(iap_unlock_stage15);


			//Listen for transaction events
			IOSInAppPurchaseManager.OnVerificationComplete +=HandleOnVerificationComplete;
			// Handlers are attached before LoadStore runs, so the init result and transaction
			// reports reach this object.
			IOSInAppPurchaseManager.OnStoreKitInitComplete += OnStoreKitInitComplete;
			IOSInAppPurchaseManager.OnTransactionComplete += OnTransactionComplete;
			IOSInAppPurchaseManager.OnRestoreComplete += OnRestoreComplete;

			// Called before the lifecycle handlers are attached; those handlers route app focus
			// changes to the Everyplay methods below.
			IOSNativeAppEvents.Instance.Subscribe ();
			IOSNativeAppEvents.OnApplicationDidReceiveMemoryWarning += OnApplicationDidReceiveMemoryWarning;
			IOSNativeAppEvents.OnApplicationDidBecomeActive += OnApplicationDidBecomeActive;
			IOSNativeAppEvents.OnApplicationWillResignActive += OnApplicationWillResignActive;


			IsInitialized = true;
		} 

		// Outside the IsInitialized guard, so it runs on every InitStore call.
		IOSInAppPurchaseManager.Instance.LoadStore(false);


//		 UNITY STORE INIT
		// If we haven't set up the Unity Purchasing reference
		if (m_StoreController == null)
		{
			// Begin to configure our connection to Purchasing
			InitializePurchasing();
		}
	}

	/// <summary>
	/// Unity's own pause callback, which only pauses. Resuming is left to
	/// OnApplicationDidBecomeActive from the native events, and that method checks IsPaused first
	/// so that a recording that was never started is not resumed.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {

		if(pauseStatus){
			if (Everyplay.IsRecording()) {
				Everyplay.PauseRecording();
			}
		} 
	}

	/// <summary>
	/// Resumes only a recording that was paused, whether by OnApplicationPause or by
	/// OnApplicationWillResignActive.
	/// </summary>
	void OnApplicationDidBecomeActive(){
		if (Everyplay.IsPaused()) {
			Everyplay.ResumeRecording();
		} 
	}

	/// <summary>
	/// Mirrors the pause in OnApplicationPause for the native resign-active event. The IsRecording
	/// check skips the call when nothing is being recorded, and either route leaves the recording
	/// in the paused state that OnApplicationDidBecomeActive looks for.
	/// </summary>
	void OnApplicationWillResignActive() {
		if (Everyplay.IsRecording()) {
			Everyplay.PauseRecording ();
		}
	}

	/// <summary>
	/// Attached in InitStore, but the body is empty, so memory warnings have no effect here.
	/// </summary>
	void OnApplicationDidReceiveMemoryWarning() {
	}



	/// <summary>
	/// Starts a purchase with the same id on both the native StoreKit plugin and Unity IAP. The
	/// native path shows a preloader that OnTransactionComplete hides. The Unity path does nothing
	/// until Unity IAP has initialised or when the product is unavailable; otherwise its result
	/// arrives in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void buyItem(string productId) {
		//NATIVE STORE LOGIC
		IOSInAppPurchaseManager.Instance.BuyProduct(productId);
		IOSNativeUtility.ShowPreloader();

		//UNITY STORE LOGIC
		BuyProductID(productId);
	}



	//restore purchases
	public void restorePurchases() {
		// Native restore. OnRestoreComplete hides the preloader, and items are granted when
		// OnTransactionComplete receives state Restored. RestorePurchases, spelled with a capital
		// R, is the separate Unity IAP restore.
		IOSInAppPurchaseManager.Instance.RestorePurchases();
		IOSNativeUtility.ShowPreloader();
	}



	/// <summary>
	/// Grants a native StoreKit purchase or restore by product id and logs a GameAnalytics business
	/// event with a fixed currency and amount for each item. For stage N it sends
	/// showStageBuyUnlock with N-1 and messages stageBtns[N-2]; for example, iap_unlock_stage5
	/// sends 4 and unlocks stageBtns[3]. An id that is not listed falls through the switch with no
	/// grant and no event.
	/// </summary>
	public void UnlockProducts(string productIdentifier) {
		

		switch (productIdentifier) {

		// Point packs add their amount each time this method is called with their id; nothing here
		// records that a transaction was already granted.
		case iap_bp_750:
			uiController.SendMessage ("buyPoints", 750);
			GameAnalytics.NewBusinessEvent("EUR", 99, "Ball Points", "750BP", "Points Shop");
			break;
		case iap_bp_1500:
			uiController.SendMessage ("buyPoints", 1500);
			GameAnalytics.NewBusinessEvent("EUR", 199, "Ball Points", "1500BP", "Points Shop");
			break;
		case iap_bp_3000:
			uiController.SendMessage ("buyPoints", 3000);
			GameAnalytics.NewBusinessEvent("EUR", 299, "Ball Points", "3000BP", "Points Shop");
			break;
		case iap_remove_ads:
			uiController.SendMessage ("removeJSAds");
			GameAnalytics.NewBusinessEvent("EUR", 99, "IAP", "Remove Ads", "Remove Ads BTN");
			break;
		// Stage cases all follow one pattern: the number sent to showStageBuyUnlock is the stage
		// number minus one, and the button index is the stage number minus two. Stage 10 sends 9
		// and messages stageBtns[8].
		case iap_unlock_stage2:
			uiController.SendMessage ("showStageBuyUnlock", 1);
			stageBtns [0].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_2", "Stage Select");
			break;
		case iap_unlock_stage3:
			uiController.SendMessage ("showStageBuyUnlock", 2);
			stageBtns [1].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_3", "Stage Select");
			break;
		case iap_unlock_stage4:
			uiController.SendMessage ("showStageBuyUnlock", 3);
			stageBtns [2].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_4", "Stage Select");
			break;
		case iap_unlock_stage5:
			uiController.SendMessage ("showStageBuyUnlock", 4);
			stageBtns [3].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_5", "Stage Select");
			break;
		case iap_unlock_stage6:
			uiController.SendMessage ("showStageBuyUnlock", 5);
			stageBtns [4].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_6", "Stage Select");
			break;
		case iap_unlock_stage7:
			uiController.SendMessage ("showStageBuyUnlock", 6);
			stageBtns [5].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_7", "Stage Select");
			break;
		case iap_unlock_stage8:
			uiController.SendMessage ("showStageBuyUnlock", 7);
			stageBtns [6].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_8", "Stage Select");
			break;
		case iap_unlock_stage9:
			uiController.SendMessage ("showStageBuyUnlock", 8);
			stageBtns [7].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_9", "Stage Select");
			break;
		case iap_unlock_stage10:
			uiController.SendMessage ("showStageBuyUnlock", 9);
			stageBtns [8].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_10", "Stage Select");
			break;
		case iap_unlock_stage11:
			uiController.SendMessage ("showStageBuyUnlock", 10);
			stageBtns [9].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_11", "Stage Select");
			break;
		case iap_unlock_stage12:
			uiController.SendMessage ("showStageBuyUnlock", 11);
			stageBtns [10].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_12", "Stage Select");
			break;
		case iap_unlock_stage13:
			uiController.SendMessage ("showStageBuyUnlock", 12);
			stageBtns [11].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_13", "Stage Select");
			break;
		case iap_unlock_stage14:
			uiController.SendMessage ("showStageBuyUnlock", 13);
			stageBtns [12].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_14", "Stage Select");
			break;
		case iap_unlock_stage15:
			uiController.SendMessage ("showStageBuyUnlock", 14);
			stageBtns [13].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEvent("EUR", 99, "Stage Unlocks", "Stage_15", "Stage Select");
			break;
		}
	}

	/// <summary>
	/// Native StoreKit result for one transaction. Purchased and Restored both go through
	/// UnlockProducts, while Deferred and Failed grant nothing. The preloader shown by buyItem or
	/// restorePurchases is hidden in every state.
	/// </summary>
	public void OnTransactionComplete(IOSStoreKitResult result) {
		switch (result.State) {
		case InAppPurchaseState.Purchased:
			UnlockProducts(result.ProductIdentifier);
			break;
		case InAppPurchaseState.Deferred:
			break;
		case InAppPurchaseState.Failed:
			break;
		case InAppPurchaseState.Restored:
			UnlockProducts(result.ProductIdentifier);
			break;
		}

		// The failure is shown to the player with the product id as the message body.
		if(result.State == InAppPurchaseState.Failed) {
			IOSNativePopUpManager.showMessage("Transaction Failed", result.ProductIdentifier);
		} else {
		}

		IOSNativeUtility.HidePreloader();
	}

	/// <summary>
	/// Static because it touches no instance state. It reports the overall restore outcome and
	/// hides the preloader; the items themselves are granted through OnTransactionComplete.
	/// </summary>
	private static void OnRestoreComplete(IOSStoreKitRestoreResult res) {
		if(res.IsSucceeded) {
			IOSNativePopUpManager.showMessage("Success", "Restore Compleated");
		} else  {
			IOSNativePopUpManager.showMessage("Restoring Failed", "ERROR");
		}
		IOSNativeUtility.HidePreloader();
	}

	/// <summary>
	/// Shows the verification status in a popup each time the plugin reports one; nothing is
	/// granted or revoked from it.
	/// </summary>
	private static void HandleOnVerificationComplete (IOSStoreKitVerificationResponse response) {
		IOSNativePopUpManager.showMessage("Verification", "Transaction verification status: " + response.status.ToString());
	}

	/// <summary>
	/// Writes localized prices from the native store into priceTexts once StoreKit has loaded. Each
	/// product is matched by id: point packs go unchanged to indices 0 to 2, and stage N goes to
	/// index N+1 with UNLOCK in front, so stage 2 lands on index 3 and stage 15 on index 16. The
	/// remove-ads product matches no branch and gets no label, and a failed init leaves the labels
	/// as they were.
	/// </summary>
	public void OnStoreKitInitComplete(SA.Common.Models.Result result) {
		if(result.IsSucceeded) {

			// Every loaded product is walked whether or not IsAvaliable is set, so unavailable
			// products still get a price label.
			foreach(IOSProductTemplate tpl in IOSInAppPurchaseManager.Instance.Products) {
				if(tpl.IsAvaliable){
					//products are aviable and may be displyed in store
				}
				if (tpl.Id == iap_bp_750) {
					priceTexts [0].text = tpl.LocalizedPrice;
				} else if (tpl.Id == iap_bp_1500) {
					priceTexts [1].text = tpl.LocalizedPrice;
				} else if (tpl.Id == iap_bp_3000) {
					priceTexts [2].text = tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage2) {
					priceTexts [3].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage3) {
					priceTexts [4].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage4) {
					priceTexts [5].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage5) {
					priceTexts [6].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage6) {
					priceTexts [7].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage7) {
					priceTexts [8].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage8) {
					priceTexts [9].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage9) {
					priceTexts [10].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage10) {
					priceTexts [11].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage11) {
					priceTexts [12].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage12) {
					priceTexts [13].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage13) {
					priceTexts [14].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage14) {
					priceTexts [15].text = "UNLOCK " + tpl.LocalizedPrice;
				} else if (tpl.Id == iap_unlock_stage15) {
					priceTexts [16].text = "UNLOCK " + tpl.LocalizedPrice;
				}
			}
		} else  {
			//Handling Unsuccessful init result
		}
	}

	/// <summary>
	/// Calls the rating page of both platforms one after the other; the plugins decide which call
	/// acts on the current device.
	/// </summary>
	public void rateGameStore() {
		AndroidNativeUtility.OpenAppRatingPage(rateUrl);
		IOSNativeUtility.RedirectToAppStoreRatingPage();
	}


	//Native UI logic
	//when a user has finished a stage
	//shows a review message to the user
	public void rateGame() {
		// PlayerPrefs.GetString returns string.Empty for a key that was never set, so this branch
		// covers players who have already answered once. Inside it, only remind brings the popup
		// back, while rated and decline stop further prompts. The else branch shows the popup to
		// players with no stored answer.
		if (PlayerPrefs.GetString ("js_rate_option") != string.Empty) {
			if (PlayerPrefs.GetString ("js_rate_option") == "remind" || PlayerPrefs.GetString ("js_rate_option") == string.Empty) {
				IOSRateUsPopUp popup = IOSRateUsPopUp.Create("Want more Stages, Balls and other updates?", "Please rate Juggle Struggle to support future updates!");
				popup.OnComplete += onRatePopUpClose;

				// Both popups are created in one call. Each result handler writes the same three
				// answer strings, so whichever dialog answers sets js_rate_option.
				AndroidRateUsPopUp dialog = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
				dialog.ActionComplete += OnRatePopUpClose;
			} 
		} else {
			IOSRateUsPopUp popup = IOSRateUsPopUp.Create("Want more Stages, Balls and other updates?", "Please rate Juggle Struggle to support future updates!");
			popup.OnComplete += onRatePopUpClose;

			AndroidRateUsPopUp dialog = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
			dialog.ActionComplete += OnRatePopUpClose;
		}
	}

	//actions of public review popUp
	void OnRatePopUpClose(AndroidDialogResult result) {
		// Records the Android dialog choice as rated, remind or decline under js_rate_option, the
		// key that rateGame reads; a result outside these three stores nothing.
		switch (result) {
		
		case AndroidDialogResult.RATED:
			print ("Rate button pressed");
			PlayerPrefs.SetString ("js_rate_option", "rated");
			break;
		case AndroidDialogResult.REMIND:
			print ("Remind button pressed");
			PlayerPrefs.SetString ("js_rate_option", "remind");
			break;
		case AndroidDialogResult.DECLINED:
			print ("Decline button pressed");
			PlayerPrefs.SetString ("js_rate_option", "decline");
			break;
		}
	}

	/// <summary>
	/// The iOS counterpart of OnRatePopUpClose, with a lower-case o and taking IOSDialogResult. It
	/// writes the same strings, so rateGame reads both platforms alike.
	/// </summary>
	void onRatePopUpClose(IOSDialogResult result) {
		switch (result) {
		case IOSDialogResult.RATED:
			PlayerPrefs.SetString ("js_rate_option", "rated");
			break;

		case IOSDialogResult.REMIND:
			PlayerPrefs.SetString ("js_rate_option", "remind");
			break;

		case IOSDialogResult.DECLINED:
			PlayerPrefs.SetString ("js_rate_option", "decline");
			break;
		}
	}


	/// <summary>
	/// The design event name is Unlocked : followed by the ball name, with value 1, so each ball
	/// gets its own event id.
	/// </summary>
	public void trackUnlockBall(string ball) {
		GameAnalytics.NewDesignEvent ("Unlocked : " + ball, 1.0f);
	}

	/// <summary>
	/// Subscribes every Game Center handler before GameCenterManager.Init so that results produced
	/// by the init reach them, then starts the Google Play connection the same way, handler first.
	/// The connection handler stays attached, so reconnects started by showStageLeaderBoard or
	/// showAchievements also run it.
	/// </summary>
	private void InitGameCenter() {
		//New GCM API
		//Subscribing to GameCenter events
		GameCenterManager.OnAchievementsLoaded 	+= HandleOnAchievementsLoaded;
		GameCenterManager.OnAchievementsProgress += HandleOnAchievementsProgress;
		GameCenterManager.OnAchievementsReset 	+= HandleOnAchievementsReset;

		GameCenterManager.OnLeadrboardInfoLoaded 	+= OnLeadrboardInfoLoaded;
		GameCenterManager.OnScoreSubmitted			+= OnScoreSubmitted;

		//Initilize all Game Cemter Data
		GameCenterManager.Init();


		GooglePlayConnection.ActionConnectionResultReceived += ActionConnectionResultReceived;
		GooglePlayConnection.Instance.Connect();
	}

	/// <summary>
	/// On success, stores the player and requests leaderboard data. On failure nothing is retried,
	/// and the CANCELED check holds no action.
	/// </summary>
	private void ActionConnectionResultReceived(GooglePlayConnectionResult result) {
		if(result.IsSuccess) {
			player_id = GooglePlayManager.Instance.player;
			LoadGameCenterInfo();
			
		} else {
			if (result.code.ToString () == "CANCELED") {
				//User has clicked sign out button
			}
		}
	}
		

	/// <summary>
	/// Attaches the leaderboard handler before LoadLeaderBoards so the result reaches it. That
	/// handler removes itself, so each successful connection adds one subscription at a time. The
	/// achievements handler is only attached here; this method requests no achievement load.
	/// </summary>
	private void LoadGameCenterInfo() {

		GooglePlayManager.ActionLeaderboardsLoaded += OnLeaderBoardsLoaded;
		GooglePlayManager.Instance.LoadLeaderBoards ();

		GooglePlayManager.ActionAchievementsLoaded += OnAchivmentsLoaded;
	
	}

	/// <summary>
	/// Reads the player's all-time global rank from each of the 15 Google Play boards and stores it
	/// under js_rank_ plus the stage's Game Center id; for example, stage 3's rank goes to
	/// js_rank_stage3_tod. A board that GetLeaderBoard does not return is skipped, and its stored
	/// rank is left as it was.
	/// </summary>
	private void OnLeaderBoardsLoaded(GooglePlayResult result) {
		// Unsubscribed first, so the next successful connection, which subscribes again in
		// LoadGameCenterInfo, does not receive this handler twice.
		GooglePlayManager.ActionLeaderboardsLoaded -= OnLeaderBoardsLoaded;
		if(result.IsSucceeded) {
			
			//Checking to see if the stage1 leaderboard is loaded, saving the current player rank to local storage
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage1_an) != null) {
				// Unlike the Game Center handlers, this stores the rank as returned, with no check
				// that it is above zero.
				GPLeaderBoard board1 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage1_an);
				int rank1 = board1.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage1, rank1);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage2_an) != null) {
				GPLeaderBoard board2 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage2_an);
				int rank2 = board2.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage2, rank2);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage3_an) != null) {
				GPLeaderBoard board3 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage3_an);
				int rank3 = board3.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage3, rank3);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage4_an) != null) {
				GPLeaderBoard board4 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage4_an);
				int rank4 = board4.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage4, rank4);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage5_an) != null) {
				GPLeaderBoard board5 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage5_an);
				int rank5 = board5.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage5, rank5);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage6_an) != null) {
				GPLeaderBoard board6 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage6_an);
				int rank6 = board6.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage6, rank6);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage7_an) != null) {
				GPLeaderBoard board7 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage7_an);
				int rank7 = board7.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage7, rank7);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage8_an) != null) {
				GPLeaderBoard board8 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage8_an);
				int rank8 = board8.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage8, rank8);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage9_an) != null) {
				GPLeaderBoard board9 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage9_an);
				int rank9 = board9.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage9, rank9);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage10_an) != null) {
				GPLeaderBoard board10 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage10_an);
				int rank10 = board10.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage10, rank10);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage11_an) != null) {
				GPLeaderBoard board11 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage11_an);
				int rank11 = board11.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage11, rank11);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage12_an) != null) {
				GPLeaderBoard board12 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage12_an);
				int rank12 = board12.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage12, rank12);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage13_an) != null) {
				GPLeaderBoard board13 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage13_an);
				int rank13 = board13.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage13, rank13);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage14_an) != null) {
				GPLeaderBoard board14 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage14_an);
				int rank14 = board14.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage14, rank14);
			}
			if(GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage15_an) != null) {
				GPLeaderBoard board15 = GooglePlayManager.Instance.GetLeaderBoard (leaderboardId_stage15_an);
				int rank15 = board15.GetScoreByPlayerId (player_id.playerId, GPBoardTimeSpan.ALL_TIME, GPCollectionType.GLOBAL).Rank;
				PlayerPrefs.SetInt ("js_rank_" + leaderboardId_stage15, rank15);
			}

		} else {
		}
	}
		
	/// <summary>
	/// Detaches itself like OnLeaderBoardsLoaded; both branches are empty, so the result is not
	/// used.
	/// </summary>
	private void OnAchivmentsLoaded(GooglePlayResult result) {
		GooglePlayManager.ActionAchievementsLoaded -= OnAchivmentsLoaded;
		if(result.IsSucceeded) {
		} else {
		}
	}





	/// <summary>
	/// Selects the current stage by copying that stage's Game Center and Google Play leaderboard
	/// ids and its display name into the public fields. A number outside 1 to 15 matches no branch
	/// and keeps the previous stage's values.
	/// </summary>
	public void setStage(int stageNmb) {
		if(stageNmb == 1) {
			leaderboardId = leaderboardId_stage1;
			leaderboardId_an = leaderboardId_stage1_an;
			stageName = "Circle Of Doom";
		} else if(stageNmb == 2) {
			leaderboardId = leaderboardId_stage2;
			leaderboardId_an = leaderboardId_stage2_an;
			stageName = "Square Of Doom";
		} else if(stageNmb == 3) {
			leaderboardId = leaderboardId_stage3;
			leaderboardId_an = leaderboardId_stage3_an;
			stageName = "Triangle Of Doom";
		} else if(stageNmb == 4) {
			leaderboardId = leaderboardId_stage4;
			leaderboardId_an = leaderboardId_stage4_an;
			stageName = "Hexagon Of Doom";
		} else if(stageNmb == 5) {
			leaderboardId = leaderboardId_stage5;
			leaderboardId_an = leaderboardId_stage5_an;
			stageName = "Octagon Of Doom";
		} else if(stageNmb == 6) {
			leaderboardId = leaderboardId_stage6;
			leaderboardId_an = leaderboardId_stage6_an;
			stageName = "The Sweeper";
		} else if(stageNmb == 7) {
			leaderboardId = leaderboardId_stage7;
			leaderboardId_an = leaderboardId_stage7_an;
			stageName = "Platforming";
		}  else if(stageNmb == 8) {
			leaderboardId = leaderboardId_stage8;
			leaderboardId_an = leaderboardId_stage8_an;
			stageName = "Crazy Clock";
		}  else if(stageNmb == 9) {
			leaderboardId = leaderboardId_stage9;
			leaderboardId_an = leaderboardId_stage9_an;
			stageName = "Smile";
		}  else if(stageNmb == 10) {
			leaderboardId = leaderboardId_stage10;
			leaderboardId_an = leaderboardId_stage10_an;
			stageName = "Pumping Action";
		}  else if(stageNmb == 11) {
			leaderboardId = leaderboardId_stage11;
			leaderboardId_an = leaderboardId_stage11_an;
			stageName = "Bumpy Road";
		}  else if(stageNmb == 12) {
			leaderboardId = leaderboardId_stage12;
			leaderboardId_an = leaderboardId_stage12_an;
			stageName = "The Wedge";
		}  else if(stageNmb == 13) {
			leaderboardId = leaderboardId_stage13;
			leaderboardId_an = leaderboardId_stage13_an;
			stageName = "Flower Of Doom";
		}  else if(stageNmb == 14) {
			leaderboardId = leaderboardId_stage14;
			leaderboardId_an = leaderboardId_stage14_an;
			stageName = "Star Of Doom";
		}  else if(stageNmb == 15) {
			leaderboardId = leaderboardId_stage15;
			leaderboardId_an = leaderboardId_stage15_an;
			stageName = "Eight Of Doom";
		}
	}

	/// <summary>
	/// Asks Game Center for one board. The result comes back in OnLeadrboardInfoLoaded, which
	/// caches the player's rank.
	/// </summary>
	public void loadScore(string leaderboard) {
		GameCenterManager.LoadLeaderboardInfo(leaderboard);
		
	}

	/// <summary>
	/// Reports the same value to Game Center and Google Play using the current stage's ids, so
	/// setStage must already have been called for the stage just played. The value is also kept for
	/// the challenge invite text.
	/// </summary>
	private void SubmitScore(int val) {
		GameCenterManager.ReportScore(val, leaderboardId);
		//Android Leaderboard
		GooglePlayManager.Instance.SubmitScore(leaderboardId_an, val);
		challenge_score = val;
	}

	/// <summary>
	/// Unlocks an achievement on both services from one Game Center achievement name. Game Center
	/// gets full progress (100) under that name. The name is then matched against a fixed list to
	/// find the Google Play id; for example, ach_hs_100 selects its own entry below. A name not in
	/// the list leaves achievementID_an at string.Empty, and the Google Play call is still made
	/// with it.
	/// </summary>
	private void SubmitAchievement(string data) {
		GameCenterManager.SubmitAchievement(100f, data);
		string achievementID_an = string.Empty;
		if (data == "ach_stage2_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQEA";
		} else if (data == "ach_stage3_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQEQ";
		} else if (data == "ach_stage4_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQEg";
		} else if (data == "ach_stage5_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQEw";
		} else if (data == "ach_stage6_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQFA";
		} else if (data == "ach_stage7_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQFQ";
		} else if (data == "ach_stage8_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQFg";
		} else if (data == "ach_stage9_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQFw";
		} else if (data == "ach_stage10_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQGA";
		} else if (data == "ach_stage11_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQGQ";
		} else if (data == "ach_stage12_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQGg";
		} else if (data == "ach_stage13_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQGw";
		} else if (data == "ach_stage14_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQHA";
		} else if (data == "ach_stage15_unlock") {
			achievementID_an = "CgkIl9aSp7IFEAIQHQ";		
		} else if (data == "ach_stages_completed") {
			achievementID_an = "CgkIl9aSp7IFEAIQHg";
		} else if (data == "ach_balls_9") {
			achievementID_an = "CgkIl9aSp7IFEAIQHw";
		} else if (data == "ach_balls_18") {
			achievementID_an = "CgkIl9aSp7IFEAIQIA";
		} else if (data == "ach_balls_27") {
			achievementID_an = "CgkIl9aSp7IFEAIQIQ";
		} else if (data == "ach_2x_combo") {
			achievementID_an = "CgkIl9aSp7IFEAIQIg";
		} else if (data == "ach_3x_combo") {
			achievementID_an = "CgkIl9aSp7IFEAIQIw";
		} else if (data == "ach_4x_combo") {
			achievementID_an = "CgkIl9aSp7IFEAIQJA";
		} else if (data == "ach_hs_50") {
			achievementID_an = "CgkIl9aSp7IFEAIQJQ";
		} else if (data == "ach_hs_75") {
			achievementID_an = "CgkIl9aSp7IFEAIQJg";
		} else if (data == "ach_hs_100") {
			achievementID_an = "CgkIl9aSp7IFEAIQJw";
		} else if (data == "ach_hs_125") {
			achievementID_an = "CgkIl9aSp7IFEAIQKA";
		} else if (data == "ach_hs_150") {
			achievementID_an = "CgkIl9aSp7IFEAIQKQ";
		} 

		GooglePlayManager.Instance.UnlockAchievementById (achievementID_an);
	}

	/// <summary>
	/// Opens the full leaderboard list on both services. Unlike the stage view, it does not check
	/// the Google Play connection first.
	/// </summary>
	public void showLeaderBoard() {
		GameCenterManager.ShowLeaderboards();
		GooglePlayManager.Instance.ShowLeaderBoardsUI ();
	}

	//Native Leaderboard
	public void showStageLeaderBoard() {
		// The Game Center view uses the current stage id. Google Play shows the board only when
		// connected; otherwise a connection is started instead and the board is not shown in this
		// call. A successful reconnect also runs ActionConnectionResultReceived, which reloads the
		// cached ranks.
		GameCenterManager.ShowLeaderboard(leaderboardId);
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.Instance.ShowLeaderBoardById (leaderboardId_an);
		} else {
			GooglePlayConnection.Instance.Connect ();
		}
	}

	//Native Achievements
	public void showAchievements() {
		// Uses the same connect-or-show pattern as showStageLeaderBoard.
		GameCenterManager.ShowAchievements();
		if (GooglePlayConnection.State == GPConnectionState.STATE_CONNECTED) {
			GooglePlayManager.Instance.ShowAchievementsUI();
		} else {
			GooglePlayConnection.Instance.Connect ();
		}
	}

	/// <summary>
	/// Issues a Game Center challenge on the current stage's board and opens a Google Play invite.
	/// Both texts use stageName, so they follow the last setStage call.
	/// </summary>
	public void challengeFriends() {
		GameCenterManager.IssueLeaderboardChallenge(leaderboardId, "I challenge you to beat my highscore on the level " + stageName + " in Juggle Struggle!");
		SendInvitation ();
	}

	/// <summary>
	/// The invite message quotes challenge_score, the last value SubmitScore received, next to
	/// stageName.
	/// </summary>
	private void SendInvitation() {
		GP_AppInviteBuilder builder = new GP_AppInviteBuilder("Juggle Struggle Challenge");
		builder.SetMessage("Can you beat my score of " + challenge_score +  " on the " + stageName + " in Juggle Struggle?");
		builder.SetDeepLink("https://play.google.com/store/apps/details?id=com.daltavo.JuggleStruggle");
		builder.SetCallToActionText("Accept Challenge");
		// The handler is attached just before the dialog opens and removed by the handler itself,
		// so each invitation adds and drops one subscription.
		GP_AppInvitesController.ActionAppInvitesSent += HandleActionAppInvitesSent;
		GP_AppInvitesController.Instance.StartInvitationDialog(builder);
	}

	void HandleActionAppInvitesSent (GP_SendAppInvitesResult res) {
		if(res.IsSucceeded) {
		} else {
		}
		GP_AppInvitesController.ActionAppInvitesSent -= HandleActionAppInvitesSent;
	}

	/// <summary>
	/// Starts the native share on both platforms, with a fixed text for each platform.
	/// </summary>
	public void shareGame() {
		IOSSocialManager.Instance.ShareMedia("I'm playing Juggle Struggle on iOS, come and join me! http://itunes.apple.com/app/idYOUR_APP_ID #jugglestruggle #iosgame ");
		AndroidSocialGate.StartShareIntent("Share Juggle Struggle", "I'm playing Juggle Struggle, come and join me! https://play.google.com/store/apps/details?id=com.daltavo.JuggleStruggle #jugglestruggle #androidgame", string.Empty);
	}


	//	--------------------------------------
	//	GCM EVENTS
	//	--------------------------------------

	private void HandleOnAchievementsLoaded (SA.Common.Models.Result res) {
	}

	/// <summary>
	/// The Game Center achievement events are subscribed in InitGameCenter but handled by empty
	/// bodies; only the two leaderboard handlers below act on results.
	/// </summary>
	private void HandleOnAchievementsProgress (GK_AchievementProgressResult progress) {
	}

	private void HandleOnAchievementsReset (SA.Common.Models.Result res) {
	}

	/// <summary>
	/// Caches the current player's all-time global Game Center rank under js_rank_ plus the score's
	/// leaderboard id. A rank of 0 or less is skipped, which leaves the saved value untouched.
	/// </summary>
	private void OnLeadrboardInfoLoaded(GK_LeaderboardResult result) {
		if(result.IsSucceeded) {
			GK_Score  score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);
			if (score.Rank > 0) {
				PlayerPrefs.SetInt ("js_rank_" + score.LeaderboardId, score.Rank);
			}
		} else {
		}
	}

	/// <summary>
	/// Applies the same rank caching as OnLeadrboardInfoLoaded, run after ReportScore so that the
	/// stored rank follows the new score.
	/// </summary>
	private void OnScoreSubmitted(GK_LeaderboardResult result) {
		if(result.IsSucceeded) {
			GK_Score  score = result.Leaderboard.GetCurrentPlayerScore(GK_TimeSpan.ALL_TIME, GK_CollectionType.GLOBAL);

			if (score.Rank > 0) {
				PlayerPrefs.SetInt ("js_rank_" + score.LeaderboardId, score.Rank);
			}
		} else {
		}
	}

	private void HandleOnAuthFinished (IOSDialogResult r) {
	}



	//Unity IAP

	//Purchasing

	static IStoreController m_StoreController = null;          // The Unity Purchasing system.

	/// <summary>
	/// Builds the Unity IAP configuration with all 18 products and starts initialisation. Point
	/// packs are consumable, so they can be bought again and again. The ad removal and stage
	/// unlocks are non-consumable, which lets RestorePurchases bring them back.
	/// </summary>
	public void InitializePurchasing() 
	{
		// If we have already connected to Purchasing ...
		if (UIAPIsInitialized())
		{
			// ... we are done here.
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Add a product to sell / restore by way of its identifier, associating the general identifier
		// with its store-specific identifiers.
		builder.AddProduct(iap_bp_750, ProductType.Consumable);
		builder.AddProduct(iap_bp_1500, ProductType.Consumable);
		builder.AddProduct(iap_bp_3000, ProductType.Consumable);
		builder.AddProduct(iap_remove_ads, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage2, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage3, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage4, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage5, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage6, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage7, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage8, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage9, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage10, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage11, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage12, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage13, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage14, ProductType.NonConsumable);
		builder.AddProduct(iap_unlock_stage15, ProductType.NonConsumable);

		// Kick off the remainder of the set-up with an asynchrounous call, passing the configuration 
		// and this class' instance. Expect a response either in OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize (this, builder);
	}


	/// <summary>
	/// True only when both references from OnInitialized are set; the Unity IAP entry points in
	/// this class check it before touching the controller.
	/// </summary>
	private bool UIAPIsInitialized()
	{
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}


	/// <summary>
	/// Does nothing when Unity IAP is not initialised, the id is unknown to it, or the product is
	/// not available. Otherwise the result arrives in ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	void BuyProductID(string productId) // Unity IAP
	{
		if (UIAPIsInitialized())
		{
			// Look up the Product reference with the general product identifier and the Purchasing 
			// system's products collection.
			Product product = m_StoreController.products.WithID(productId);

			// If the look up found a product for this device's store and that product is ready to be sold ... 
			if (product != null && product.availableToPurchase)
			{
				// ... buy the product.
				m_StoreController.InitiatePurchase(product);
			}
			// Otherwise ...
			else
			{
			}
		} 
		// Otherwise ...
		else
		{
		}
	}

	/// <summary>
	/// Unity IAP restore, distinct from the native restorePurchases only by letter case. It acts
	/// only on iPhone and macOS players. Restored products come back through ProcessPurchase, which
	/// grants them, and the callback here ignores its result.
	/// </summary>
	public void RestorePurchases()
	{
		// If Purchasing has not yet been set up ...
		if (!UIAPIsInitialized())
		{
			// ... stop restoring.
			return;
		}
		// If we are running on an Apple device ... 
		if (Application.platform == RuntimePlatform.IPhonePlayer || 
			Application.platform == RuntimePlatform.OSXPlayer)
		{
			// ... begin restoring purchases

			// Fetch the Apple store-specific subsystem.
			var apple = m_StoreExtensionProvider.GetExtension<IAppleExtensions>();
			// Begin the asynchronous process of restoring purchases. Expect a confirmation response in 
			// the Action<bool> below, and ProcessPurchase if there are previously purchased products to restore.
			apple.RestoreTransactions((result) => {
				// The first phase of restoration. If no more responses are received on ProcessPurchase then 
				// no purchases are available to be restored.
			});
		}
		// Otherwise ...
		else
		{
			// We are not running on an Apple device. No work is necessary to restore purchases.
		}
	}

	//  
	// --- IStoreListener
	//

	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		// Overall Purchasing system, configured with products for this application.
		m_StoreController = controller;
		// Store specific subsystem, for accessing device-specific store features.
		m_StoreExtensionProvider = extensions;

		// Reads the localized price strings of the three point packs from the freshly initialised
		// controller.
		string priceTex1 = m_StoreController.products.WithID (iap_bp_750).metadata.localizedPriceString;
		string priceTex2 = m_StoreController.products.WithID (iap_bp_1500).metadata.localizedPriceString;
		string priceTex3 = m_StoreController.products.WithID (iap_bp_3000).metadata.localizedPriceString;

		// Writes a price into every label. Index 1 gets the 1500 pack price and index 2 the 3000
		// pack price. Every other index, including 0 and the stage labels from 3 onward, gets the
		// 750 pack price, so a 17-label array ends with 15 labels showing that price.
		for(int i = 0; i < priceTexts.Length; ++i) {
			if (i == 1) {
				priceTexts [i].text = priceTex2;
			} else if (i == 2) {
				priceTexts [i].text = priceTex3;
			} else {
				priceTexts [i].text = priceTex1;
			}
		}
	}


	/// <summary>
	/// Empty, so a failed setup leaves both static references null and every Unity IAP call here
	/// keeps returning early. InitStore tries again the next time it runs, because
	/// m_StoreController is still null.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		// Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}


	/// <summary>
	/// Grants a Unity IAP purchase or restore by matching the product id with an ordinal
	/// comparison, using the same item mapping as UnlockProducts (stage N sends N-1 and unlocks
	/// stageBtns[N-2]). Each grant logs a GameAnalytics Google Play business event with the product
	/// receipt. The method returns Complete for every id, matched or not, so Unity IAP treats each
	/// purchase as finished after this call.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user.
		if (String.Equals(args.purchasedProduct.definition.id, iap_bp_750, StringComparison.Ordinal))
		{
			uiController.SendMessage ("buyPoints", 750);
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Ball Points", args.purchasedProduct.definition.id, "Points Shop", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		// A consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, iap_bp_1500, StringComparison.Ordinal))
		{
			uiController.SendMessage ("buyPoints", 1500);
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 199, "Ball Points", args.purchasedProduct.definition.id, "Points Shop", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		// A consumable product has been purchased by this user.
		else if (String.Equals(args.purchasedProduct.definition.id, iap_bp_3000, StringComparison.Ordinal))
		{
			uiController.SendMessage ("buyPoints", 3000);
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 299, "Ball Points", args.purchasedProduct.definition.id, "Points Shop", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_remove_ads, StringComparison.Ordinal))
		{
			uiController.SendMessage ("removeJSAds");
			// Ad removal logs two events: the plain business event also used by the native path,
			// then the Google Play event with the receipt.
			GameAnalytics.NewBusinessEvent("EUR", 199, "IAP", "Remove Ads", "Remove Ads BTN");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 199, "Remove Ads", args.purchasedProduct.definition.id, "ADSt", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage2, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 1);
			stageBtns [0].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage3, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 2);
			stageBtns [1].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage4, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 3);
			stageBtns [2].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage5, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 4);
			stageBtns [3].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage6, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 5);
			stageBtns [4].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage7, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 6);
			stageBtns [5].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage8, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 7);
			stageBtns [6].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage9, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 8);
			stageBtns [7].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage10, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 9);
			stageBtns [8].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage11, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 10);
			stageBtns [9].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage12, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 11);
			stageBtns [10].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage13, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 12);
			stageBtns [11].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage14, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 13);
			stageBtns [12].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else if (String.Equals(args.purchasedProduct.definition.id, iap_unlock_stage15, StringComparison.Ordinal))
		{
			uiController.SendMessage ("showStageBuyUnlock", 14);
			stageBtns [13].SendMessage ("unlockStage");
			GameAnalytics.NewBusinessEventGooglePlay("EUR", 99, "Stage Unlocks", args.purchasedProduct.definition.id, "Stage Select", args.purchasedProduct.receipt, args.purchasedProduct.receipt);
		}
		else
		{
		}

		// Return a flag indicating whether this product has completely been received, or if the application needs 
		// to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
		// saving purchased products to the cloud, and when that save is delayed. 
		return PurchaseProcessingResult.Complete;

	}

	/// <summary>
	/// Empty, so a failed Unity IAP purchase is neither shown to the player nor logged.
	/// </summary>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
	{
		// A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
		// this reason with the user to guide their troubleshooting actions.
	}


//	Ends Unity IAP
}
