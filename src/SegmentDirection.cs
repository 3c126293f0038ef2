/// <summary>
/// Turn direction stored on each Segment through its Direction property.
/// </summary>
public enum SegmentDirection
{
	Left,
	Right
}
