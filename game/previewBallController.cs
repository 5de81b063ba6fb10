/*
 * Drives the bouncing ball used as a preview. A space press, allowed only while
 * uiManager.previewBallActive is set, or any touch that begins triggers a jump. A jump restarts
 * the spring and smear animations, plays the jump sound and optional particle, and applies an
 * upward impulse with a small random sideways push. The jump flags are cleared whenever the ball
 * is at or below height 1, and every collision asks the sound manager for a bounce.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class previewBallController : MonoBehaviour {

	public bool isJumping;
	public bool hasDoubleJumped;
	public GameObject killParticle;
	public GameObject spawnParticle;
	public GameObject gameControllerObj;
	public float jumpForce = 5;
	public Animation jumpAnim;
	public Vector3 startPosition;
	public GameObject springAnim;
	public GameObject sfx;

	public void Start () {
		// The inspector value is overwritten, so the ball always resets to the origin.
		startPosition = Vector3.zero;
		resetPreviewBall();
	}
	
	public void Update () {
		if(uiManager.previewBallActive)if(Input.GetKeyDown("space")) jumpPlayer();

		if (Input.touchCount > 0) {
			Touch touch = Input.GetTouch(0);
				
			switch (touch.phase) {
				case TouchPhase.Began:
					// The touch path has no previewBallActive check, unlike the space key.
					jumpPlayer();
					break;
				case TouchPhase.Moved:
					break;
				case TouchPhase.Ended:
					break;
			}
		}	
		
		// This is the only place in this class that changes the two jump flags.
		if(GetComponent<Transform>().position.y <= 1){
			isJumping = false;
			hasDoubleJumped = false;
		}			
	}

	//collision
	//----------
	public void OnCollisionEnter(Collision collision){
		sfx.GetComponent<soundManager>().playSound(0);//bounce sfx
	}

	//jump
	//-----------
	public void jumpPlayer(){
		//spring anim
		springAnim.GetComponent<Transform>().position = GetComponent<Transform>().position;
		// A normalized time of 0 restarts the spring from its first frame even if it is mid-play.
		springAnim.GetComponent<Animator>().Play("jump", 0, 0.0f);
		
		if(uiManager.particlesEnabled == "on") GetComponent<ParticleSystem>().Play();//jump particle	

		//smear anim
		jumpAnim["jump"].time = 0;
		jumpAnim.Play("jump");

		sfx.GetComponent<soundManager>().playSound(1);//jump sfx

		//physic stuff
		float random_value = Random.Range(-0.25f,0.25f);
		// Sideways push is between -0.25 and 0.25 on x, and the upward push is jumpForce on y.
		GetComponent<Rigidbody>().AddForce(random_value, jumpForce ,0,ForceMode.Impulse);
	}

	//reset ball
	//-------------------
	public void resetPreviewBall(){
		GetComponent<Transform>().position = startPosition;
		spawnParticle.GetComponent<Transform>().position = startPosition;
		jumpAnim.Play("jump");
	}

	//kill ball
	//------------------
	public void killBall(){		
		if(uiManager.particlesEnabled == "on"){
			killParticle.GetComponent<ParticleSystem>().Clear();
			killParticle.GetComponent<Transform>().position = GetComponent<Transform>().position;
			killParticle.GetComponent<ParticleSystem>().Play();//kill particle
		}
	}
}
