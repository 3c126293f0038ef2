/// <summary>
/// What an unlockable needs: gambling or paying, paying, play, or a Facebook like.
/// </summary>
public enum UnlockRequirement
{
	GambleOrPayToUnlock,
	PayToUnlock,
	UnlockThroughPlay,
	FacebookLike
}
