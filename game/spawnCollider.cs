/*
 * Asks the level manager for a new enemy when an enemy-tagged collider enters this trigger.
 */
using UnityEngine;

[System.Serializable]
public class spawnCollider : MonoBehaviour {

	public GameObject levelController;
	public int maxRandom = 1;

	public void OnTriggerEnter (Collider collision){
		if(collision.gameObject.tag == "enemy"){
			// With maxRandom of 2 or less the roll never exceeds 1, so every contact spawns.
			int random_value = Random.Range(0,maxRandom);
			if(random_value <= 1) levelController.GetComponent<levelManager>().spawnNewEnemy();
		}
	}
}
