/*
 * Re-skins this object's renderer for a biome by swapping each material slot whose material name
 * matches one of four cliff keys for the matching material in that biome's set from the theme
 * manager. Slots with other names, or whose replacement in the set is null, keep their current
 * material. The base class calls this from OnEnable, and the comparison against CurrentBiome runs
 * before the base setter records the new value.
 */
using UnityEngine;

// Re-Theme platformMaterial with appropriate themeMaterial defined for a given Biome.
[RequireComponent(typeof(Renderer))]
public class BiomeMaterial : BiomeTransformable {
    private const string CLIFF_BOTTOM = "CLIFF_BOTTOM";
    private const string CLIFF_TOP = "CLIFF_TOP";
    private const string CLIFF_RIVER = "CLIFF_RIVER";
    private const string CLIFF_BRIDGE = "CLIFF_BRIDGE";

    private Renderer _renderer;

    void Awake() {
        _renderer = GetComponent<Renderer>();
    }

    /// <summary>
    /// Skips the swap when the biome is unchanged, so re-enabling in the same biome does no
    /// material work.
    /// </summary>
    protected override void SetBiome(BiomeType biome) {
        if(biome != CurrentBiome) {
            var biomeMaterialSet = MonoSingleton<ThemeManager>.Instance.GetBiomeMaterialSet(biome);
            var materials        = _renderer.sharedMaterials;
            var newMaterials     = new Material[materials.Length];

            for(int i = 0, n = materials.Length; i < n; i++) {
                newMaterials[i] = materials[i];

                switch(materials[i].name) {
                case CLIFF_BOTTOM:
                    if(biomeMaterialSet.segmentBottomMaterial != null) {
                        newMaterials[i] = biomeMaterialSet.segmentBottomMaterial;
                    }
                    break;
                case CLIFF_TOP:
                    if(biomeMaterialSet.segmentTopMaterial != null) {
                        newMaterials[i] = biomeMaterialSet.segmentTopMaterial;
                    }
                    break;
                case CLIFF_RIVER:
                    if(biomeMaterialSet.segmentFluidMaterial != null) {
                        newMaterials[i] = biomeMaterialSet.segmentFluidMaterial;
                    }
                    break;
                case CLIFF_BRIDGE:
                    if(biomeMaterialSet.segmentBridgeMaterial != null) {
                        newMaterials[i] = biomeMaterialSet.segmentBridgeMaterial;
                    }
                    break;
                default:
                    break;
                }
            }

            // Slot order is kept, so material i still pairs with submesh i.
            _renderer.materials = newMaterials;
        }

        base.SetBiome(biome);
    }
}
