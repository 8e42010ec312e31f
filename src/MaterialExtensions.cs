/*
 * Extension method copying another material's color and main texture onto this material.
 */
using UnityEngine;

public static class MaterialExtensions
{
    public static void setProperties(this Material material, Material otherMaterial)
    {
        material.color = otherMaterial.color;
        material.mainTexture = otherMaterial.mainTexture;
    }
}
