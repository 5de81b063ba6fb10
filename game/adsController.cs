/*
 * Passes the game's banner show and hide calls on to AdNetwork.
 */
using UnityEngine;

[System.Serializable]
public class adsController : MonoBehaviour {

	//banner
	//-----------
	public void showBanner(){
		AdNetwork.ShowBanner();
	}

	public void hideBanner(){
		AdNetwork.HideBanner();
	}
}
