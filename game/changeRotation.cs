/// <summary>
/// Copies a chosen level container's rotation onto this object and shows the matching sprite, and
/// from index 2 on follows that rotation every frame.
/// </summary>
[System.Serializable]
public class changeRotation : UnityEngine.MonoBehaviour {

	public UnityEngine.UI.Image currentImage;
	public UnityEngine.Sprite[] sprites;
	public UnityEngine.Transform objectRotation;
	public UnityEngine.GameObject[] levelContainer;
	public bool enableRotation;
	 public virtual void setSpeedImage(int nmb)
	{
		objectRotation = levelContainer[nmb].GetComponent<UnityEngine.Transform>();
		GetComponent<UnityEngine.Transform>().rotation = objectRotation.rotation;
		
		currentImage.sprite = sprites[nmb];
		
		// Nothing here clears enableRotation, so once set it stays on.
		if(nmb > 1)
			enableRotation = true;
		
	}
	
	 public virtual void Update()
	{
		if(enableRotation)
			GetComponent<UnityEngine.Transform>().rotation = objectRotation.rotation;
	}
}
