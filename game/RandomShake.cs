/// <summary>
/// Jitters the cameraTablet transform in X and Y around the position captured in Start for a set
/// time, then puts it back. Each preset method (platformRumble, shakeCam, killShake, spawnShake,
/// shakeSpawn, shakeSmall) moves the camera back to rest, zeroes shakeTime and elapsed, sets its
/// own duration and magnitude, and raises start_shake. Update then runs the shake each frame while
/// that flag is set. Calling a preset during a shake restarts it from the rest position with the
/// new values. enableBlur and disableBlur only play states on the blur Animator.
/// </summary>
[System.Serializable]
public class RandomShake : UnityEngine.MonoBehaviour
{
	public float duration = 0.5f;
	public float magnitude = 0.1f;
	public bool start_shake = false;
	public float shakeTime = 0;
	public UnityEngine.Vector3 originalTransform;
	public UnityEngine.Vector3 originalCPTransform;
	public float randomX = 0;
	public float randomY = 0;
	public float elapsed = 0;
	public UnityEngine.Transform cameraTablet;
	public UnityEngine.Animator cameraBlur;
	public virtual void Start()
	{
		// The rest position is read once here, and every shake offsets from it and returns to it,
		// so a tablet moved elsewhere later is pulled back by the next shake.
		originalTransform = cameraTablet.position;
	}
	
	 public virtual void Update()
	{
		if(start_shake)
		{
			// This is progress as a fraction of duration. With duration 0.5 and 0.02 s frames,
			// each frame adds 0.04, so the shake ends after about 25 frames.
			shakeTime = (shakeTime + (UnityEngine.Time.deltaTime / duration));
			if(!(shakeTime > 1))
			{
				elapsed = elapsed + UnityEngine.Time.deltaTime;
			 	var percentShaked = elapsed / duration;
			 	// Keeps full strength for the first 75% of the shake, then fades linearly to 0. At
			 	// 87.5% elapsed, damper = 1 - clamp(0.5) = 0.5.
			 	var damper = 1.0f - UnityEngine.Mathf.Clamp(4 * percentShaked - 3,0,1.0f);
			 	// A fresh offset in [-magnitude, magnitude] is drawn each frame and scaled by
			 	// damper. Z keeps its rest value.
			 	randomX = UnityEngine.Random.Range(-magnitude,magnitude)* damper;
			 	randomY = UnityEngine.Random.Range(-magnitude,magnitude)* damper;
			
			 	cameraTablet.position = (new UnityEngine.Vector3(originalTransform.x + randomX, originalTransform.y + randomY, originalTransform.z));
			}
			else
			{
				// At the end of the shake the camera snaps back and the counters clear, so the
				// next preset starts from zero.
				cameraTablet.position = originalTransform;
				start_shake=false;
				shakeTime = 0;
				elapsed = 0;
			}
		}
	}
	
	 public virtual void enableBlur()
	{
		cameraBlur.GetComponent<UnityEngine.Animator>().Play("blurBG");
	}
	
	 public virtual void disableBlur()
	{
		cameraBlur.GetComponent<UnityEngine.Animator>().Play("hideBlur");

	}
	
	 public virtual void platformRumble()
	{
		start_shake = false;
		cameraTablet.position = originalTransform;
		shakeTime = 0;
		// 1.5 s at 0.05 gives a long, faint rumble, where shakeCam uses 0.5 s at 0.1.
		duration = 1.5f;
		magnitude = 0.05f;
		elapsed=0;
		start_shake= true;
	}
	
	 public virtual void shakeCam()
	{
		shakeTime = 0;
		cameraTablet.position = originalTransform;
		duration = 0.5f;
		elapsed=0;
		magnitude = 0.1f;
		start_shake= true;
	}
	
	 public virtual void killShake()
	{
		shakeTime = 0;
		cameraTablet.position = originalTransform;
		duration = 0.2f;
		elapsed=0;
		magnitude = 0.2f;
		start_shake= true;
	}
	
	 public virtual void spawnShake()
	{
		shakeTime = 0;
		cameraTablet.position = originalTransform;
		duration = 0.25f;
		elapsed=0;
		magnitude = 0.15f;
		start_shake= true;
	}
 	
 	 public virtual void shakeSpawn()
 	{
 		cameraTablet.position = originalTransform;
		shakeTime = 0;
		duration = 0.1f;
		magnitude = 0.15f;
		elapsed=0;

		start_shake= true;
 	}
 	
 	 public virtual void shakeSmall()
 	{
 		cameraTablet.position = originalTransform;
		shakeTime = 0;
		duration = 0.05f;
		magnitude = 0.05f;
		elapsed=0;

		start_shake= true;
 	}
	
	
	
}
