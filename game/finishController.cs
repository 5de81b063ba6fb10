/// <summary>
/// Handles an enemy reaching the finish trigger. It plays an optional particle burst at the enemy
/// and sound 2, clears the enemy in levelManager by number, starts gameController's increaseScore
/// and increaseTimer, and flashes the light.
/// </summary>
[System.Serializable]
public class finishController : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject finishParticle;
	public UnityEngine.GameObject levelController;
	public UnityEngine.GameObject gameControllerObj;
	public UnityEngine.Animator lightAnim;

		// Sound FX
		public UnityEngine.GameObject sfx;
		
	public virtual void OnTriggerEnter(UnityEngine.Collider collision)
	{
		
		if(collision.gameObject.tag == "enemy")
		{
			if(uiManager.particlesEnabled == "on")
			{
				this.finishParticle.GetComponent<UnityEngine.ParticleSystem>().Clear();
				// The particles go to the enemy's position, while the score uses this finish
				// object's position.
				this.finishParticle.GetComponent<UnityEngine.Transform>().position = collision.gameObject.GetComponent<UnityEngine.Transform>().position;
				this.finishParticle.GetComponent<UnityEngine.ParticleSystem>().Play();
			}
			
			sfx.GetComponent<soundManager>().playSound(2);
			

			// The entering object must carry an enemyCollider, whose enemyNumber tells
			// levelManager which enemy to clear.
			levelController.GetComponent<levelManager>().clearEnemy(collision.gameObject.GetComponent<enemyCollider>().enemyNumber);

			StartCoroutine(gameControllerObj.GetComponent<gameController>().increaseScore(this.gameObject.GetComponent<UnityEngine.Transform>().position));
			StartCoroutine(gameControllerObj.GetComponent<gameController>().increaseTimer());
			
			this.lightAnim.Play("flash");
			
		}
		
	}
}
