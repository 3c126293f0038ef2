using UnityEngine;

/// <summary>
/// Moves against the parent's x motion along its own x axis. For example, a parent move of +0.2
/// with multiplier 0.5 gives -0.1.
/// </summary>
public class CompensateParentMove : MonoBehaviour
{
	public Transform parent;
	float _previousPosition, _distance;
	Transform _transform;

	[Range(0.05f, 1.0f)]
	public float multiplier = 1.0f;

	// Use this for initialization
	void Start ()
	{
		_transform = transform;
		if(parent)
		{
			_previousPosition = parent.position.x;
		}
	}
	
	// Update is called once per frame
	void LateUpdate ()
	{
		if(parent)
		{
			_distance = Mathf.Abs(_previousPosition - parent.position.x);
			if(_distance > 0.00001f) { // Not even going to remotely register in view
				if(_previousPosition < parent.position.x)
				{
					_transform.Translate(-_distance*multiplier, 0, 0);
				} else {
					_transform.Translate(_distance*multiplier, 0, 0);
				}
			}
			_previousPosition = parent.position.x; 
		}  
	}
}
