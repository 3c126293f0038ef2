/*
 * Drives the game from text commands, one per line. Start points persistentDataPath at the save
 * folder, adds a SceneStart to build the scene, and runs a tenth of a second. Main then passes
 * each line to Execute until input ends or a line reads quit. Each action sets the pointer,
 * presses a button, types into a field or pauses the app, then steps the engine a frame so the
 * game reacts before the next command. Look reports the screen and clears the list of played
 * sounds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host: does the engine's part. It starts the scene with the game's start, runs frames, and
/// carries out typed commands as a player's phone would.
/// </summary>
public static class Host
{
	/// <summary>
	/// If set, Main uses this environment variable as the save folder; otherwise it uses a save
	/// folder under the working directory.
	/// </summary>
	public const string SaveFolderVariable = "RUNNER_SAVE_DIR";

	/// <summary>
	/// Integer halves of the screen size, taken once when the class is first used; tap and drag
	/// both start here.
	/// </summary>
	static readonly Vector2 ScreenCenter = new Vector2(Screen.width / 2, Screen.height / 2);

	public static void Start(string saveFolder)
	{
		// CreateDirectory leaves an existing folder alone, so restarting with the same folder
		// keeps earlier saves.
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		new GameObject("Start").AddComponent<SceneStart>();
		Engine.Run(0.1f);
	}

	public static int Main()
	{
		Start(Environment.GetEnvironmentVariable(SaveFolderVariable) ?? Path.Combine(Directory.GetCurrentDirectory(), "save"));

		string line;
		while((line = Console.ReadLine()) != null)
		{
			if(line.Trim() == "quit")
			{
				Engine.ApplicationQuit();
				break;
			}
			try
			{
				Console.Write(Execute(line));
			}
			catch(Exception e) when(e is FormatException || e is IndexOutOfRangeException)
			{
				// float.Parse throws FormatException on a bad number, and a missing argument
				// throws IndexOutOfRangeException; both print this, while other exceptions end
				// Main.
				Console.WriteLine("usage: wait SECONDS | tap | drag PIXELS | press VIEW METHOD | type VIEW FIELD TEXT | background | foreground | look | quit");
			}
		}
		return 0;
	}

	/// <summary>
	/// Carries out one command and returns what it prints.
	/// </summary>
	public static string Execute(string line)
	{
		// At most four words: the fourth keeps the rest of the line, spaces included, so 'type V F
		// hello world' types 'hello world'.
		string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
		if(words.Length == 0) return string.Empty;

		switch(words[0])
		{
		case "wait":
			// Invariant culture, so the decimal separator is always a dot, as in 'wait 1.5'.
			Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
			return string.Empty;
		case "tap":
			// Press and release fall in separate frames, so InputManager sees a button-down frame,
			// then a button-up frame it can count as a tap.
			Input.SetPointer(true, ScreenCenter);
			Engine.Step(Engine.FrameTime);
			Input.SetPointer(false, ScreenCenter);
			Engine.Step(Engine.FrameTime);
			return string.Empty;
		case "drag":
			return Drag(float.Parse(words[1], CultureInfo.InvariantCulture));
		case "press":
			return Press(words[1], words[2]);
		case "type":
			return Type(words[1], words[2], words.Length > 3 ? words[3] : string.Empty);
		case "background":
			Engine.ApplicationPause(true);
			Engine.Step(Engine.FrameTime);
			return string.Empty;
		case "foreground":
			Engine.ApplicationPause(false);
			Engine.Step(Engine.FrameTime);
			return string.Empty;
		case "look":
			return Look();
		default:
			return "unknown command: " + words[0] + "\n";
		}
	}

	/// <summary>
	/// FindObjectsOfTypeAll also returns inactive objects, so only views active in the hierarchy
	/// count; the match is on the exact class name.
	/// </summary>
	static BaseView OpenView(string name)
	{
		return Resources.FindObjectsOfTypeAll<BaseView>().FirstOrDefault(v => v.GetType().Name == name && v.gameObject.activeInHierarchy);
	}

	/// <summary>
	/// Taps the open view's button that calls the method.
	/// </summary>
	static string Press(string viewName, string method)
	{
		BaseView view = OpenView(viewName);
		if(view == null) return viewName + " is not open\n";

		// The button must be interactable and have an onClick listener with exactly this method
		// name.
		Button button = view.GetComponentsInChildren<Button>().FirstOrDefault(b => b.interactable && b.onClick.listeners.Any(l => l.Method.Name == method));
		if(button == null) return "no button of " + viewName + " calls " + method + " now\n";

		button.Press();
		Engine.Step(Engine.FrameTime);
		return string.Empty;
	}

	static string Type(string viewName, string fieldName, string text)
	{
		BaseView view = OpenView(viewName);
		var field = view != null ? view.GetType().GetField(fieldName) : null;
		if(field == null || !(field.GetValue(view) is InputField)) return "no input field " + fieldName + " in an open " + viewName + "\n";

		((InputField)field.GetValue(view)).text = text;
		Engine.Step(Engine.FrameTime);
		return string.Empty;
	}

	/// <summary>
	/// A finger moved sideways over the screen and held still before it lifts: the pointer for
	/// InputManager, and the drag events for the current view's handlers.
	/// </summary>
	static string Drag(float pixels)
	{
		// Ten moving frames and one still frame: drag 300 moves 30 pixels a frame, which already
		// reaches InputManager's default dragDistance of 30 on the first step.
		const int frames = 10;
		var handlers = UIManager.CurrentView != null ? UIManager.CurrentView.GetComponentsInChildren<MonoBehaviour>() : new MonoBehaviour[0];
		Vector2 position = ScreenCenter;
		var data = new PointerEventData { position = position };

		Input.SetPointer(true, position);
		foreach(IPointerDownHandler handler in handlers.OfType<IPointerDownHandler>()) handler.OnPointerDown(data);
		Engine.Step(Engine.FrameTime);

		// The finger stops for a frame before it lifts, so the list does not glide on.
		for(int i = 0; i <= frames; i++)
		{
			// The last pass has zero delta, so InputManager, which reports drags only on movement,
			// sends none that frame before the release.
			data.delta = new Vector2(i < frames ? pixels / frames : 0, 0);
			position += data.delta;
			data.position = position;
			Input.SetPointer(true, position);
			foreach(IDragHandler handler in handlers.OfType<IDragHandler>()) handler.OnDrag(data);
			Engine.Step(Engine.FrameTime);
		}

		Input.SetPointer(false, position);
		foreach(IEndDragHandler handler in handlers.OfType<IEndDragHandler>()) handler.OnEndDrag(data);
		Engine.Step(Engine.FrameTime);
		return string.Empty;
	}

	/// <summary>
	/// The screen: open views with their shown texts, score, gems, the runner, and what was heard
	/// since the last look.
	/// </summary>
	public static string Look()
	{
		var text = new StringBuilder();
		var views = Resources.FindObjectsOfTypeAll<BaseView>().Where(v => v.gameObject.activeInHierarchy).ToList();
		text.AppendLine("views: " + string.Join(", ", views.Select(v => v.GetType().Name + (v == UIManager.CurrentView ? " (current)" : ""))));

		foreach(BaseView view in views)
		{
			foreach(Text label in view.GetComponentsInChildren<Text>())
			{
				string name = label.transform.parent == view.transform ? label.name : label.transform.parent.name + "." + label.name;
				if(label.text.Length > 0) text.AppendLine("  " + view.GetType().Name + "." + name + ": " + label.text.Replace("\n", " "));
			}
			foreach(Button button in view.GetComponentsInChildren<Button>())
			{
				string calls = button.onClick.listeners.Count > 0 ? string.Join("/", button.onClick.listeners.Select(l => l.Method.Name)) : button.name + " (no action)";
				text.AppendLine("  " + view.GetType().Name + " button: " + calls + (button.interactable ? "" : " (disabled)"));
			}
		}

		text.AppendLine("score: " + ScoreManager.Instance.GameScore + "  top: " + ScoreManager.Instance.TopScore + "  gems: " + GemManager.Instance.Gems);

		GameManager game = GameManager.Instance;
		if(game.character != null)
		{
			Transform runner = game.character.transform;
			// Ready comes first; otherwise a living runner is paused or running, and a dead one is
			// dead whatever the pause flag.
			string state = game.GameReady ? "ready" : game.character.Alive ? (game.Paused ? "paused" : "running") : "dead";
			if(!runner.GetComponent<CharacterController>().isGrounded && game.character.Alive && !game.GameReady) state += ", in the air";
			if(game.character.deathExclamation.activeInHierarchy) state += ", an exclamation over its head";
			text.Append("runner: " + state + " at " + runner.position);

			Segment segment = runner.GetComponent<CharLifeCheck>().LastKnownSegment;
			if(segment != null && game.character.Alive)
			{
				// Offset along the segment's right axis: positive is right of its centre line,
				// e.g. -0.50 is half a unit left.
				float side = Vector3.Dot(runner.position - segment.transform.position, segment.transform.right);
				text.Append(" on " + segment.id + " going " + segment.Direction + ", its end " + segment.DistanceToEnd(runner.position).ToString("F2", CultureInfo.InvariantCulture) + " ahead, " + side.ToString("F2", CultureInfo.InvariantCulture) + " right of its middle");
			}
			text.AppendLine();
		}

		// Live instances carry the (Clone) suffix, so templates themselves are not listed.
		var effects = Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.name.EndsWith("Effect(Clone)")).Select(t => t.name.Replace("(Clone)", ""));
		if(effects.Any()) text.AppendLine("effects: " + string.Join(", ", effects));

		text.AppendLine("sounds: " + string.Join(", ", AudioSource.played));
		AudioSource.played.Clear();
		return text.ToString();
	}
}
