/// <summary>
/// Input kinds: none, or a tap.
/// </summary>
public enum InputType
{
	None,
	Tap
}
