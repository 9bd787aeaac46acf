/*
 * Plays a fixed flicker on every UIWidget below this object when it is enabled, stepping all of
 * their alphas through a hard-coded table over 0.9 seconds. When the table ends it enables an
 * optional follow-up UITransformAnimation and disables itself. Disabling restores the alphas
 * recorded in Awake. Time comes from Environment.TickCount wall-clock milliseconds rather than
 * Unity's frame time.
 */
using UnityEngine;
using System.Collections;

public class UIIntroAnimation : MonoBehaviour 
{
	/// <summary>
	/// One entry per widget, at the same index as m_ArryWidget, so the two lists must stay in step.
	/// </summary>
	public class Elem
	{
		public float				m_fOriginalAlpha		= 1.0f;
		public float				m_fCurrAlpha			= 1.0f;	
	}
	
	
	/// <summary>
	/// Held disabled during the flicker and enabled only when it ends.
	/// </summary>
	public UITransformAnimation m_pTransformAniAfterExcute;
	
	/// <summary>
	/// GetComponentsInChildren with a type and no flag returns active widgets only; those inactive
	/// in Awake get no entry.
	/// </summary>
	private Component[]			m_ArryWidget;
	private ArrayList			m_tElem					= new ArrayList();
	private int					m_iPrevMSec;
	private int					m_iCurrMSec;
	private float				m_fAccumSec;
	
	
	void Awake()
	{
		m_ArryWidget			= gameObject.GetComponentsInChildren(typeof(UIWidget));
		if(null != m_ArryWidget)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget	= m_ArryWidget[i] as UIWidget;
				Elem pElem			= new Elem();
				m_tElem.Add(pElem);
				pElem.m_fOriginalAlpha = pWidget.alpha;
			}
		}	
		
		
		if(null != m_pTransformAniAfterExcute)
		{
			m_pTransformAniAfterExcute.enabled = false;
		}
	}
	
	void Start () {
		
		m_iCurrMSec					= System.Environment.TickCount;
		m_iPrevMSec					= m_iCurrMSec;
	}
	
	void OnEnable()
	{
		// Only the stored alpha is reset here; the widgets themselves change at the first Update.
		for(int i=0; i<m_ArryWidget.Length; i++)
		{
			Elem pElem				= m_tElem[i] as Elem;
			pElem.m_fCurrAlpha		= 0.0f;
		}	
		
		m_fAccumSec					= 0;
		// Resetting the previous tick makes the next frame measure from the moment of enabling
		// rather than from when the component last ran.
		m_iPrevMSec					= System.Environment.TickCount;
		if(null != m_pTransformAniAfterExcute)
		{
			m_pTransformAniAfterExcute.enabled = false;
		}
	}
	
	void OnDisable()
	{
		if(null != m_ArryWidget)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget	= m_ArryWidget[i] as UIWidget;
				Elem pElem			= m_tElem[i] as Elem;
				// This also runs when the flicker ends, because Update disables the component, so
				// widgets end at their original alphas, not at the final 1.0 step.
				pWidget.alpha = pElem.m_fOriginalAlpha;
			}
		}	
	}
	
	// Update is called once per frame
	void Update () {
		
		m_iCurrMSec					= System.Environment.TickCount;
		float fDifSec				= (m_iCurrMSec- m_iPrevMSec) / 1000.0f;
		m_iPrevMSec					= m_iCurrMSec;
		
		// A long frame skips steps: if the first Update comes 0.3 seconds after enabling, the
		// flicker starts at the 0.3 alpha step.
		m_fAccumSec					+= fDifSec;
		
		
		// Each band is an upper bound on elapsed seconds: 0.1 alpha to 0.1 s, off to 0.15 s, 0.8
		// to 0.2 s, 0.3 to 0.5 s, then brief flashes of 0.3 and 0.5 split by zeros, and full alpha
		// up to 0.9 s.
		if(m_fAccumSec <= 0.1f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.1f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.15f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}		
		}
		else if(m_fAccumSec <= 0.2f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.8f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}				
		}
		else if(m_fAccumSec <= 0.5f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.3f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.55f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}		
		}
		else if(m_fAccumSec <= 0.6f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.3f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}				
		}
		else if(m_fAccumSec <= 0.65f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.7f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.5f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}						
		}
		else if(m_fAccumSec <= 0.75f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.8f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.5f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.85f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 0.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else if(m_fAccumSec <= 0.9f)
		{
			for(int i=0; i<m_ArryWidget.Length; i++)
			{
				UIWidget pWidget		= m_ArryWidget[i] as UIWidget;
				Elem pElem				= m_tElem[i] as Elem;
				pElem.m_fCurrAlpha		= 1.0f;
				pWidget.alpha			= pElem.m_fCurrAlpha;
			}			
		}
		else
		{
			if(null != m_pTransformAniAfterExcute)
			{
				m_pTransformAniAfterExcute.enabled = true;
			}
			
			enabled					= false;		
		}
	}
}
