using UnityEngine;

/// <summary>
/// One piece of the path, laid along its forward axis from its origin to End. Its Collapse pieces
/// fall when it collapses, and are put back when the pool spawns it again.
/// </summary>
public class Segment : MonoBehaviour
{
	public SegmentID id;
	public float length = 6f;
	public float collapseDelay = 8f;

	Collapse[] _pieces;
	TransformCopy[] _piecePoses;

	public SegmentDirection Direction { get; set; }
	public bool Collapsing { get; private set; }

	/// <summary>
	/// The walking surface.
	/// </summary>
	public float Height { get { return transform.position.y; } }

	public Vector3 End { get { return transform.position + transform.forward * length; } }

	void Awake()
	{
		_pieces = GetComponentsInChildren<Collapse>(true);
		_piecePoses = new TransformCopy[_pieces.Length];

		for(int i = 0; i < _pieces.Length; i++)
		{
			_piecePoses[i] = _pieces[i].transform.Copy();
		}
	}

	void OnSpawned()
	{
		CancelInvoke("Collapse");
		Collapsing = false;

		for(int i = 0; i < _pieces.Length; i++)
		{
			_pieces[i].transform.SetFromCopy(_piecePoses[i]);
		}
	}

	/// <summary>
	/// How far the position is from End along the segment; negative past it.
	/// </summary>
	public float DistanceToEnd(Vector3 position)
	{
		return Vector3.Dot(End - position, transform.forward);
	}

	public void BeginCountdownToCollapse()
	{
		Invoke("Collapse", collapseDelay);
	}

	public void Collapse()
	{
		if(Collapsing) return;

		CancelInvoke("Collapse");
		Collapsing = true;

		foreach(Collapse piece in _pieces)
		{
			piece.BeginCollapse(this);
		}
	}
}
