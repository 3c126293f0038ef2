/*
 * Small helpers: random picking, instantiating under a parent, and copying or resetting a
 * transform's local values.
 */
using System.Collections.Generic;
using UnityEngine;

public static class Extensions
{
	public static T PickRandom<T>(this T[] array)
	{
		// Random.Range with ints excludes the maximum, so every index 0 to Length-1 is equally
		// likely; an empty array has no valid index.
		return array[Random.Range(0, array.Length)];
	}

	public static T PickRandom<T>(this List<T> list)
	{
		return list[Random.Range(0, list.Count)];
	}

	/// <summary>
	/// Instantiates the prefab under the parent, at its origin and on its layer.
	/// </summary>
	public static GameObject AddChild(this GameObject parent, GameObject prefab)
	{
		GameObject child = Object.Instantiate(prefab);
		child.transform.parent = parent.transform;
		child.transform.Reset();
		// Only the new root takes the parent's layer; its children keep theirs.
		child.layer = parent.layer;
		return child;
	}

	public static void Reset(this Transform transform)
	{
		transform.localPosition = Vector3.zero;
		transform.localRotation = Quaternion.identity;
		transform.localScale = Vector3.one;
	}

	public static TransformCopy Copy(this Transform transform)
	{
		return new TransformCopy(transform.localPosition, transform.localRotation, transform.localScale);
	}

	public static void SetFromCopy(this Transform transform, TransformCopy copy)
	{
		transform.localPosition = copy.position;
		transform.localRotation = copy.rotation;
		transform.localScale = copy.scale;
	}

	public static bool HasLayer(this LayerMask mask, int layer)
	{
		// Tests the layer's bit, e.g. layer 9 is bit value 512.
		return (mask.value & (1 << layer)) != 0;
	}
}
