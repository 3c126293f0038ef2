/*
 * Picks a random biome and decorative prop set each time a game ends, and looks up the materials
 * or prop variant for a given biome or type. The two Serializable classes pair each enum value
 * with its assets.
 */
using UnityEngine;

[System.Serializable]
public class BiomeMaterialSet
{
	public BiomeType biome;
	public Material segmentTopMaterial;
	public Material segmentBottomMaterial;
	public Material segmentFluidMaterial;
	public Material segmentBridgeMaterial;
}

[System.Serializable]
public class DecorationPropSet
{
	public DecorativePropType type;
	public GameObject logVariant;
}

/// <summary>
/// Holds the biomes and prop sets; each game that ends picks the theme of the next one.
/// </summary>
public class ThemeManager : MonoSingleton<ThemeManager>
{
	public BiomeMaterialSet[] biomeMaterialSets = new BiomeMaterialSet[0];
	public DecorationPropSet[] decorationPropSets = new DecorationPropSet[0];

	public BiomeType CurrentBiome { get; private set; }
	public DecorativePropType CurrentPropSet { get; private set; }

	void Start()
	{
		GameManager.OnGameEnd += PickTheme;
	}

	void OnDestroy()
	{
		GameManager.OnGameEnd -= PickTheme;
	}

	void PickTheme()
	{
		// The length checks keep PickRandom off an empty array. With no sets, the current value
		// stays as it was.
		if(biomeMaterialSets.Length > 0) CurrentBiome = biomeMaterialSets.PickRandom().biome;
		if(decorationPropSets.Length > 0) CurrentPropSet = decorationPropSets.PickRandom().type;
	}

	public BiomeMaterialSet GetBiomeMaterialSet(BiomeType biome)
	{
		// An unmatched biome yields a new set whose materials are all null, rather than null
		// itself.
		return System.Array.Find(biomeMaterialSets, set => set.biome == biome) ?? new BiomeMaterialSet();
	}

	public DecorationPropSet GetDecorationPropSet(DecorativePropType type)
	{
		return System.Array.Find(decorationPropSets, set => set.type == type) ?? new DecorationPropSet();
	}
}
