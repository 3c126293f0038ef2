/*
 * Cycles an Image's sprite through a list at a fixed interval while the component is enabled,
 * starting from the sprite already shown if the list holds it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

[RequireComponent(typeof(Image))]
public class ImageAnimation : MonoBehaviour
{
    private Image _image;
    private int _currentIndex;

	public List<Sprite> images;
    public float swapInterval = 1f;	


    void Awake()
    {
        _image = GetComponent<Image>();
	    _currentIndex = 0;
        if(images.Contains(_image.sprite))
        {
            _currentIndex = images.IndexOf(_image.sprite);//Get the sprite index to change from
        }
    }
	
	void OnEnable () 
	{
        if(images.Count > 0)
        {
		    // The coroutine is started by name so that StopCoroutine with the same name in
		    // OnDisable can halt it; with an empty list it never starts.
		    StartCoroutine("Swap");
        }
	}

    void OnDisable()
    {
	    StopCoroutine("Swap");
    }
    
    IEnumerator Swap()
    {
		while(true)
		{           
            yield return new WaitForSeconds(swapInterval);
            // This wraps back to the first sprite: with 3 sprites, index 2 becomes 0.
            _currentIndex = (_currentIndex + 1) % images.Count;
            _image.sprite = images[_currentIndex]; 
		}
    }
}
