/*
 * Replaces this object's mesh and materials with those of the log variant object that the theme
 * manager's prop set holds for a prop type. It does nothing when the type is unchanged or the set
 * has no log variant, and the base setter then records the type.
 */
using UnityEngine;

// Re-Theme platformMaterial with appropriate log mesh variant defined for a given DecorativePropType.
[RequireComponent(typeof(MeshFilter))]
public class BiomeMesh : BiomeTransformable {
    private MeshFilter    _meshFilter;
    private MeshRenderer  _meshRenderer;

    void Awake() {
        _meshFilter     = GetComponent<MeshFilter>();
        _meshRenderer   = GetComponent<MeshRenderer>();
    }

    protected override void SetPropType(DecorativePropType propType) {
        if(propType != CurrentPropType) {
            var logObject = MonoSingleton<ThemeManager>.Instance.GetDecorationPropSet(propType).logVariant;

            if(logObject != null) {
                var logMeshRenderer = logObject.GetComponent<MeshRenderer>();
                var logMeshFilter   = logObject.GetComponent<MeshFilter>();

                _meshFilter.mesh            = logMeshFilter.sharedMesh;
                _meshRenderer.materials     = logMeshRenderer.sharedMaterials;
            }
        }

        base.SetPropType(propType);
    }
}
