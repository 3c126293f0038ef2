/*
 * Finds and caches the Segment on or above this box on first access, and clears the cache on
 * despawn so a reused box looks it up again.
 */
using UnityEngine;

public class JumpBox : MonoBehaviour 
{
	private Segment _parentSegment;
	public float jumpSpeed = 9f;
	
	public Segment ParentSegment
	{
		get
		{
			if( _parentSegment == null )
			{
				_parentSegment = gameObject.GetComponentInParent<Segment>();
			}
			return _parentSegment;
		}
	}

	void OnDespawned()
	{
		_parentSegment = null;
	}
}
