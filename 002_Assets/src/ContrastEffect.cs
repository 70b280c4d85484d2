using UnityEngine;
 
[ExecuteInEditMode, RequireComponent(typeof(Camera))]
[AddComponentMenu("Contrast/Contrast")]
public class ContrastEffect : MonoBehaviour
{
    [SerializeField]
    private Material m_contrastMaterial = null;
    [SerializeField]
    private Shader m_contrastShader = null;
 
    [SerializeField, Range(0f, 2f)]
    private float m_contrast = 1.5f;
 
    /// <summary>
    /// Unity calls this after the camera renders; the blit draws src into dst through the contrast
    /// material.
    /// </summary>
    private void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        Graphics.Blit(src, dst, m_contrastMaterial);
    }
}
