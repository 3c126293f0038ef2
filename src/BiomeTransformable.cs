/*
 * Base for theme-driven objects: each time it is enabled it passes the theme manager's current
 * biome and prop set through two virtual setters, which the subclasses here override and finish by
 * calling base.
 */
using UnityEngine;

public class BiomeTransformable : MonoBehaviour {
    public BiomeType        CurrentBiome { get; set; }
    public DecorativePropType   CurrentPropType { get; set; }

    void OnEnable() {
        SetBiome(MonoSingleton<ThemeManager>.Instance.CurrentBiome);
        SetPropType(MonoSingleton<ThemeManager>.Instance.CurrentPropSet);
    }

    virtual protected void SetBiome(BiomeType biome) {
        CurrentBiome = biome;
    }

    virtual protected void SetPropType(DecorativePropType propType) {
        CurrentPropType = propType;
    }
}
