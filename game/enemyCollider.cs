/// <summary>
/// When this enemy hits another enemy, it asks levelManager to remove the other one by its
/// enemyNumber.
/// </summary>
[System.Serializable]
public class enemyCollider : UnityEngine.MonoBehaviour
{
public int enemyNumber;
	public UnityEngine.GameObject levelController;
	public virtual void OnCollisionEnter(UnityEngine.Collision collision)
	{
		if(collision.gameObject.tag == "enemy")
		{
			UnityEngine.MonoBehaviour.print("delete");
			levelController.GetComponent<levelManager>().removeEnemy(collision.gameObject.GetComponent<enemyCollider>().enemyNumber);
		}
	}
}
