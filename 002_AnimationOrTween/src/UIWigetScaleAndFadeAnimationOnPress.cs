/*
 * Repeats a pop-and-fade effect on a widget for as long as it is held down. OnPress(true) resets
 * the widget and clears the delay so the next Update starts the effect, and OnPress(false) stops
 * the repeat and hides it. Update measures real elapsed time from Environment.TickCount, runs the
 * fade and scale phases, and while held restarts the effect after each one-second wait through
 * StartClickEffect.
 */
using UnityEngine;

public class UIWigetScaleAndFadeAnimationOnPress : MonoBehaviour 
{
	public	UIWidget		m_pTarget;
    private eFadeState      m_eFadeState = eFadeState.UNVISIBLE;
	private	eScaleState		m_eScaleState = eScaleState.FIX;

    private float			m_fColorT;
	private float			m_fScaleT;
    /// <summary>
    /// True from a press until its release; only while it is set does Update restart the effect.
    /// </summary>
    private bool            m_IsContiue;
	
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
    /// <summary>
    /// Millisecond TickCount readings from the current and previous Update, used to turn frame gaps
    /// into seconds.
    /// </summary>
    private int m_iPrevMSec;
    private int m_iCurrMSec;
    /// <summary>
    /// Seconds left before the next effect while held; it counts down only while no effect is
    /// playing.
    /// </summary>
    private float fDelaySec;

    private void Awake()
    {
        if (null == m_pTarget) 
		{
            // Builds the object's hierarchy path, root first, for the error, e.g.
            // Root->Panel->Button.
            string temp = base.gameObject.name;
            Transform pTform = base.gameObject.transform;
            while (null != pTform.parent)
            {
                temp = pTform.parent.name + "->" + temp;
                pTform = pTform.parent;
            }
			Debug.LogError(temp);
            // OnEnable then turns the component off.
            return;
        }

        m_OriginStartScale = m_pTarget.gameObject.transform.localScale;
        m_OriginEndScale = m_OriginStartScale * m_EndScaleRate;
        m_ScaleT = m_OriginStartScale;

        m_fColorT = 0f;
        m_fScaleT = 0f;
        m_IsContiue = false;
    }

    private void Start()
    {
        // Seeding both readings keeps the first Update's span near zero instead of the whole
        // TickCount.
        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    private void OnEnable() 
	{
        if (null == m_pTarget) 
		{
            enabled = false;
            return;
        }

        m_ScaleT.x = m_OriginStartScale.x * m_StartScaleRate;
        m_ScaleT.y = m_OriginStartScale.y * m_StartScaleRate;

        m_pTarget.gameObject.transform.localScale = m_ScaleT;

        // Alpha starts at 0 and both states are idle, so nothing shows until a press, though x and
        // y are preset to the start rate.
        m_pTarget.alpha = 0f;
        m_fColorT = 0f;
        m_fScaleT = 0f;

        m_eFadeState = eFadeState.UNVISIBLE;
        m_eScaleState = eScaleState.FIX;
        m_IsContiue = false;
    }
    void OnPress(bool isPressed)
    {
        // A missing target turns the component off in OnEnable, so this check also keeps the
        // handler away from a null widget.
        if (enabled)
        {
            if(isPressed)
            {
                m_pTarget.transform.localScale = m_OriginStartScale;

                m_eFadeState = eFadeState.UNVISIBLE;
                m_eScaleState = eScaleState.FIX;

                m_pTarget.alpha = 0f;
                m_fColorT = 0f;
                m_fScaleT = 0f;
                // The delay left from an earlier press is cleared, so the first effect starts at
                // once on each press.
                fDelaySec = 0f;
                m_IsContiue = true;
            }
            else
            {
                // Release stops the repeat and hides the widget by alpha; the scale is left as it
                // was.
                m_eFadeState = eFadeState.UNVISIBLE;
                m_eScaleState = eScaleState.FIX;

                m_fColorT = 0f;
                m_fScaleT = 0f;

                m_pTarget.alpha = 0f;
                m_IsContiue = false;
            }
        }
    }

    void OnClick()
    {
    }
    /// <summary>
    /// Has no enabled or null check of its own, so m_pTarget must be set. It leaves the fade in OUT
    /// and scale in BIG, with alpha at m_StartAlpha and x and y at the start rate.
    /// </summary>
    public void StartClickEffect()
    {
        // Start Click Action

        m_pTarget.transform.localScale = m_OriginStartScale;

        m_eFadeState = eFadeState.UNVISIBLE;
        m_eScaleState = eScaleState.FIX;

        m_pTarget.alpha = 0f;

        m_fColorT = 0f;
        m_fScaleT = 0f;

        m_eFadeState = eFadeState.OUT;
        m_eScaleState = eScaleState.BIG;

        m_ScaleT = m_OriginStartScale;

        m_pTarget.alpha = m_StartAlpha;

        Vector3 tmpStartScale = m_OriginStartScale;
        tmpStartScale.x = tmpStartScale.x * m_StartScaleRate;
        tmpStartScale.y = tmpStartScale.y * m_StartScaleRate;

        m_pTarget.transform.localScale = tmpStartScale;

        m_fColorT = 0f;
        m_fScaleT = 0f;
    }
    private void Update()
    {
        m_iCurrMSec = System.Environment.TickCount;
        // Elapsed seconds since the last Update, e.g. readings of 1000 and 1016 give 0.016; int
        // subtraction wraps in unchecked C#, so the gap stays right across TickCount rollover.
        float fTimeSpan = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        if (m_eFadeState == eFadeState.UNVISIBLE) 
        {
            if (m_IsContiue)
            {
                fDelaySec -= fTimeSpan;
                if (fDelaySec <= 0)
                {
                    StartClickEffect();
                    // The delay only counts down in UNVISIBLE frames, so the 1-second wait starts
                    // after an effect ends; with default fade speeds of 2 the fade lasts 0.5 + 0.5
                    // s, making each cycle about 2 s.
                    fDelaySec = 1.0f;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
		
        switch (m_eFadeState) 
		{
        case eFadeState.OUT:
            {
                // 페이드 아웃 
                m_fColorT += fTimeSpan * m_FadeOutSpeed;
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
                // 페이드 인
                m_fColorT += fTimeSpan * m_FadeInSpeed;
                if (m_fColorT > 1f) 
				{
                    m_fColorT = 1f;
                }

                // Fades from m_EndAlpha to 0, then UNVISIBLE hands control back to the delay check
                // at the top of Update.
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

        // scale

        m_fScaleT += fTimeSpan * m_ScaleSpeed;
        // At speed 5 the scale step is five times the frame gap, so growth finishes in about 0.2
        // s.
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
