// Stand-in for the Unity engine's UI, events, event system and analytics (not Unity itself): widgets
// hold their state; the host presses buttons, types into fields and drags through them.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
	/// <summary>
	/// Keeps widget state in plain fields for tests: Button.Press runs pointer-down, then click
	/// handlers on the button's own object, then onClick, and setting InputField.text raises
	/// onValueChanged.
	/// </summary>
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		public List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) { listeners.Add(call); }

		public void Invoke()
		{
			foreach(UnityAction call in listeners.ToArray()) call();
		}
	}

	public class UnityEvent<T0>
	{
		public List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach(UnityAction<T0> call in listeners.ToArray()) call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 delta;
		public Vector2 position;
	}

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;

		public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha)
		{
			// Sets color at once; Unity's CrossFadeColor instead tweens the canvas renderer's
			// color over the duration and leaves this field unchanged.
			color = targetColor;
		}
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent
		{
		}

		public ButtonClickedEvent onClick = new ButtonClickedEvent();

		/// <summary>
		/// A tap on the button: pointer down and click reach its handlers, then onClick.
		/// </summary>
		public void Press()
		{
			var data = new PointerEventData { position = transform.position };
			foreach(IPointerDownHandler handler in GetComponents<IPointerDownHandler>()) handler.OnPointerDown(data);
			foreach(IPointerClickHandler handler in GetComponents<IPointerClickHandler>()) handler.OnPointerClick(data);
			onClick.Invoke();
		}

		T[] GetComponents<T>()
		{
			return Array.FindAll(gameObject.GetComponentsInChildren<T>(true), c => ((Component)(object)c).gameObject == gameObject);
		}
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string>
		{
		}

		public OnChangeEvent onValueChanged = new OnChangeEvent();
		string _text = string.Empty;

		public string text
		{
			get { return _text; }
			set
			{
				_text = value;
				onValueChanged.Invoke(value);
			}
		}
	}
}

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Console.WriteLine("Analytics: " + customEventName + " " + string.Join(", ", eventData));
		}
	}
}
