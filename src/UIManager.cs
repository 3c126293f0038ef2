using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens and closes the scene's views as a stack. A view that stacks with others opens over the
/// current one, which loses focus until it is back on top; any other view replaces all that is open.
/// </summary>
public static class UIManager
{
	static List<BaseView> _stack = new List<BaseView>();

	public static BaseView CurrentView
	{
		get
		{
			_stack.RemoveAll(v => v == null);
			return _stack.Count > 0 ? _stack[_stack.Count - 1] : null;
		}
	}

	/// <summary>
	/// Returns the scene's view of the type, shown; opening an open view shows it again.
	/// </summary>
	public static BaseView OpenView(Type viewType, float fadeTime = 0f)
	{
		BaseView view = FindView(viewType);
		if(view == null) return null;

		if(view == CurrentView)
		{
			view.Show();
			return view;
		}
		_stack.Remove(view);

		if(!view.stacksWithOthers)
		{
			BaseView[] open = _stack.ToArray();
			_stack.Clear();
			for(int i = open.Length - 1; i >= 0; i--)
			{
				open[i].Hide();
			}
		}
		else if(CurrentView != null)
		{
			CurrentView.OnLostFocus();
		}

		_stack.Add(view);
		view.Show();
		return view;
	}

	public static void CloseView(Type viewType)
	{
		BaseView view = _stack.Find(v => v != null && v.GetType() == viewType);
		if(view != null) CloseView(view);
	}

	/// <summary>
	/// Hides the view; when it was on top, the one under it gets the focus back.
	/// </summary>
	public static void CloseView(BaseView view, bool animated = true)
	{
		bool wasCurrent = view == CurrentView;
		_stack.Remove(view);
		view.Hide(animated);

		if(wasCurrent && CurrentView != null)
		{
			CurrentView.OnFocus();
		}
	}

	public static void CloseCurrentView(bool animated = true)
	{
		if(CurrentView != null) CloseView(CurrentView, animated);
	}

	/// <summary>
	/// The views' back buttons: closes the current view when it is one that opened over another.
	/// </summary>
	public static void Back()
	{
		if(CurrentView != null && CurrentView.stacksWithOthers) CloseCurrentView();
	}

	static BaseView FindView(Type viewType)
	{
		foreach(BaseView view in Resources.FindObjectsOfTypeAll<BaseView>())
		{
			if(view.GetType() == viewType) return view;
		}
		return null;
	}
}
