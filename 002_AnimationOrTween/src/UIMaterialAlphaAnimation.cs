/*
 * Fades the materials of child UIWidgets from transparent to opaque when enabled, then disables
 * itself. Only materials using one of two named shaders are collected; for the packed shader the
 * alpha goes in its _Alpha float, for the other in the alpha of _Color. Time is measured with
 * Environment.TickCount.
 */
using UnityEngine;
using System.Collections;

public class UIMaterialAlphaAnimation : MonoBehaviour
{
	/// <summary>
	/// Alpha gained per second: at 10 a fade from 0 to 1 takes 0.1 seconds, about seven frames of
	/// 16 ms.
	/// </summary>
	public float			scale_speed		= 10.0f;
	
	private	ArrayList		m_tTransparentColoredAlpha_Packed = new ArrayList();
	private	ArrayList		m_tTransparentColoredAlpha = new ArrayList();
		
	private	float			m_fAlphaFactor	= 0.0f;
	
	int						m_iCurrMSec;
	int						m_iPrevMSec;
	
	void Start () {
		
		Component[] pArryWidget = gameObject.GetComponentsInChildren(typeof(UIWidget));
		if(null != pArryWidget)
		{
			for(int i=0; i<pArryWidget.Length; i++)
			{
				UIWidget pWidget = pArryWidget[i] as UIWidget;
				if(pWidget.material.shader.name.Equals("Unlit/Transparent Colored Alpha (Packed)"))
				{
					m_tTransparentColoredAlpha_Packed.Add(pWidget.material);
				}
				else if(pWidget.material.shader.name.Equals("Unlit/Transparent Colored Alpha"))
				{
					m_tTransparentColoredAlpha.Add(pWidget.material);
				}
			}
		}
		
		// The first OnEnable ran before the lists were filled, so the start at zero alpha is
		// applied here.
		ChangeAlpha(0.0f);
		
		m_iCurrMSec				= System.Environment.TickCount;
		m_iPrevMSec				= m_iCurrMSec;
	}
	
	
	public void ChangeAlpha(float fAlpha)
	{ 
		for(int i=0; i<m_tTransparentColoredAlpha_Packed.Count; i++)
		{
			Material pMat = m_tTransparentColoredAlpha_Packed[i] as Material;
			pMat.SetFloat("_Alpha", fAlpha);
		}
		
		for(int i=0; i<m_tTransparentColoredAlpha.Count; i++)
		{
			Material pMat = m_tTransparentColoredAlpha[i] as Material;
			Color pColor = pMat.GetColor("_Color");
			pColor.a = fAlpha;
			pMat.SetColor("_Color", pColor);	
		}
	}
	
	void OnEnable()
	{
		m_fAlphaFactor = 0.0f;
		m_iPrevMSec = System.Environment.TickCount;
		ChangeAlpha(m_fAlphaFactor);
	}
	
	void OnDisable()
	{
		// Any disable, early or at the end of the fade, leaves the materials fully opaque.
		ChangeAlpha(1.0f);
	}
	
	void Update()
	{
		m_iCurrMSec					= System.Environment.TickCount;
		float fDifSec				= (m_iCurrMSec- m_iPrevMSec) / 1000.0f;
		m_iPrevMSec					= m_iCurrMSec;
	
		m_fAlphaFactor += fDifSec * scale_speed;
		// Clamping at 1 makes the last step land on exactly full alpha before the component
		// disables itself.
		if(m_fAlphaFactor >= 1.0f)
		{
			m_fAlphaFactor = 1.0f;
		}
		
		ChangeAlpha(m_fAlphaFactor);
		
		if(m_fAlphaFactor >= 1.0f)
		{
			enabled = false;
		}
	}
}
