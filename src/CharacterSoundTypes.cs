/// <summary>
/// Kinds of runner sound; CharSounds gets one clip per kind.
/// </summary>
public enum CharacterSoundTypes
{
	Start,
	Turn,
	Jump,
	DeathFall,
	DeathCrush,
	DeathDrown
}
