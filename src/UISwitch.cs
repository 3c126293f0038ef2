using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An on/off switch: State shows on or off, Switch flips it.
/// </summary>
public class UISwitch : MonoBehaviour
{
	public Text label;
	public string onText = "On";
	public string offText = "Off";

	bool _state;

	public bool State
	{
		get { return _state; }
		set
		{
			_state = value;
			label.text = value ? onText : offText;
		}
	}

	/// <summary>
	/// Flips the state and returns the new one.
	/// </summary>
	public bool Switch()
	{
		State = !State;
		return State;
	}
}
