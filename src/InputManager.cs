/*
 * The press is reported at once; moving dragDistance or more from the press point turns the hold
 * into a drag; a release that was no drag is a tap only if held at most maxTapTime of real time,
 * which ignores the time scale.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the pointer each frame and hands presses, taps and drags to the registered handlers, none
/// while the game is paused.
/// </summary>
public class InputManager : MonoSingleton<InputManager>
{
	public float maxTapTime = 0.3f;
	public float dragDistance = 30f;

	List<IInputHandler> _handlers = new List<IInputHandler>();
	Vector2 _pressPosition;
	Vector2 _lastPosition;
	float _pressTime;
	bool _dragging;

	public void Register(IInputHandler handler)
	{
		if(!_handlers.Contains(handler)) _handlers.Add(handler);
	}

	public void Unregister(IInputHandler handler)
	{
		_handlers.Remove(handler);
	}

	void Update()
	{
		if(MonoSingleton<GameManager>.Instance.Paused) return;

		Vector2 position = Input.mousePosition;

		if(Input.GetMouseButtonDown(0))
		{
			_pressPosition = _lastPosition = position;
			_pressTime = Time.realtimeSinceStartup;
			_dragging = false;
			// Handlers are called on a copy of the list so they can register or unregister during
			// the call.
			foreach(IInputHandler handler in _handlers.ToArray()) handler.OnPress(position);
		}
		else if(Input.GetMouseButton(0))
		{
			if(!_dragging && (position - _pressPosition).magnitude >= dragDistance) _dragging = true;

			if(_dragging && position != _lastPosition)
			{
				Vector2 delta = position - _lastPosition;
				// The larger axis of this frame's movement decides and ties go sideways, e.g. a
				// delta of (5, -5) gives Right.
				DragType type = Mathf.Abs(delta.x) >= Mathf.Abs(delta.y) ? (delta.x < 0 ? DragType.Left : DragType.Right) : (delta.y < 0 ? DragType.Down : DragType.Up);
				foreach(IInputHandler handler in _handlers.ToArray()) handler.OnDrag(type);
			}
			_lastPosition = position;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			if(_dragging)
			{
				foreach(IInputHandler handler in _handlers.ToArray()) handler.OnDragEnded();
			}
			else if(Time.realtimeSinceStartup - _pressTime <= maxTapTime)
			{
				foreach(IInputHandler handler in _handlers.ToArray()) handler.OnTap(position);
			}
			_dragging = false;
		}
	}
}
