using UnityEngine;

/// <summary>
/// Turns about its own axes; speed is in degrees a second.
/// </summary>
public class Spin : MonoBehaviour
{
	public Vector3 speed;

	void Update()
	{
		transform.Rotate(speed * Time.deltaTime);
	}
}
