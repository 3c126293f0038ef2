/*
 * Show hands the ad network a callback that raises OnAdWatchSuccess if the ad was watched and
 * OnAdCancelledOrFailed otherwise.
 */
using Platform;

/// <summary>
/// Rewarded ads through the ad network.
/// </summary>
public static class AdManager
{
	public static event System.Action OnAdWatchSuccess;
	public static event System.Action OnAdCancelledOrFailed;

	public static bool IsReady { get { return AdNetwork.IsReady; } }

	public static void Show()
	{
		AdNetwork.Show(watched =>
		{
			System.Action handler = watched ? OnAdWatchSuccess : OnAdCancelledOrFailed;
			if(handler != null) handler();
		});
	}
}
