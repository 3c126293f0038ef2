/*
 * Wraps one collection item's GameObject with its Unlockable and records the object's starting
 * local scale and position as the targets it eases back to. Locked items get a greyscale component
 * and listen on the static Unlockable.OnUnlocked event; when their own id unlocks, the greyscale
 * is removed and the listener is dropped. UpdateTarget is called repeatedly and returns false once
 * the object has arrived.
 */
using UnityEngine;

public class CollectionViewObject
{
	public Unlockable unlockable;
	public GameObject gameObject;

	public Vector3 targetScale;
	public Vector3 targetPosition;

	GreyScaleMaterials _greyScale;

	public CollectionViewObject(Unlockable _unlock, GameObject _obj)
	{
		unlockable = _unlock;
		gameObject = _obj;
		targetScale = _obj.transform.localScale;
		targetPosition = _obj.transform.localPosition;

		if (!unlockable.Unlocked)
		{
			MakeGreyscale();
			Unlockable.OnUnlocked += HandleOnUnlocked;	
		}
	}

	void HandleOnUnlocked (Unlockable obj)
	{
		// OnUnlocked is static and fires for every unlockable, so only the event for this item's
		// id may remove its greyscale.
		if (obj.id == unlockable.id)
		{
			RemoveGreyscale();
			Unlockable.OnUnlocked -= HandleOnUnlocked;	
		}
	}

	/// <summary>
	/// Each call moves a fraction deltaTime*speed of the remaining gap, so with deltaTime 0.02 and
	/// speed 5 a 1-unit gap shrinks to 0.9. Only position distance decides the stop, and scale is
	/// snapped along with it. The method returns true while still moving.
	/// </summary>
	public bool UpdateTarget (float deltaTime, float speed)
	{
		//stop, if target is reached
		if (Mathf.Abs(Vector3.Distance(gameObject.transform.localPosition,targetPosition)) < 0.05f) {
			gameObject.transform.localScale = targetScale;
			gameObject.transform.localPosition = targetPosition;
			return false;
		}

		gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, targetScale, deltaTime * speed);
		gameObject.transform.localPosition = Vector3.Lerp(gameObject.transform.localPosition, targetPosition, deltaTime * speed);
		return true;
	}

	void MakeGreyscale()
	{
		_greyScale = gameObject.AddComponent<GreyScaleMaterials>();
	}

	void RemoveGreyscale()
	{
		if (_greyScale != null) {
			_greyScale.ResetToOriginalColors();
			Object.Destroy(_greyScale);
		}
	}
}
