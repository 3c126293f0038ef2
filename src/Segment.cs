using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// One piece of the path, laid along its forward axis from its origin to End. Its Collapse pieces
/// fall when it collapses, and are put back when the pool spawns it again; each time it is spawned
/// it spawns a gem from the pool at each gem spot, and despawns those left when it is despawned.
/// </summary>
public class Segment : MonoBehaviour
{
	public SegmentID id;
	public float length = 6f;
	public float collapseDelay = 8f;
	public Transform gemPrefab;
	public Transform[] gemSpots;

	Collapse[] _pieces;
	TransformCopy[] _piecePoses;
	List<Transform> _gems = new List<Transform>();

	public SegmentDirection Direction { get; set; }
	public bool Collapsing { get; private set; }

	SpawnPool Pool { get { return PoolManager.Pools["Pool"]; } }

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

		foreach(Transform spot in gemSpots)
		{
			_gems.Add(Pool.Spawn(gemPrefab, spot.position, spot.rotation));
		}
	}

	void OnDespawned()
	{
		foreach(Transform gem in _gems)
		{
			if(Pool.IsSpawned(gem)) Pool.Despawn(gem);
		}
		_gems.Clear();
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
