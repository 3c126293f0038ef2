/*
 * Each effect is instantiated as a child through AddChild, moved to a world position, and
 * destroyed by a coroutine on this manager after effectTime seconds. Crush, drown and gem effects
 * hang under the manager itself; the new-character effect goes under the given object, at its
 * position.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the game's effects; each removes itself after effectTime.
/// </summary>
public class FXManager : MonoSingleton<FXManager>
{
	public GameObject playerCrushEffect;
	public GameObject playerDrownEffect;
	public GameObject gemPickUpEffect;
	public GameObject newCharacterEffect;
	public float effectTime = 1f;

	public static void PlayPlayerCrush(Vector3 position)
	{
		Instance.Play(Instance.playerCrushEffect, Instance.gameObject, position);
	}

	public static void PlayPlayerDrown(Vector3 position)
	{
		Instance.Play(Instance.playerDrownEffect, Instance.gameObject, position);
	}

	public static void PlayGemPickUp(Vector3 position)
	{
		Instance.Play(Instance.gemPickUpEffect, Instance.gameObject, position);
	}

	public static void PlayNewCharacter(GameObject parent)
	{
		Instance.Play(Instance.newCharacterEffect, parent, parent.transform.position);
	}

	void Play(GameObject effect, GameObject parent, Vector3 position)
	{
		GameObject instance = parent.AddChild(effect);
		// Set after AddChild, which zeroes the local position, so the effect lands at the given
		// world point.
		instance.transform.position = position;
		StartCoroutine(Remove(instance));
	}

	IEnumerator Remove(GameObject instance)
	{
		yield return new WaitForSeconds(effectTime);
		Destroy(instance);
	}
}
