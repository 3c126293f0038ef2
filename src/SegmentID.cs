/// <summary>
/// Identifies a segment's layout; each Segment carries one in its id field.
/// </summary>
public enum SegmentID
{
	Segment_Plain,
	Segment_3x1,
	Segment_River,
	Segment_Pusher,
	Segment_Sweeper
}
