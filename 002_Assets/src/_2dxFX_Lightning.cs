/*
 * Drives a lightning sprite shader from the component's inspector values. It also passes a
 * secondary texture when the temporary material is set up.
 */
using UnityEngine;

[AddComponentMenu("2DxFX/Standard/Lightning")]
public class _2dxFX_Lightning : _2dxFX_BehaviourBase {
	override public string shader { get { return "2DxFX/Standard/Lightning"; } }
	[HideInInspector][Range(0,1)] public float m_Alpha = 1.0f;
	[HideInInspector][Range(16,256)] public float m_Speed = 64.0f;
	[HideInInspector][Range(0,2)] public float m_Intensity = 1.0f;
	[HideInInspector] public Texture2D m_Texture;
	/// <summary>
	/// These are passed with the live fields to PropertyChanged, which decides whether each
	/// SetFloat below runs.
	/// </summary>
	float m_prevAlpha;
	float m_prevSpeed;
	float m_prevIntensity;
    protected override void SetupTempMaterial( Material mat )
    {
        base.SetupTempMaterial(mat);
        mat.SetTexture("_MainTex2",(Texture)m_Texture);
    }
	void Update()
	{
		if(!m_authority)return;
		Material m = renderMaterial;
		// Alpha is sent inverted: m_Alpha 1 sends 0, and m_Alpha 0.25 sends 0.75.
		if(PropertyChanged(ref m_prevAlpha,ref m_Alpha))m.SetFloat("_Alpha",1.0f-m_Alpha);
		if(PropertyChanged(ref m_prevSpeed,ref m_Speed))m.SetFloat("_Speed",m_Speed);
		if(PropertyChanged(ref m_prevIntensity,ref m_Intensity))m.SetFloat("_Intensity",m_Intensity);
	}
}
