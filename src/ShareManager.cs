/*
 * Passes an image and a message straight to the platform share sheet.
 */
using Platform;
using UnityEngine;

public class ShareManager : MonoSingleton<ShareManager>
{
	public void ShareImage(Texture2D image, string message)
	{
		ShareSheet.Share(image, message);
	}
}
