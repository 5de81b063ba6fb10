[System.Serializable]
public class bpCollider : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject levelController;
	public UnityEngine.GameObject gameControllerObject;
	public bool spawned = false;
	public int bp_nmb;
	public int bp_timer = 5;
	public bool collected = false;

		// Sound FX
		public UnityEngine.GameObject sfx;
		
	/// <summary>
	///	Called when the Gameobject is spawned
	/// </summary>
	public virtual System.Collections.IEnumerator spawnPoint()
	{
		GetComponent<UnityEngine.Animator>().Play("spawnPoint");
		
		// Starts the disable timer
		StartCoroutine(startTimer());
		
		sfx.GetComponent<soundManager>().playSound(8);
		
		if(uiManager.particlesEnabled == "on")
		{
			GetComponent<UnityEngine.ParticleSystem>().Clear();
			GetComponent<UnityEngine.ParticleSystem>().Play();
		}
		
		// The point becomes collectable only after the 0.3 s spawn animation, and collected is
		// reset for the new round.
		yield return(new UnityEngine.WaitForSeconds(0.3f));
		
		collected = false;
		spawned = true;
	}
	
	/// <summary>
	///	Disable timer
	/// </summary>
	public virtual System.Collections.IEnumerator startTimer()
	{
		// The timer starts before the 0.3 s spawn wait, so with the default 5 the point can be
		// collected for about 4.7 s.
		yield return(new UnityEngine.WaitForSeconds(this.bp_timer));
		StartCoroutine(hidePoint());

	}
	
	/// <summary>
	///	Trigger Collision with the PLAYER
	///	
	///	The player is the only object which is able to trigger this
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider collision)
	{
		if(collision.gameObject.tag == "Player")
		{
			
			// Only non-box Player colliders collect the point; a BoxCollider on the player is
			// ignored.
			if(collision.GetType() != typeof(UnityEngine.BoxCollider))
			{
				if(spawned)
				{
					StartCoroutine(removePoint());
					// Cleared immediately so a second trigger during removal does not collect
					// twice.
					spawned = false;
				}
			}
		}
	}
	
	/// <summary>
	///	Called when the player hasn't reached the object and the disable timer is off
	/// </summary>
 	 public virtual System.Collections.IEnumerator hidePoint()
 	{
 		// If the point was collected, the expiring timer does nothing.
 		if(!collected)
 		{
 			if(uiManager.particlesEnabled == "on")
 			{
 				GetComponent<UnityEngine.ParticleSystem>().Clear();
 				GetComponent<UnityEngine.ParticleSystem>().Play();
 			}
	
 			GetComponent<UnityEngine.Animator>().Play("hidePoint");
 			gameControllerObject.GetComponent<gameController>().killCombo();
 			// Cleared before the hide animation's wait so the expiring point can't be collected.
 			spawned = false;
 			// Waits for the hide animation before the level manager resets this slot.
 			yield return(new UnityEngine.WaitForSeconds(0.3f));
 			levelController.GetComponent<levelManager>().resetPoint(this.bp_nmb);
 			spawned = false;
 		}
		
 	}
 	
	/// <summary>
	///	Called when the Player has reached the object
	/// </summary>
 	 public virtual System.Collections.IEnumerator removePoint()
 	{
 		
 		if(uiManager.particlesEnabled == "on")
 		{
 			GetComponent<UnityEngine.ParticleSystem>().Clear();
 			GetComponent<UnityEngine.ParticleSystem>().Play();
 		}
		

 		GetComponent<UnityEngine.Animator>().Play("collectPoint");
 		
 		// These coroutines run on this component, so deactivating this object stops them.
 		StartCoroutine(gameControllerObject.GetComponent<gameController>().increaseScore(GetComponent<UnityEngine.Transform>().position));
		StartCoroutine(gameControllerObject.GetComponent<gameController>().increaseCombo());
		StartCoroutine(gameControllerObject.GetComponent<gameController>().increaseTimer());
		
		// Set before the wait so a timer expiring during removal skips hidePoint.
		collected = true;
		yield return(new UnityEngine.WaitForSeconds(0.6f));
		levelController.GetComponent<levelManager>().replacePoint(this.bp_nmb);
		spawned = false;
 	}
 	
 	
}
