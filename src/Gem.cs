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
	/// Plays the effect and reports gemValue when the collider is on one of the layers.
	/// </summary>
	void HandleCollision(Collider col)
	{
		if (layers.HasLayer(col.gameObject.layer))
		{
			FXManager.PlayGemPickUp(transform.position);

			if (OnGemCollect != null)
			{
				OnGemCollect(gemValue); 
			}
		}
	}
}
