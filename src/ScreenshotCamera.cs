using UnityEngine;

/// <summary>
/// Poses a character model and captures it; the capture is blank, as nothing is rendered here.
/// </summary>
public class ScreenshotCamera : MonoSingleton<ScreenshotCamera>
{
	public Transform modelSpot;
	public Texture2D screenshot;

	public void TakeNewCharacterScreenshot(GameObject modelPrefab, string characterName, System.Action<Texture2D> callback)
	{
		callback(Capture(modelPrefab, "New character: " + characterName));
	}

	public void TakeTopScoreScreenshot(GameObject modelPrefab, int topScore, System.Action<Texture2D> callback)
	{
		callback(Capture(modelPrefab, "Top score: " + topScore));
	}

	Texture2D Capture(GameObject modelPrefab, string caption)
	{
		GameObject model = modelSpot.gameObject.AddChild(modelPrefab);

		screenshot = new Texture2D(Screen.width / 2, Screen.height / 2);
		screenshot.name = caption;

		Destroy(model);
		return screenshot;
	}
}
