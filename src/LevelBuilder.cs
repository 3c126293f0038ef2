using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Lays the path from segment prefabs through the pool named "Pool": each segment starts where the
/// last one ends and turns the other way, a number of them ahead of the runner.
/// </summary>
public class LevelBuilder : MonoSingleton<LevelBuilder>
{
	public Transform startSegmentPrefab;
	public Transform[] segmentPrefabs;
	public int segmentsAhead = 10;
	public int startSegments = 4;
	public float startDistance = 2f;

	List<Segment> _segments = new List<Segment>();
	int _laid;

	public Vector3 StartPosition { get; private set; }

	SpawnPool Pool { get { return PoolManager.Pools["Pool"]; } }

	public void BuildLevel()
	{
		StopAllCoroutines();

		foreach(Segment segment in _segments)
		{
			Pool.Despawn(segment.transform);
		}
		_segments.Clear();
		_laid = 0;

		for(int i = 0; i < segmentsAhead; i++)
		{
			LayNext();
		}

		StartPosition = _segments[0].transform.position + _segments[0].transform.forward * startDistance;
	}

	void LayNext()
	{
		Segment last = _segments.Count > 0 ? _segments[_segments.Count - 1] : null;
		Transform prefab = _laid < startSegments ? startSegmentPrefab : segmentPrefabs.PickRandom();
		SegmentDirection direction = (last == null || last.Direction == SegmentDirection.Left) ? SegmentDirection.Right : SegmentDirection.Left;
		Vector3 start = last == null ? Vector3.zero : last.End;

		Segment segment = Pool.Spawn(prefab, start, Quaternion.Euler(0, direction == SegmentDirection.Right ? 45 : -45, 0)).GetComponent<Segment>();
		segment.Direction = direction;

		_segments.Add(segment);
		_laid++;
	}

	public Segment SegmentBehind(Segment segment)
	{
		int index = _segments.IndexOf(segment);
		return index > 0 ? _segments[index - 1] : null;
	}

	/// <summary>
	/// Despawns the segment once, after the delay, and lays the next one ahead.
	/// </summary>
	public void RemoveSegment(Segment segment, float delay)
	{
		StartCoroutine(Remove(segment, delay));
	}

	IEnumerator Remove(Segment segment, float delay)
	{
		if(delay > 0) yield return new WaitForSeconds(delay);

		if(_segments.Remove(segment))
		{
			Pool.Despawn(segment.transform);
			LayNext();
		}
	}
}
