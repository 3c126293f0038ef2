using UnityEngine;

/// <summary>
/// Keeps this UI object over a world object's point on the screen.
/// </summary>
public class FollowTransformUIObject : MonoBehaviour
{
	Transform _target;

	public void Follow(Transform target)
	{
		_target = target;
		LateUpdate();
	}

	void LateUpdate()
	{
		if(_target != null && Camera.main != null)
		{
			transform.position = Camera.main.WorldToScreenPoint(_target.position);
		}
	}
}
