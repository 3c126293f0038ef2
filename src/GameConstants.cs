public static class GameConstants
{
	/// <summary>
	/// World distance along z for one point of score.
	/// </summary>
	public const float runUnitDistance = 1f;
}
