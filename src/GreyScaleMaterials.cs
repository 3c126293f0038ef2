/*
 * Turns every coloured material under this object grey at Start and stores the original colours so
 * that ResetToOriginalColors can restore them.
 */
using UnityEngine;
using System.Collections.Generic;

public class GreyScaleMaterials : MonoBehaviour
{
	Renderer[] _renderers;
	Dictionary<Material, Color> _originalColors = new Dictionary<Material, Color>();

	void Start()
	{
		_renderers = GetComponentsInChildren<Renderer>(true);
		SetGreyScale();
	}

	void SetGreyScale()
	{
		_originalColors.Clear();

		Color col;
		float grey;

		foreach(Renderer ren in _renderers)
		{
			// Renderer.materials hands back per-renderer material instances, so shared materials
			// stay untouched.
			foreach(Material mat in ren.materials)
			{
				if(mat.HasProperty("_Color"))
				{
					col = mat.color;
					_originalColors.Add(mat, col);

					// Red, green and blue all take the colour's grayscale value; alpha stays
					// unchanged.
					grey = col.grayscale;
					col.r = grey;
					col.g = grey;
					col.b = grey;

					mat.color = col;
				}
			}
		}
	}

	public void ResetToOriginalColors()
	{
		foreach(Material mat in _originalColors.Keys)
		{
			mat.color = (_originalColors[mat]);
		}
	}
}
