/*
 * Value snapshot of a position, rotation and scale.
 */
using UnityEngine;

public struct TransformCopy
{
	public Vector3 position;
	public Quaternion rotation;
	public Vector3 scale;

	public TransformCopy(Vector3 pos, Quaternion rot, Vector3 scle)
	{
		position = pos;
		rotation = rot;
		scale = scle;
	}
}
