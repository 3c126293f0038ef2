/*
 * Static broadcaster: TriggerDeath raises OnDeath with the death type when it has listeners.
 */
using UnityEngine; 

public class CharDeath : MonoBehaviour
{
	public static event System.Action<DeathType> OnDeath;

	public static void TriggerDeath(DeathType type)
	{
		if(OnDeath != null)
		{
			OnDeath(type);
		}
	}
}
