/*
 * Plays a one-shot pop effect on a widget each time the component is enabled: the widget jumps to
 * a larger scale and its alpha rises, then alpha fades to zero while the scale grows once more,
 * and finally the component turns itself off. Progress advances a fixed 1/30 per frame times a
 * speed, so timing follows frame count, not elapsed time.
 */
using UnityEngine;

public class UIWigetScaleAndFadeAnimationNoClick : MonoBehaviour 
{
	public	UIWidget		m_pTarget;
	private eFadeState      m_eFadeState = eFadeState.UNVISIBLE;
	private	eScaleState		m_eScaleState = eScaleState.FIX;

    private float			m_fColorT;
	private float			m_fScaleT;
	
	/// <summary>
	/// Scale rates multiply the widget's original scale, alphas are the fade endpoints, and speeds
	/// multiply the per-frame step.
	/// </summary>
	public	float			m_StartScaleRate = 1.3f;
	public	float			m_EndScaleRate = 1.6f;
	public	float			m_StartAlpha = 0.7f;
	public	float			m_EndAlpha = 0.9f;
    public  float           m_FadeInSpeed = 2f;
    public  float           m_FadeOutSpeed = 2f;
	public	float			m_ScaleSpeed = 5f;

    private Vector3			m_OriginStartScale = Vector3.one;
	private Vector3			m_OriginEndScale = Vector3.one;
    private Vector3		    m_ScaleT = Vector3.one;

    private void Awake()
    {
        if (null == m_pTarget) 
		{
            enabled = false;
            return;
        }

        m_OriginStartScale = m_pTarget.gameObject.transform.localScale;
        // The end scale multiplies every axis, so the grow phase ends at the original scale times
        // m_EndScaleRate, e.g. 1 to 1.6.
        m_OriginEndScale = m_OriginStartScale * m_EndScaleRate;
        m_ScaleT = m_OriginStartScale;

        m_fColorT = 0f;
        m_fScaleT = 0f;
    }

    private void OnEnable() 
	{
        if (null == m_pTarget) 
		{
            enabled = false;
            return;
        }

        m_eFadeState = eFadeState.OUT;
        m_eScaleState = eScaleState.BIG;

        // Starting from the original scale keeps z unchanged, since only x and y are enlarged
        // below.
        m_ScaleT  = m_OriginStartScale;

        m_pTarget.alpha = m_StartAlpha;

        m_ScaleT.x = m_OriginStartScale.x * m_StartScaleRate;
        m_ScaleT.y = m_OriginStartScale.y * m_StartScaleRate;

        m_pTarget.gameObject.transform.localScale = m_ScaleT;

        m_fColorT = 0f;
        m_fScaleT = 0f;
    }

    private void OnDisable() 
	{
        // A component without a target turns itself off too, with nothing to hide.
        if (null != m_pTarget)
        {
            m_pTarget.alpha = 0f;
        }
    }
	    
    private void Update() 
	{
        if (m_eFadeState == eFadeState.UNVISIBLE) 
		{
			// Reaching UNVISIBLE turns the component off, which runs OnDisable and zeroes alpha;
			// enabling it again replays the effect.
			enabled = false;
            return;
        }
		
        switch (m_eFadeState) 
		{
        case eFadeState.OUT:
            {
                // At the default speed of 2 each frame adds 1/15, so this phase takes about 15
                // frames, alpha rising from 0.7 to 0.9.
                m_fColorT += (1f / 30f) * m_FadeOutSpeed;
                if (m_fColorT > 1f) 
				{
                    m_fColorT = 1f;
                }

                float fAlpha = (1f - m_fColorT) * m_StartAlpha + m_fColorT * m_EndAlpha;
                m_pTarget.alpha = fAlpha;

                if (m_fColorT >= 1f) 
				{
                    m_eFadeState = eFadeState.IN;
                    m_fColorT = 0f;
                }
            }
            break;
        case eFadeState.IN:
            {
                m_fColorT += (1f / 30f) * m_FadeInSpeed;
                if (m_fColorT > 1f) 
				{
                    m_fColorT = 1f;
                }

                // The second phase fades from m_EndAlpha down to 0, then the state becomes
                // UNVISIBLE.
                float fAlpha = (1f - m_fColorT) * m_EndAlpha + m_fColorT * 0f;
                m_pTarget.alpha = fAlpha;

                if (m_fColorT >= 1f) 
				{
                    m_fColorT = 0f;
                    m_eFadeState = eFadeState.UNVISIBLE;
                }
            }
            break;
        }

        // Scale has its own progress: at the default speed of 5 each frame adds 1/6, so growth
        // from 1.3 to 1.6 times the original ends in about 6 frames, well before the fade.
        m_fScaleT += (1f / 30f) * m_ScaleSpeed;
        if (m_fScaleT > 1f) 
		{
            m_fScaleT = 1f;
        }

        switch (m_eScaleState) 
		{
        case eScaleState.BIG:
            {
                m_ScaleT.x = (1f - m_fScaleT) * m_OriginStartScale.x * m_StartScaleRate + m_fScaleT * m_OriginEndScale.x;
                m_ScaleT.y = (1f - m_fScaleT) * m_OriginStartScale.y * m_StartScaleRate + m_fScaleT * m_OriginEndScale.y;

                m_pTarget.gameObject.transform.localScale = m_ScaleT;

                if (m_fScaleT >= 1f) 
				{
                    m_eScaleState = eScaleState.FIX;
                    m_fScaleT = 0f; 
                }
            }
            break;
        case eScaleState.SMALL:
            {
                
            }
            break;
        case eScaleState.FIX:
            break;
        }
    }

    enum eFadeState
    {
        OUT,
        IN,
        UNVISIBLE,
    }

    enum eScaleState
    {
        BIG,
        SMALL,
        FIX,
    }
}
