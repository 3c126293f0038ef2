/*
 * Buttons unlock one of two inspector-set characters at no cost through CollectionManager. Already
 * unlocked characters are skipped, and unknown ids only log a warning.
 */
using UnityEngine;

public class CreditsView : BaseView
{
	public string renbenoID;
	public string zackID;

	public void OnRenbenoButtonPress()
	{
		UnlockCharacter(renbenoID);
	}

	public void OnZackButtonPress()
	{
		UnlockCharacter(zackID);
	}

	void UnlockCharacter(string id)
	{
		Unlockable u = CollectionManager.Instance.UnlockableWithId(id);
		if (u != null)
		{
			if (!u.Unlocked)
			{
				CollectionManager.Instance.UnlockUnlockable(u, UnlockMethod.ThroughPlay,true);
			}
		}
		else
		{
			Debug.LogWarning("[Credits]: character ID is invalid: " +id);
		}
	}
}
