/*
 * Runs a round of enemy and point spawning over a fixed pool of preplaced objects. startSpawning
 * clears everything, resets the counters and gives every point this controller, then starts
 * enemies after one second and points two seconds later. Enemies and points are drawn at random
 * from their pools, with parallel flag arrays marking busy slots and the counters capping how many
 * are out. Follow-up spawns are scheduled with Invoke by method name, so they are cancelled by
 * those names. stopSpawning cancels all three pending calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

[System.Serializable]
public class levelManager : MonoBehaviour {

	/// <summary>
	/// Indexed together with enemyActive, so both arrays need the same length: hideObjects walks
	/// enemyActive while spawnEnemy draws from enemyContainer.
	/// </summary>
	public GameObject[] enemyContainer;
	public bool[] enemyActive;	
	public int enemyCount = 0;
	public float spawnTimer = 1;
	public float minSpawnTime = 1;
	public float maxSpawnTime = 3;
	public Transform spawnParticlePos;
	public GameObject spawnParticleObject;
	public ParticleSystem spawnParticle;
	public float animSpeed = 1;

	/// <summary>
	/// pointObjectAnim, pointObjects and pointActive are indexed in parallel by the same point
	/// slot.
	/// </summary>
	public Animator[] pointObjectAnim;
	public GameObject[] pointObjects;
	public bool[] pointActive;
	public int bpCount = 0;

	/// <summary>
	/// While true, spawnEnemy does nothing at all; it is set after each spawn and cleared by
	/// resetCooldown one second later.
	/// </summary>
	public bool spawnCooldown = false;
		
	public Transform startPos;
	public GameObject sfx;
	public Animator warningObject;
	public GameObject cameraObject;

	
	//spawn and animate enemy
	//--------------------------
	public IEnumerator startSpawning(){
		hideObjects();
		bpCount = 0;
		enemyCount = 0;
		spawnCooldown = false;
		setBallLevel();
		
		// Cancelled before the wait so a spawnEnemy still pending from an earlier round cannot
		// fire during the one-second delay.
		CancelInvoke("spawnEnemy");
		yield return new WaitForSeconds(1);
		spawnEnemy();
		Invoke("spawnPoint",2);
	}

	public void setBallLevel(){
		for(int x=0; x<pointObjects.Length; x++){
			// Must run before any point spawns so each point's bpCollider can reach this
			// controller.
			pointObjects[x].GetComponent<bpCollider>().levelController = this.gameObject;
		}
	}

	//active/deaktivate objects
	//---------------------------
	public void hideObjects(){

		int x = 0;
		for(x=0;x < enemyActive.Length; x++){
			if(enemyActive[x]){
				// An enemy still visible when the round resets plays the spawn particle at its
				// position as it is hidden.
				spawnParticleObject.GetComponent<Transform>().position = enemyContainer[x].GetComponent<Transform>().position;
				spawnParticle.Play();
			}
			enemyActive[x] = false;
			enemyContainer[x].SetActive(false);
		}

		for(x=0;x < pointActive.Length; x++){
			pointActive[x] = false;
			pointObjects[x].SetActive(false);
		}
	}

	//spawn random enemy
	//--------------------
	public void spawnEnemy(){
		if(!spawnCooldown){
			if(enemyCount < 4){
				// Only used when the cap is hit (the Invoke below); with the defaults the retry
				// comes 1 to 3 seconds later.
				spawnTimer = Random.Range(minSpawnTime, maxSpawnTime);
				int randomEnemy = Random.Range(0,enemyContainer.Length);
				if(!enemyActive[randomEnemy]){
					StartCoroutine(showEnemy(randomEnemy));
					enemyActive[randomEnemy] = true;
					enemyCount++;
					spawnCooldown = true;
					Invoke("resetCooldown",1);
				}else{
					CancelInvoke("spawnEnemy");
					spawnEnemy();
				}
			}else{
				// With four enemies out, checks again after spawnTimer.
				Invoke("spawnEnemy",spawnTimer);
			}
		}
	}

	public IEnumerator showEnemy(int randomEnemy){

		//show graffity
		//----------
		warningObject.Play("showWarning");
		// The warning plays half a second before the enemy appears.
		yield return new WaitForSeconds(0.5f);
		cameraObject.GetComponent<RandomShake>().shakeSpawn();
		sfx.GetComponent<soundManager>().playSound(2);
		//----------

		enemyContainer[randomEnemy].SetActive(true);
		enemyContainer[randomEnemy].GetComponent<enemyController>().Go(animSpeed);

		if(uiManager.particlesEnabled == "on"){
			spawnParticle.GetComponent<ParticleSystem>().Clear();
			spawnParticleObject.GetComponent<Transform>().position = spawnParticlePos.position;
			spawnParticle.Play();
		}
	}

	//reset spawn cooldown
	//---------------------------
	public void resetCooldown(){
		spawnCooldown = false;
		// Spawning restarts here only when no enemy is left; otherwise it waits for clearEnemy,
		// spawnNewEnemy or a pending Invoke.
		if(enemyCount <= 0) spawnEnemy();
	}

	//spawn new enemy
	//---------------------
	public void spawnNewEnemy(){
		CancelInvoke("spawnEnemy");
		spawnEnemy();
	}

	//remove enemy
	//--------------
	public void removeEnemy(int nmb){
		enemyContainer[nmb].GetComponent<enemyController>().StopAnim();
		enemyContainer[nmb].SetActive(false);
		enemyCount--;
		enemyActive[nmb] = false;
	}

	public void clearEnemy(int nmb){
		enemyContainer[nmb].GetComponent<enemyController>().StopAnim();
		enemyContainer[nmb].SetActive(false);
		enemyCount--;
		enemyActive[nmb] = false;
		// Unlike removeEnemy, this spawns a replacement when fewer than two enemies remain.
		if(enemyCount < 2) spawnEnemy();
	}

	//stop enemy spawn
	//-------------------
	public void stopSpawning(){
		CancelInvoke("resetCooldown");
		CancelInvoke("spawnEnemy");
		CancelInvoke("spawnPoint");

		int x = 0;
		for(x=0;x < enemyActive.Length; x++){
			// Active enemies are frozen but stay visible; points are hidden through their own
			// coroutine.
			if(enemyActive[x]) enemyContainer[x].GetComponent<enemyController>().StopAnim();
		}
		for(x=0;x < pointActive.Length; x++){
			if(pointActive[x]) StartCoroutine(pointObjectAnim[x].GetComponent<bpCollider>().hidePoint());
		}
	}

	//spawn point
	//---------------------
	public void spawnPoint(){


		// At most two points at once; each pass reschedules itself four seconds later.
		if(bpCount < 2){
			int randomPoint = Random.Range(0,pointActive.Length);
			if(!pointActive[randomPoint]){
				pointObjects[randomPoint].SetActive(true);
				StartCoroutine(pointObjectAnim[randomPoint].GetComponent<bpCollider>().spawnPoint());	
				pointActive[randomPoint] = true;
				bpCount++;
				CancelInvoke("spawnPoint");
				Invoke("spawnPoint",4);
			}else{
				CancelInvoke("spawnPoint");
				// A busy slot retries immediately with a new random pick.
				spawnNewPoint();
			}
		}else{
			CancelInvoke("spawnPoint");
			Invoke("spawnPoint",4);
		}
	}

	//spawn new point
	//---------------------
	public void spawnNewPoint(){
		CancelInvoke("spawnPoint");
		spawnPoint();
	}	

	//reset point
	//--------------
	public void resetPoint(int nmb){
		// Frees the slot without spawning; replacePoint below also spawns straight away.
		bpCount--;
		pointActive[nmb] = false;
		pointObjects[nmb].SetActive(false);
	}

	public void replacePoint(int nmb){
		bpCount--;
		pointActive[nmb] = false;
		pointObjects[nmb].SetActive(false);
		CancelInvoke("spawnPoint");
		spawnPoint();
	}

}
