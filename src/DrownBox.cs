/*
 * When an object on the chosen layers enters or hits this collider, hides every renderer under it,
 * inactive ones included, without destroying the object.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
public class DrownBox : MonoBehaviour
{
	public LayerMask layers;

	void OnTriggerEnter(Collider col)
	{
		HandleCollision(col);
	}

	void OnCollisionEnter(Collision col)
	{
		HandleCollision(col.collider);
	}

	void HandleCollision(Collider col)
	{
		if (layers.HasLayer(col.gameObject.layer))
		{
			HideRenderers(col.transform);
		}
	}

	void HideRenderers(Transform trans)
	{
		// Passing true includes renderers on inactive children.
		var renderers = trans.GetComponentsInChildren<Renderer>(true);

		foreach(Renderer ren in renderers)
		{
			ren.enabled = false;
		}
	}
}
