[System.Serializable]
public class enemyController : UnityEngine.MonoBehaviour
{
	public UnityEngine.Animation enemyAnimation;
	
	/// <summary>
	///	Activates the enemy animation and sets the behaviour
	/// </summary>
	public virtual void Go(float anim_speed)
	{
	
		// Speeds of 1 or less, including zero and negatives, become 1, so the animation never
		// plays slower than normal.
		if(!(anim_speed > 1))
			anim_speed = 1;
	
		// Rewinds the timeline to 0
		this.enemyAnimation.Rewind("Go");
		// Sets the animation speed
		this.enemyAnimation["Go"].speed = anim_speed;
		// Play the animation
		this.enemyAnimation.Play("Go");
	}
	
	/// <summary>
	///	Stops the animation
	/// </summary>
	 public virtual void StopAnim()
	{
		this.enemyAnimation.Stop();
	}
}
