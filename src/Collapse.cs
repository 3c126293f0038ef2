/*
 * Animates a segment dropping away. BeginCollapse stores the segment and, if the object is active,
 * runs a coroutine that speeds up the fall and spins it for fallDuration seconds. LevelBuilder
 * then removes the segment. OnDespawned stops the animation.
 */
using System.Collections;
using UnityEngine;

public class Collapse : MonoBehaviour
{
	public Vector3 rotationSpeed;

	Transform _transform;
	Segment _segment;

	public float fallSpeed = 1;
	public float fallDuration = 3;

	void Start()
	{
		_transform = transform;
	}

	void OnDespawned()
	{
		StopAllCoroutines();
	}

	public void BeginCollapse(Segment segment)
	{
		_segment = segment;

		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(PlayCollapse());
		}
	}

	IEnumerator PlayCollapse()
	{
		float currSpeed = 0f;

		float timeRemaining = fallDuration;

		while (timeRemaining > 0)
		{
			// Speed grows by fallSpeed per second but is applied as a per-frame distance, so each
			// frame drops further than the last.
			currSpeed += fallSpeed * Time.deltaTime;

			_transform.Translate(Vector3.down * currSpeed, Space.World);
			_transform.Rotate(rotationSpeed * Time.deltaTime);

			yield return null;

			timeRemaining -= Time.deltaTime;
		}

		MonoSingleton<LevelBuilder>.Instance.RemoveSegment(_segment, 0f);
	}
}
