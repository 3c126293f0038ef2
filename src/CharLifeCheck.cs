using UnityEngine;

public class CharLifeCheck : MonoBehaviour
{
	public Transform[] rays;

	public Segment LastKnownSegment{ get; private set; }

	RaycastHit[] _hitInfos;
	Transform _transform;

	float _minimumHeight = 0f;

	Vector3 _rayDirection = Vector3.down;

	void Start()
	{
		// One hit slot per ray, so rays must be assigned before Start.
		_hitInfos = new RaycastHit[rays.Length];
		_transform = this.transform;
	}

	/// <summary>
	/// Returns whether the runner survives this frame and raises the fall death when it does not.
	/// It also updates LastKnownSegment from the first ray hit that has a Segment parent.
	/// </summary>
	public bool StillAlive(bool inAir)
	{
		bool stillAlive = false;

		//Ignore native collapse check if in air, as we dont care if we're higher than a platform because we are falling anyway
		if(inAir && AboveMinimumHeight()) 
		{
			stillAlive = true;
		}
		else
		{
			//If the last known segment is currently collapsing, and we go below the minimum required height, were dead
			if(LastKnownSegment != null && LastKnownSegment.Collapsing && !AboveMinimumHeight())
			{
				stillAlive = false;
			}
			else //Else we check our rays normally
			{
				// Survives if any single ray hits something below, at any distance.
				for (int i = 0, len = rays.Length; i < len; i += 1)
				{
					if (Physics.Raycast(rays[i].position, _rayDirection, out _hitInfos[i]))
					{
						stillAlive = true;
					}
				} 
			}

			//Check if our last known segment can still be used, or if we know the segment we're over now (for when we walk onto a new segment)
			if (stillAlive)
			{
				Segment lastSeenSegment = null;

				foreach(RaycastHit hitInf in _hitInfos)
				{
					if(hitInf.collider != null)
					{
						lastSeenSegment = hitInf.collider.GetComponentInParent<Segment>();

						if(lastSeenSegment != null)
						{
							break;
						}
					}
				}

				if(lastSeenSegment != null)
				{
					LastKnownSegment = lastSeenSegment;
				}
			}
		}
			
		//Trigger death if no longer alive
		if (!stillAlive)
		{
			CharDeath.TriggerDeath(DeathType.Fall);
		}

		return stillAlive;
	}

	/// <summary>
	/// The minimum is 0 until a segment is known, then follows that segment's Height.
	/// </summary>
	bool AboveMinimumHeight()
	{
		if(LastKnownSegment != null)
		{
			//Update our minimum height
			_minimumHeight = LastKnownSegment.Height;
		}

		//Are we higher than required by the current platform?
		return _transform.position.y >= _minimumHeight;
	}
}
