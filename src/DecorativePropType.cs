/// <summary>
/// Log prop kinds, each with its own decoration set.
/// </summary>
public enum DecorativePropType
{
	Oak,
	Birch
}
