/// <summary>
/// Drives the player ball: it jumps on the "x" key or a new first touch, resets jump state when
/// low, and reacts to enemies. jumpPlayer moves and restarts the spring effect, plays the jump
/// animation and sound, and applies an upward impulse with a small random sideways push. Hitting an
/// enemy collider ends the run: optional particles, a sound, the ball deactivated and
/// gameController.GameOver called. Entering an enemy trigger shows a warning and leaving it hides
/// it, with status keeping each animation from replaying.
/// </summary>
[System.Serializable]
public class ballController : UnityEngine.MonoBehaviour
{
	public bool isJumping;
	public bool hasDoubleJumped;
	public UnityEngine.GameObject killParticle;
	 public UnityEngine.GameObject gameControllerObj;
	public float jumpForce = 5;
	public UnityEngine.Animation jumpAnim;
	public UnityEngine.GameObject springAnim;
	public UnityEngine.GameObject sfx;
	public bool status;
	public UnityEngine.Animator errorMC;
	
	/// <summary>
	///	Update the player's position
	/// 
	///	For Desktop use the first if() and check for the input key
	/// 
	///	For the Mobile use the second if and check for input type
	/// </summary>
	public virtual void Update()
	{
		if(UnityEngine.Input.GetKeyDown("x"))
			jumpPlayer();

		
		if(UnityEngine.Input.touchCount > 0)
		{
			// Only the first touch is read, and a jump fires only on Began, so holding or dragging
			// does not repeat it.
			var touchPhase = UnityEngine.Input.GetTouch(0).phase;
			switch (touchPhase)
			{
				case UnityEngine.TouchPhase.Began:
					jumpPlayer();
					break;
				
				case UnityEngine.TouchPhase.Moved:
					break;
					
				case UnityEngine.TouchPhase.Ended:
					break;
			}
			
		}

		
		// At a height of 1 or below both jump flags clear. For example, y = 0.9 resets them and y
		// = 1.2 does not.
		if(!(GetComponent<UnityEngine.Transform>().position.y > 1))
		{
			isJumping = false;
			hasDoubleJumped = false;
		}

	}
	
	
	
	/// <summary>
	///	Hides the warningMC after a short delay
	/// </summary>
 	 public virtual System.Collections.IEnumerator resetError()
 	{
 		// After 0.2 s the warning hides and status clears, so OnTriggerEnter can show it again.
 		yield return(new UnityEngine.WaitForSeconds(0.2f));
 		errorMC.Play("hideError");
 		status = false;
 	}
 	
 	
	public virtual void jumpPlayer()
	{
		// Moving the spring effect to the ball first makes it appear at the jump point, and Play
		// with time 0 restarts it even mid-playback.
		this.springAnim.GetComponent<UnityEngine.Transform>().position = GetComponent<UnityEngine.Transform>().position;
		this.springAnim.GetComponent<UnityEngine.Animator>().Play("jump", 0, 0);
		
		// particlesEnabled is a static string compared to "on", and any other value skips the
		// particles.
		if(uiManager.particlesEnabled == "on")
			GetComponent<UnityEngine.ParticleSystem>().Play();

		
		this.jumpAnim["jump"].time = 0;
		this.jumpAnim.Play("jump");
		
		sfx.GetComponent<soundManager>().playSound(1);

		// The sideways impulse falls in [-0.25, 0.25], so repeated jumps drift slightly. Impulse
		// mode applies jumpForce at once, scaled by the body's mass.
		var randomX = UnityEngine.Random.Range(-0.25f,0.25f);
		
		GetComponent<UnityEngine.Rigidbody>().AddForce(randomX, jumpForce, 0, UnityEngine.ForceMode.Impulse);

	}
	
	
	
	/// <summary>
	///	Collision behaviour
	/// </summary>
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Sound 0 plays on every collision, enemy or not.
		sfx.GetComponent<soundManager>().playSound(0);
	
		if(collision.gameObject.tag == "enemy")
		{
			if(uiManager.particlesEnabled == "on")
			{
				killParticle.GetComponent<UnityEngine.ParticleSystem>().Clear();
				killParticle.GetComponent<UnityEngine.Transform>().position = GetComponent<UnityEngine.Transform>().position;
				killParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
			}
			
			sfx.GetComponent<soundManager>().playSound(2);

			// Deactivating the ball before GameOver stops its Update and further collisions.
			gameObject.SetActive(false);
			gameControllerObj.GetComponent<gameController>().GameOver();
		}
	}
	
	/// <summary>
	///	Trigger for the MessageBox
	/// </summary>
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// status keeps overlapping enemy triggers from replaying showError.
		if(other.gameObject.tag == "enemy" && !status)
		{
			
			errorMC.Play("showError");
			status = true;
		}
	}

	public virtual void OnTriggerExit(UnityEngine.Collider other)
	{
		if(other.gameObject.tag == "enemy" && status)
		{
			errorMC.Play("hideError");
			status = false;
		}
	}
	
}
