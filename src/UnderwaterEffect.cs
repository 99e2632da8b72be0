/*
 * Applies the assigned material as a full-screen pass to every rendered camera image.
 */
using UnityEngine;

[ExecuteInEditMode]
[ImageEffectAllowedInSceneView]

public class UnderwaterEffect : MonoBehaviour
{
    public Material mat;

    void OnRenderImage(RenderTexture source, RenderTexture destination)
    {
        Graphics.Blit(source, destination, mat);
    }
}
