// Stand-in for the app store's billing service (not a real store): it is available and answers
// every purchase unpaid after a short wait, unless a test's own call to PayFor makes it pay; it
// restores only what it was paid for.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Platform
{
	public class BillingStore : MonoBehaviour
	{
		public static bool available = true;
		public static float answerDelay = 1f;

		static HashSet<string> _willPay = new HashSet<string>();
		static HashSet<string> _owned = new HashSet<string>();

		/// <summary>For tests only: the next purchase of this product is paid.</summary>
		public static void PayFor(string productId)
		{
			_willPay.Add(productId);
		}

		public void Purchase(string productId, bool consumable, Action<string, bool> onResult)
		{
			StartCoroutine(Answer(productId, consumable, onResult));
		}

		IEnumerator Answer(string productId, bool consumable, Action<string, bool> onResult)
		{
			yield return new WaitForSeconds(answerDelay);
			bool paid = _willPay.Remove(productId);
			Debug.Log("Billing: " + productId + (paid ? " paid" : " not paid"));
			if(paid && !consumable) _owned.Add(productId);
			onResult(productId, paid);
		}

		public List<string> Restore()
		{
			return new List<string>(_owned);
		}
	}
}
