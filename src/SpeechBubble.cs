using UnityEngine;
using UnityEngine.UI;

public class SpeechBubble : MonoBehaviour
{
	[SerializeField] 
	Text _speechText;

	Animation _animation;
	Transform _transform;
	FollowTransformUIObject _follow;

	void Awake()
	{
		_transform = transform;
		_animation = GetComponentInChildren<Animation>();
		_follow = GetComponent<FollowTransformUIObject>();

		// The bubble starts hidden until ShowText is called.
		Hide();
	}
	

	public void ShowText(GameObject target,string message)
	{
		// A hide still waiting from an animated Hide would hide this message.
		CancelInvoke("Hide");
		_speechText.text = message;
		_transform.gameObject.SetActive(true);

		//sets the target and begins following
		if (_follow != null) _follow.Follow(target.transform);
	}

	/// <summary>
	/// Animated hide does nothing when there is no Animation child; the bubble then stays visible.
	/// </summary>
	public void Hide(bool animated)
	{
		//hides, with or without an animation
		if (animated)
		{
			if (_animation)
			{
				_animation.Play("SpeechBubbleHide");
				// Invoke by name reaches the private parameterless Hide after the clip ends.
				Invoke("Hide",_animation["SpeechBubbleHide"].length);
			}
		}
		else
		{
			Hide();
		}
	}

	void Hide()
	{
		_transform.gameObject.SetActive(false);
	}
}
