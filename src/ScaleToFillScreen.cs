/*
 * Stretches this object to cover the camera's view at start, and in the editor whenever update is
 * ticked, using the main camera if none is set.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ScaleToFillScreen : MonoBehaviour
{
	public Camera cam;
	Vector2 screenRes = Vector2.zero;
	public bool update = false;
	
	// Use this for initialization
	void Start ()
	{
		Scale ();
	}
	
	void OnDrawGizmos ()
	{	
		if(update)
		{
			Scale();
			update = false;	
		}
	}
	
	void Scale()
	{
		// cache
		screenRes.x = Screen.width;
		screenRes.y = Screen.height;

		if(cam == null)
		{
			cam = Camera.main;
		}
		
		if(cam.orthographic) // ortho cam
		{
			// orthographicSize is half the view height: size 5 on a 1920×1080 screen gives 10 by
			// about 17.8 units.
			float worldScreenHeight = cam.orthographicSize * 2;
			float worldScreenWidth = worldScreenHeight * Screen.width / Screen.height;

			gameObject.transform.localScale = new Vector3(worldScreenWidth,worldScreenHeight,1);
		}
		else // perspective cam
		{
			float dist = cam.farClipPlane - 5f;

			transform.position = cam.transform.position + cam.transform.forward * dist;
			// This is the frustum height at dist, 2·tan(fov/2)·dist, and the aspect ratio then
			// gives the width.
			float screenHeight = Mathf.Tan(cam.fieldOfView * 0.5F * Mathf.Deg2Rad) * dist * 2f;
			transform.localScale = new Vector3(screenHeight * cam.aspect, screenHeight, 1);
			
		}
	}
}
