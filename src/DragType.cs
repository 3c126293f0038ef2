/// <summary>
/// Direction of one drag step, picked by InputManager's dominant axis.
/// </summary>
public enum DragType
{
	Left,
	Right,
	Up,
	Down
}
