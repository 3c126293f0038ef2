using UnityEngine; 

public class Gem : MonoBehaviour
{
	public LayerMask layers;

	public int gemValue = 1;

	public static event System.Action<int> OnGemCollect;

	void OnTriggerEnter(Collider col)
	{
		HandleCollision(col);
	}

	void OnCollisionEnter(Collision col)
	{
		HandleCollision(col.collider);
	}

	/// <summary>
	/// Plays the effect and reports gemValue on every collision, whatever the collider's layer.
	/// </summary>
	void HandleCollision(Collider col)
	{
		FXManager.PlayGemPickUp(transform.position);

		if (OnGemCollect != null)
		{
			OnGemCollect(gemValue); 
		}
	}
}
