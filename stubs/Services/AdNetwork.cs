// Stand-in for the ad network (no ads are shown): showing an ad reports it watched to the end after
// a short wait, as a network answers once its ad has played; the next ad then loads for a while of
// the game's time before it is ready. A test's own call may clear `ready`.
using System;
using System.Collections;
using UnityEngine;

namespace Platform
{
	public class AdNetwork : MonoBehaviour
	{
		public static bool ready = true;
		public static float answerDelay = 1f;
		public static float loadTime = 30f;

		static AdNetwork _showing;

		public static bool IsReady { get { return ready && _showing == null; } }

		public static void Show(Action<bool> onFinished)
		{
			_showing = new GameObject("Ad").AddComponent<AdNetwork>();
			_showing.StartCoroutine(_showing.Play(onFinished));
		}

		IEnumerator Play(Action<bool> onFinished)
		{
			yield return new WaitForSeconds(answerDelay);
			Debug.Log("Ad: shown and watched");
			onFinished(true);

			yield return new WaitForSeconds(loadTime);
			Destroy(gameObject);
		}
	}
}
