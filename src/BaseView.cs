/*
 * The base for UI views: showing and hiding toggle the GameObject, and when registerForInput is
 * set, the view also registers or unregisters with InputManager. Losing focus only unregisters
 * input and leaves the view visible. The empty input handlers are meant to be overridden by
 * subclasses.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class BaseView : MonoBehaviour, IInputHandler
{
	public bool stacksWithOthers = false;
	public bool registerForInput = false;

	public virtual void Show()
	{
		this.gameObject.SetActive(true);
		if(registerForInput) MonoSingleton<InputManager>.Instance.Register(this);
	}

	public virtual void Hide(bool animated = true)
	{
		this.gameObject.SetActive(false);
		if(registerForInput) MonoSingleton<InputManager>.Instance.Unregister(this);
	}

	public virtual void OnFocus()
	{
		if(!gameObject.activeSelf) gameObject.SetActive(true);
		if(registerForInput) MonoSingleton<InputManager>.Instance.Register(this);
	}

	public virtual void OnLostFocus()
	{
		if(registerForInput) MonoSingleton<InputManager>.Instance.Unregister(this);
	}

	// Input Actions
	public virtual void OnPress(Vector2 pos)
	{

	}

	public virtual void OnTap(Vector2 pos)
	{

	}

	public virtual void OnDrag(DragType type)
	{

	}

	public virtual void OnDragEnded()
	{
		
	}
}
