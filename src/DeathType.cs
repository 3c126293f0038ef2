/// <summary>
/// How the runner died: falling, being crushed or drowning.
/// </summary>
public enum DeathType
{
	Fall,
	Crush,
	Drown
}
