// Stand-in for the platform's sign-in and leaderboard service (no account, no server): signing in
// succeeds and showing the leaderboard prints that it would open.
using UnityEngine;

namespace Platform
{
	public static class Leaderboard
	{
		public static bool Authenticated { get; private set; }

		public static void Authenticate()
		{
			Authenticated = true;
		}

		public static void Show()
		{
			Debug.Log("Leaderboard: shown");
		}
	}
}
