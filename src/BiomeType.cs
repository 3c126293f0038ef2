/// <summary>
/// The three biomes, each given a material set in ThemeManager.
/// </summary>
public enum BiomeType
{
	Meadow,
	Desert,
	Snow
}
