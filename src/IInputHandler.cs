/*
 * Callbacks InputManager sends to registered handlers for pointer input.
 */
using UnityEngine;

public interface IInputHandler
{
	void OnPress(Vector2 pos);
	void OnTap(Vector2 pos);
	void OnDrag(DragType type);
	void OnDragEnded();
}
