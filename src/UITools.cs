using UnityEngine;
using UnityEngine.UI;

public static class UITools
{
	/// <summary>
	/// Finds a component of the given type on the transform or its parents.
	/// </summary>
	/// <returns>The component in parents.</returns>
	/// <param name="child">Child.</param>
	public static T FindComponentInParents<T>(Transform child) where T:Component
	{
		// We can't find a parent if passed transform is null.
		if(child == null)
		{
			return null;
		}
		
		T component = child.GetComponent<T>();	
		if(component != null)
		{
			return component;
		}
		
		// Walks up until a match or past the root, where the null check ends it.
		return FindComponentInParents<T>(child.parent);
	}
	
	public static float GetUIScaleFor(Transform target)
	{
		Canvas canvas = FindComponentInParents<Canvas>(target);
		if(canvas != null)
		{
			RectTransform cRect = canvas.GetComponent<RectTransform>();
			if(cRect != null)
			{
				// Only x is read, so a canvas scaled unevenly gives the x factor for all axes.
				return cRect.localScale.x;
			}
		}
		return 1f;
	}
	
	public static Vector3 ScaleRelativeToParentCanvas(this Transform target)
	{
		// Inverse of the canvas scale, so 0.5 gives 2 and the target keeps its world size.
		return Vector3.one * (1f / GetUIScaleFor(target));
	}
	
	public static void ResizeRelativeToParentCanvas(Transform target)
	{
		target.localScale = ScaleRelativeToParentCanvas(target);
	}
	
	public static bool IsInUI(GameObject go)
	{
		// NameToLayer returns -1 when no "UI" layer exists, so this is then always false.
		return go.layer == LayerMask.NameToLayer("UI");
	}
}
