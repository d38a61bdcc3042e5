/*
 * Applies one color to every SpriteRenderer on the object and its children, including inactive
 * ones and the caller itself.
 */
using UnityEngine;

public static class SpriteRendererExtension
{
    public static void SetColorWithChildren(this SpriteRenderer sRenderer, Color c)
    {
        var renderers = sRenderer.gameObject.GetComponentsInChildren<SpriteRenderer>(true);
        foreach (var renderer in renderers)
        {
            renderer.color = c;
        }
    }
}
