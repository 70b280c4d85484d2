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
    /// material, made from the shader when none is assigned, with the current contrast.
    /// </summary>
    private void OnRenderImage(RenderTexture src, RenderTexture dst)
    {
        if (m_contrastMaterial == null)
            m_contrastMaterial = new Material(m_contrastShader);
        m_contrastMaterial.SetFloat("_Contrast", m_contrast);
        Graphics.Blit(src, dst, m_contrastMaterial);
    }
}
