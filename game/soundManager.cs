/*
 * Plays sound effects by category code, each clip on a temporary object that is destroyed when the
 * clip ends. Codes 0 to 3 pick a random clip from a fixed range of audioLib, and any other code
 * plays that index directly. Bounces are throttled by a 0.3-second cooldown. Effects are skipped
 * unless uiManager.audioEnabled is "on"; music has its own source and no such check.
 */
using UnityEngine;

[System.Serializable]
public class soundManager : MonoBehaviour {

	public AudioClip[] audioLib;
	public AudioSource MusicAudioSource;
	public AudioClip newSfxClip;
	public bool bounceCooldown = false;	
	
	public void onAwake () {
		
	}
	
	//background music
	//-----------------
	public void playMusic(){
		MusicAudioSource.Play();
	}
	public void stopMusic(){
		MusicAudioSource.Stop();
	}
	
	//sfx
	//---------------
	public void playSound(int soundclip){//sfx
		if(uiManager.audioEnabled == "on" ){
			if(soundclip == 0){//bounce sound
				if(!bounceCooldown){
					// Integer Range excludes the upper bound, so bounces use clips 0 to 2.
					soundclip = Random.Range(0, 3);
					newSfxClip = audioLib[soundclip];
					PlayClipAt(newSfxClip, "bounce");
					bounceCooldown = true;
					Invoke("removeCooldown",0.3f);
				}
			}else if(soundclip == 1){//jump sound
				
				// Clips 4 to 6, then 12 to 14 for spawns and 16 to 17 for points, so audioLib
				// needs at least 18 entries.
				soundclip = Random.Range(4, 7);
				newSfxClip = audioLib[soundclip];
				PlayClipAt(newSfxClip, "jump");
				
			}else if(soundclip == 2){//spawn sound
				
				soundclip = Random.Range(12, 15);
				newSfxClip = audioLib[soundclip];
				PlayClipAt(newSfxClip, "audio");
				
			}else if(soundclip == 3){//point sound
				
				soundclip = Random.Range(16, 18);
				newSfxClip = audioLib[soundclip];
				PlayClipAt(newSfxClip, "score");
				
			}else{
				// Any other code is a direct index, for example 5 plays audioLib[5].
				newSfxClip = audioLib[soundclip];
				PlayClipAt(newSfxClip, "audio");
			}
		}
	}
	
	public void removeCooldown(){
		bounceCooldown = false;
	}
	
	public AudioSource PlayClipAt(AudioClip clip, string sname){//create sfx
		GameObject tempGO = new GameObject("TempAudio");
		tempGO.transform.position = Vector3.zero;
		AudioSource aSource = tempGO.AddComponent<AudioSource>();
		aSource.clip = clip;
		
		// Only bounce and jump get reduced volumes; the other sounds play at the source default.
		if(sname == "bounce") aSource.volume = 0.35f;
		if(sname == "jump") aSource.volume = 0.5f;
		
		aSource.Play();
		Destroy(tempGO, clip.length);
		return aSource;
	}
	
}
