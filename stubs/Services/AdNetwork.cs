// Stand-in for the ad network (no ads are shown): an ad is ready unless a test's own call clears
// `ready`, and showing one reports it watched to the end.
using System;
using UnityEngine;

namespace Platform
{
	public static class AdNetwork
	{
		public static bool ready = true;

		public static bool IsReady { get { return ready; } }

		public static void Show(Action<bool> onFinished)
		{
			Debug.Log("Ad: shown and watched");
			onFinished(true);
		}
	}
}
