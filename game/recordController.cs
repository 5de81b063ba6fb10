/*
 * Records a round through Everyplay, tagged with the stage and ball when it starts and the score
 * when it stops.
 */
using UnityEngine;

[System.Serializable]
public class recordController : MonoBehaviour {

	public string ballName;

	/// <summary>
	/// Call this before startRecord, which reads the name set here.
	/// </summary>
	public void setBallname(string name){
		ballName = name;
	}

	//record a round
	//-----------------
	public void startRecord(string levelName){
		Everyplay.SetMetadata("stage", levelName);
		Everyplay.SetMetadata("ball", ballName);
		Everyplay.StartRecording();
	}

	public void stopRecord(int score){
		Everyplay.SetMetadata("score", score);
		Everyplay.StopRecording();
	}
}
