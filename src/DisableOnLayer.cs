/*
 * Each time the object is enabled, waits one frame, then deactivates disableObjects if its layer
 * is in layerMask, or activates them otherwise.
 */
using UnityEngine; 
using System.Collections;

public class DisableOnLayer : MonoBehaviour
{
	public GameObject[] disableObjects;
	public LayerMask layerMask;

	void OnEnable()
	{
		StartCoroutine(DisableComponents());
	}

	IEnumerator DisableComponents()
	{
		// Waiting a frame means a layer set in the same frame as enabling is seen.
		yield return null;

		bool disable = layerMask.HasLayer(gameObject.layer);

		foreach(var obj in disableObjects)
		{
			obj.SetActive(!disable);
		}
	}
}
