/// <summary>
/// How an unlockable was gained: play, a Facebook like, purchase or claw machine.
/// </summary>
public enum UnlockMethod
{
	ThroughPlay,
	FacebookLiked,
	Purchased,
	ClawMachine
}
