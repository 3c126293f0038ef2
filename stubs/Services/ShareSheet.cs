// Stand-in for the phone's share sheet: prints what would be shared.
using UnityEngine;

namespace Platform
{
	public static class ShareSheet
	{
		public static void Share(Texture2D image, string text)
		{
			Debug.Log("Share: " + (image != null ? image.name : "no image") + " \"" + text + "\"");
		}
	}
}
