/*
 * Plays a move-up animation when an enemy-tagged collider enters the trigger and a move-down
 * animation when one leaves.
 */
using UnityEngine;

[System.Serializable]
public class sweepCollider : MonoBehaviour {

	public Animation mover;
	/// <summary>
	/// Keeps either animation from replaying while it already holds that state.
	/// </summary>
	public bool status;

	public void Start () {
	
	}

	public void OnTriggerEnter (Collider other) {
		if(other.gameObject.tag == "enemy" && !status){
			mover.Play("move_up");
			status = true;
		}
	}

	public void OnTriggerExit (Collider other) {
		if(other.gameObject.tag == "enemy" && status){
			mover.Play("move_down");
			status = false;
		}
	}
}
