/*
 * Passes speech bubble show and animated hide requests on to the assigned SpeechBubble.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverlayView : BaseView
{
	public SpeechBubble speechBubble;

	public void ShowSpeechBubble(GameObject target,string message)
	{
		speechBubble.ShowText(target,message);
	}

	public void HideSpeechBubble()
	{
		speechBubble.Hide(true);		
	}
}
