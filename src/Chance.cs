/*
 * Returns true when a random roll from 0 to 100 is at or below percent0to100.
 */
using UnityEngine;

public class Chance
{
	public static bool Percentage(float percent0to100)
	{
		return (Random.Range(0f, 100f) <= percent0to100);
	}
}
