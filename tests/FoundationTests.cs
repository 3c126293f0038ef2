/*
 * Checks the app's groundwork through the Scene host: prefs saved on a pause and read back in a
 * new scene, the view stack handing focus back as views over it close, and the input manager
 * forwarding press, tap and drag to a handler exactly once. Scene.Start returns a folder that a
 * later Scene.Start(folder) reopens, so saved data carries across scenes.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FoundationTests
{
	/// <summary>
	/// Records each callback by name so a test can check both order and count.
	/// </summary>
	class Handler : IInputHandler
	{
		public List<string> calls = new List<string>();

		public void OnPress(Vector2 pos) { calls.Add("press"); }
		public void OnTap(Vector2 pos) { calls.Add("tap"); }
		public void OnDrag(DragType type) { calls.Add("drag " + type); }
		public void OnDragEnded() { calls.Add("drag ended"); }
	}

	[Fact]
	public void PrefsAreSavedWhenTheAppPausesAndReadBackInANewScene()
	{
		string folder = Scene.Start();
		Prefs.Set("answer", 42);
		Scene.Do("background");

		Scene.Start(folder);

		Assert.Equal(42, Prefs.Get("answer", 0));
	}

	[Fact]
	public void AViewOverAnotherTakesTheFocusAndClosingGivesItBack()
	{
		Scene.Start();

		Scene.Do("press PreGameView OnSettingsButtonPress");
		Assert.Same(SettingsView.FindObjectOfType<SettingsView>(), UIManager.CurrentView);
		Assert.False(Scene.IsOpen<PreGameView>());

		AlertView.ShowMessage("over settings");
		Scene.Do("wait 0.1");
		Assert.IsType<AlertView>(UIManager.CurrentView);
		Assert.True(Scene.IsOpen<SettingsView>());

		UIManager.CloseCurrentView();
		// Closing the alert and then settings, with a short wait, must leave the pre-game view
		// open and holding the focus again.
		Scene.Do("press SettingsView OnBackButtonPress", "wait 0.1");

		Assert.False(Scene.IsOpen<AlertView>());
		Assert.False(Scene.IsOpen<SettingsView>());
		Assert.IsType<PreGameView>(UIManager.CurrentView);
		Assert.True(Scene.IsOpen<PreGameView>());
	}

	[Fact]
	public void PressTapAndDragReachARegisteredHandlerOnce()
	{
		Scene.Start();
		var handler = new Handler();
		InputManager.Instance.Register(handler);
		// Registering the same handler twice must still give one call per event, as the asserted
		// lists show.
		InputManager.Instance.Register(handler);

		Scene.Do("tap");
		Assert.Equal(new[] { "press", "tap" }, handler.calls);

		handler.calls.Clear();
		// A leftward drag of 300 starts with a press, reports a Left drag and ends with drag
		// ended, and gives no tap.
		Scene.Do("drag -300");
		Assert.Equal("press", handler.calls[0]);
		Assert.Contains("drag Left", handler.calls);
		Assert.Equal("drag ended", handler.calls[handler.calls.Count - 1]);
		Assert.DoesNotContain("tap", handler.calls);

		InputManager.Instance.Unregister(handler);
		handler.calls.Clear();
		Scene.Do("tap");
		Assert.Empty(handler.calls);
	}
}
