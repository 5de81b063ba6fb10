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
		
		// The object must carry enemyCollider for clearEnemy. Particles appear at the enemy's
		// position.
		if(((UnityEngine.Component)collision).gameObject.tag == "enemy")
		{
			if(uiManager.particlesEnabled == "on")
			{
				((UnityEngine.ParticleSystem)this.finishParticle.GetComponent(typeof(UnityEngine.ParticleSystem)) as UnityEngine.ParticleSystem).Clear();
				((UnityEngine.Transform)this.finishParticle.GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform).position = ((UnityEngine.Transform)((UnityEngine.Component)collision).gameObject.GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform).position;
				((UnityEngine.ParticleSystem)this.finishParticle.GetComponent(typeof(UnityEngine.ParticleSystem)) as UnityEngine.ParticleSystem).Play();
			}
			
			((soundManager)sfx.GetComponent(typeof(soundManager)) as soundManager).playSound(2);
			

			((levelManager)((UnityEngine.GameObject)levelController).GetComponent(typeof(levelManager)) as levelManager).clearEnemy(((enemyCollider)((UnityEngine.Component)collision).gameObject.GetComponent(typeof(enemyCollider)) as enemyCollider).enemyNumber);

			// Score uses this finish object's position, not the enemy's. Unlike a pickup, this
			// adds score and time but no combo.
			StartCoroutine(((gameController)((UnityEngine.GameObject)gameControllerObj).GetComponent(typeof(gameController)) as gameController).increaseScore(((UnityEngine.Transform)((UnityEngine.GameObject)this.gameObject).GetComponent(typeof(UnityEngine.Transform)) as UnityEngine.Transform).position));
			StartCoroutine(((gameController)((UnityEngine.GameObject)gameControllerObj).GetComponent(typeof(gameController)) as gameController).increaseTimer());
			
			// The flash plays for every enemy that reaches the finish.
			this.lightAnim.Play("flash");
			
		}
		
	}
}
