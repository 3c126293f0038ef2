using UnityEngine;

public class LightingAttributes : MonoBehaviour
{
	public Light targetlight;
	public Vector3 localRotation;
	public float intensity;
	public Color color;

	private void OnEnable()
	{
		SetAttributes(); // set lighting attributes each time this lighting element goes on
	}

	/// <summary>
	/// Applied only when the object is enabled, so changing the fields while it is active has no
	/// effect until it is re-enabled.
	/// </summary>
	private void SetAttributes()
	{
		if(targetlight != null)
		{
			targetlight.transform.localEulerAngles = localRotation;
			targetlight.intensity = intensity;
			targetlight.color = color;
		}
	}
}
