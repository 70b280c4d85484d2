/*
 * Base for UI effects that swap the material on an Image or a SpriteRenderer. On enable, it
 * remembers the current material and applies m_sharedMaterial if one is set. Otherwise it applies
 * a private material built once from m_shader, which subclasses set up in SetupTempMaterial. On
 * disable, the remembered material is restored, and the private material is destroyed with the
 * component. The PropertyChanged helpers let subclasses copy a new value and learn whether it
 * differed.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public abstract class _2dxFX_BehaviourBase : UIBehaviour
{
	[HideInInspector]
	public _2dxFX_RenderType m_renderType = _2dxFX_RenderType.UGUI_Image;
	[HideInInspector]
	public bool m_authority = true;
	[HideInInspector]
	public Image m_image;
	[HideInInspector]
	public SpriteRenderer m_spriteRenderer;
    [HideInInspector]
    public Material m_sharedMaterial;
	[HideInInspector]
	public Shader m_shader;
	private Material m_defaultMaterial;
	private Material m_tempMaterial;

	public abstract string shader{ get; }
	public Material sharedMaterial{ get { return m_sharedMaterial; } }
	/// <summary>
	/// Routes reads and writes to the sprite renderer's shared material or the Image's material
	/// according to m_renderType; other render types throw.
	/// </summary>
	protected Material renderMaterial{ 
		get{
			switch (m_renderType) {
			case _2dxFX_RenderType.SpriteRenderer:
				return m_spriteRenderer.sharedMaterial;
			case _2dxFX_RenderType.UGUI_Image:
				return m_image.material;
			default:
				throw new UnityException ("m_renderType");
			}
		} 
		set {
			switch (m_renderType) {
			case _2dxFX_RenderType.SpriteRenderer:
				m_spriteRenderer.sharedMaterial = value;
				break;
			case _2dxFX_RenderType.UGUI_Image:
				m_image.material = value;
				break;
			default:
				throw new UnityException ("m_renderType");
			}
		}
	}

    /// <summary>
    /// Called once, right after the private material is created.
    /// </summary>
    protected virtual void SetupTempMaterial (Material mat)
    {
    }

	protected override void OnEnable()
	{
		base.OnEnable ();
		// Must be read before the material is replaced, so OnDisable can put it back.
		m_defaultMaterial = renderMaterial;
        if( m_sharedMaterial ){
            if( m_tempMaterial ){
                // A shared material takes priority, so any private material left from an earlier
                // enable is destroyed.
                DestroyImmediate (m_tempMaterial);
            }
        } else {
			if (m_tempMaterial == null) {
				// Created only when none exists, so it is reused across enable and disable cycles.
				m_tempMaterial = new Material (m_shader);
				SetupTempMaterial (m_tempMaterial);
			}
        }
        renderMaterial = m_sharedMaterial != null ? m_sharedMaterial : m_tempMaterial;
	}
	protected override void OnDisable()
	{
		base.OnDisable ();
		renderMaterial = m_defaultMaterial;
		m_defaultMaterial = null;
	}

	protected override void OnDestroy ()
	{
		base.OnDestroy ();
		if (m_tempMaterial) {
			DestroyImmediate (m_tempMaterial);
		}
	}
		
	protected static bool PropertyChanged<T>( ref T value, ref T next) where T : struct
	{
        // Returns true and copies next into value only when they differ; next itself is not
        // changed.
        if (value.Equals(next)) return false;

        value = next;
        return true;
    }

    protected static bool PropertyChanged(ref float value, ref float next)
    {
        // Approximately treats floats within a tiny tolerance as equal, so 1.0 and 1.0000001 count
        // as unchanged and value is left as it is.
        if (Mathf.Approximately(value, next)) return false;

        value = next;
        return true;
    }
}
