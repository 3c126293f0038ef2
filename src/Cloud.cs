/*
 * Slides the cloud along its local x each frame and, once at or past despawnX, puts it back at
 * spawnX with its starting y and z.
 */
using UnityEngine;

public class Cloud : MonoBehaviour
{
	[Range(0, 10)]
	public float speed;
	public float spawnX, despawnX;

	Transform _transform;
	Vector3 _spawnPos;

	void Start()
	{
		_transform = transform;
		_spawnPos = _transform.localPosition;
		_spawnPos.x = spawnX;
	}

	void Update()
	{
		_transform.Translate(speed * Time.deltaTime, 0, 0, Space.Self);

		if(_transform.localPosition.x <= despawnX)
		{
			_transform.localPosition = _spawnPos;
		}
	}
}
