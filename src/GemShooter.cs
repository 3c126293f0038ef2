using System.Collections;
using UnityEngine;

/// <summary>
/// Shoots gems one by one, each adding one gem; a long shower shoots several a frame.
/// </summary>
public class GemShooter : MonoBehaviour
{
	public static event System.Action OnGemShot;

	public int framesForShower = 30;

	public IEnumerator ShootGems(int amount)
	{
		int perFrame = Mathf.Max(1, amount / framesForShower);

		for(int shot = 1; shot <= amount; shot++)
		{
			MonoSingleton<GemManager>.Instance.AddGems(1);
			if(OnGemShot != null) OnGemShot();

			if(shot % perFrame == 0) yield return null;
		}
	}
}
