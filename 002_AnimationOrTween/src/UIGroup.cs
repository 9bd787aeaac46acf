/*
 * Five UI animation components, each timing itself from System.Environment.TickCount deltas in
 * milliseconds rather than Unity's frame time. UIScrollArrow fades a plus and a minus arrow
 * according to how far a scroll bar has moved. UITransformAnimation places an object at a start
 * pose worked out from the UI camera, eases rotation, slide and scale back toward the captured
 * pose, optionally adds a shrinking scale vibrato, then disables itself and enables the animations
 * chained after it. The two looping components run a byte phase as a triangle wave over alpha or
 * RGB. UIWigetScaleAndFadeAnimation plays a grow-and-fade effect on click.
 */
using UnityEngine;
using System;

/// <summary>
/// The plus arrow shows while the bar is near 0, the minus arrow shows near 1, and both show in
/// between; each arrow's alpha eases toward that state at one unit of phase per second.
/// </summary>
public class UIScrollArrow : MonoBehaviour
{
    public  UIScrollBar     m_ScrollBar;
    public  UIWidget        m_PlusArrow;
    public  UIWidget        m_MinusArrow;
    /// <summary>
    /// Alpha each arrow had at Awake, used as its full-visibility ceiling; stays 1.0 when the arrow
    /// is unassigned.
    /// </summary>
    private float           m_fOriginalPlusArrowAlpha   = 1.0f;
    private float           m_fOriginalMinusArrowAlpha  = 1.0f;

    /// <summary>
    /// Fade phases kept in 0..1 and turned into alpha through a quarter sine in Update.
    /// </summary>
    private float m_fPlusArrowT     = 0.0f;
    private float m_fMinusArrowT    = 0.0f;

    /// <summary>
    /// Millisecond tick readings; their difference gives the frame time in seconds.
    /// </summary>
    private int m_iPrevMSec = 0;
    private int m_iCurrMSec = 0;

    public UIWidget plusArrow
    {
        get { return m_PlusArrow; }
        // Only swaps the reference: the ceiling alpha captured in Awake is not re-read, so an
        // arrow assigned later fades up to the previous arrow's captured alpha, or 1.0.
        set
        {
            if (m_PlusArrow != value)
            {
                m_PlusArrow = value;
            }
        }
    }

    public UIWidget minusArrow
    {
        get { return m_MinusArrow; }
        set
        {
            if (m_MinusArrow != value)
            {
                m_MinusArrow = value;
            }
        }
    }   

	void Awake()
	{
        // Replaces any inspector-assigned scroll bar with the one on this same GameObject; if
        // there is none the field becomes null and Update disables the component.
        m_ScrollBar = gameObject.GetComponent(typeof(UIScrollBar)) as UIScrollBar;

        if (null != m_PlusArrow)
        {
            m_fOriginalPlusArrowAlpha = m_PlusArrow.alpha;
        }

        if (null != m_MinusArrow)
        {
            m_fOriginalMinusArrowAlpha = m_MinusArrow.alpha;
        }
	}

    void Start()
    {
        // Both readings start equal so the first Update measures only the time since Start.
        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    void OnEnable()
    {
        // Awake may have found no scroll bar, so OnEnable tries again each time the component is
        // enabled.
        if( null == m_ScrollBar )
        {
            m_ScrollBar = gameObject.GetComponent(typeof(UIScrollBar)) as UIScrollBar;
        }
        
        // Each enable gives the arrows back the full alpha captured at Awake, so an arrow faded
        // when it was disabled keeps its maximum.
        if (null != m_PlusArrow)
        {
            m_PlusArrow.alpha = m_fOriginalPlusArrowAlpha;
        }

        if (null != m_MinusArrow)
        {
            m_MinusArrow.alpha = m_fOriginalMinusArrowAlpha;
        }


        // Both arrows restart fully transparent and fade in over one second, timed from now.
        m_fPlusArrowT = 0.0f;
        m_fMinusArrowT = 0.0f;
        m_iPrevMSec = System.Environment.TickCount;
    }

    void Update()
    {
        // No scroll bar means nothing to track, so the component switches itself off instead of
        // checking again every frame.
        if (null == m_ScrollBar)
        {
            enabled = false;
            return;
        }

        m_iCurrMSec = System.Environment.TickCount;
        // Example: ticks 1000 then 1016 give dt = 0.016 s.
        float dt = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        // Near the start (0.01 or less) the plus arrow fades in and the minus arrow fades out;
        // near the end (0.99 or more) the reverse happens; anywhere else both fade in.
        if (m_ScrollBar.scrollValue <= 0.01f)
        {
            m_fPlusArrowT += dt;
            m_fMinusArrowT -= dt;
        }
        else if (m_ScrollBar.scrollValue >= 0.99f)
        {
            m_fPlusArrowT -= dt;
            m_fMinusArrowT += dt;
        }
        else
        {
            m_fPlusArrowT += dt;
            m_fMinusArrowT += dt;
        }


        // Clamping keeps each phase in 0..1, so an arrow that has been held at a limit for a long
        // time still needs only one second to change state.
        if (m_fPlusArrowT > 1.0f)
        {
            m_fPlusArrowT = 1.0f;
        }
        else if (m_fPlusArrowT < 0.0f)
        {
            m_fPlusArrowT = 0.0f;
        }


        if (m_fMinusArrowT > 1.0f)
        {
            m_fMinusArrowT = 1.0f;
        }
        else if (m_fMinusArrowT < 0.0f)
        {
            m_fMinusArrowT = 0.0f;
        }


        // Phase times pi/2 through sine gives an ease-out: phase 0.5 gives sin(pi/4) of about
        // 0.707, so an arrow with ceiling 1.0 is at 0.707 alpha halfway through.
        float PlusRate      = m_fPlusArrowT * Mathf.PI * 0.5f;
        float sine_by_plus  = Mathf.Sin(PlusRate);

        float MinusRate = m_fMinusArrowT * Mathf.PI * 0.5f;
        float sine_by_minus = Mathf.Sin(MinusRate);


        if (null != m_MinusArrow)
        {
            m_MinusArrow.alpha = m_fOriginalMinusArrowAlpha * sine_by_minus;
        }

        if (null != m_PlusArrow)
        {
            m_PlusArrow.alpha = m_fOriginalPlusArrowAlpha * sine_by_plus;
        }
    } 
}

/// <summary>
/// Runs up to three tracks at once (rotation, slide, scale), then an optional vibrato, then enables
/// the chained animations; a track whose action is ACTION_NOT counts as already finished.
/// </summary>
public class UITransformAnimation : MonoBehaviour
{
    public Camera UICamera; //인트로 애니메이션을 script에서 세팅할 때에는 아래 참조 값들을 비우고 Camera를 꼭 설정 할 것.

    /// <summary>
    /// Local axis for the spin; Transform.Rotate with no space argument turns in local space.
    /// </summary>
    public enum eRotAction
    {
        ACTION_NOT,
        ACTION_ROT_X,
        ACTION_ROT_Y,
        ACTION_ROT_Z,
    }

    /// <summary>
    /// Slides cover one full camera view width (left and right) or height (top and bottom) and
    /// either arrive at or leave from the world position captured in Awake.
    /// </summary>
    public enum ePosAction
    {
        ACTION_NOT,
        ACTION_FROM_LEFT_TO_INITPOS,
        ACTION_FROM_RIGHT_TO_INITPOS,
        ACTION_FROM_TOP_TO_INITPOS,
        ACTION_FROM_BOTTOM_TO_INITPOS,
        ACTION_FROM_INITPOS_TO_LEFT,
        ACTION_FROM_INITPOS_TO_RIGHT,
        ACTION_FROM_INITPOS_TO_TOP,
        ACTION_FROM_INITPOS_TO_BOTTOM,
    }

    /// <summary>
    /// The reduced scale in these actions is the initial scale times scale_factor, not zero; with
    /// the default 0.8 a "from 0" action grows from 80% to 100% of the initial scale.
    /// </summary>
    public enum eScaleAction
    {
        ACTION_NOT,
        ACTION_FROM_0_TO_INITSCALE_X,
        ACTION_FROM_0_TO_INITSCALE_Y,
        ACTION_FROM_0_TO_INITSCALE_XY,
        ACTION_FROM_INITSCALE_X_TO_0,
        ACTION_FROM_INITSCALE_Y_TO_0,
        ACTION_FROM_INITSCALE_XY_TO_0,
    }

    /// <summary>
    /// Chosen only once rotation, slide and scale are all finished; jiggles x and y scale around
    /// the initial scale.
    /// </summary>
    public enum eFinalVibrato
    {
        ACTION_NOT,
        ACTION_FOWARD_AND_BACK,
        ACTION_FOWARD,
        ACTION_BACK,
    }

    public eRotAction  RotAction = eRotAction.ACTION_NOT;
    public float       rot_speed = 1.0f;
    /// <summary>
    /// Number of full turns; 0 gives no rotation at all, because the remaining angle starts at 0
    /// and the track reports finished at once.
    /// </summary>
    public int         rot_count = 1;


    public ePosAction  PosAction = ePosAction.ACTION_NOT;
    public float       pos_speed = 1.0f;

    public eScaleAction ScaleAction = eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY;
    /// <summary>
    /// Phase advance per second; the default 10 completes the scale track in 0.1 s.
    /// </summary>
    public float       scale_speed = 10.0f;
    public float       scale_factor = 0.8f;

    public eFinalVibrato FinalVibrato   = eFinalVibrato.ACTION_FOWARD;
    public float        virato_speed    = 10.0f;


    public UITransformAnimation m_TransformAniAfterExcute;//자신이 끝나고 실행 될 UITransformAnimation 애니메이션 script
    public UIIntroAnimation m_IntroAniAfterExcute; //자신이 끝나고 실행 될 UIIntroAnimation 애니메이션 script


    /// <summary>
    /// Pose captured in Awake; every replay starts from and returns to these values.
    /// </summary>
    private Vector3 m_InitLocalPos  = Vector3.zero;
    private Quaternion m_InitLocalRot = Quaternion.identity;
    private Vector3 m_InitLocalScale = Vector3.one;

    private Vector3 m_InitWorldPos      = Vector3.zero;
    /// <summary>
    /// Degrees still to turn, reduced each frame; 360 * rot_count after a reset.
    /// </summary>
    private float m_fRotDegree          = 0.0f;
    private float m_fRotT               = 1.0f;

    /// <summary>
    /// Each track's phase runs from 0 to 1; the initial 1.0 reads as finished until
    /// RepostionToStartPlace resets it.
    /// </summary>
    private float m_fPosT = 1.0f;
    /// <summary>
    /// Slide position; it is moved toward m_EndPos every frame, so it is the current position, not
    /// a fixed origin.
    /// </summary>
    private Vector3 m_StartPos = Vector3.zero;
    private Vector3 m_EndPos = Vector3.zero;

    private float m_fScaleT = 1.0f;
    private float m_fVibratoT = 1.0f;

    private Vector3 m_StartScale    = Vector3.zero;
    private Vector3 m_EndScale      = Vector3.zero;

    /// <summary>
    /// Direction of the next forward-and-back vibrato step; flips every frame.
    /// </summary>
    bool    m_IsFowardVibrato   = true;

    /// <summary>
    /// Set in Awake so OnEnable rewinds only after the initial transform has been captured.
    /// </summary>
    bool    m_IsStart           = false;

    private int m_iPrevMSec = 0;
    private int m_iCurrMSec = 0;

    void Awake()
    {
        m_InitLocalPos = this.gameObject.transform.localPosition;
        m_InitLocalRot = this.gameObject.transform.localRotation;
        m_InitLocalScale = this.gameObject.transform.localScale;

        // World position, not local, because slide targets are in world units derived from the
        // camera.
        m_InitWorldPos = this.gameObject.transform.position;

        m_IsStart = true;
    }

    void Start()
    {
        // Needs UICamera already set, because the start place is computed from its aspect and
        // orthographic size.
        RepostionToStartPlace();

        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    void OnEnable()
    {
        // Re-enabling rewinds this animation, timed from now, and disables the chained ones, so
        // they wait until this animation completes again.
        if (m_IsStart)
        {
            RepostionToStartPlace();
            m_iPrevMSec = System.Environment.TickCount;

            if (null != m_TransformAniAfterExcute)
            {
                m_TransformAniAfterExcute.enabled = false;
            }

            if (null != m_IntroAniAfterExcute)
            {
                m_IntroAniAfterExcute.enabled = false;
            }
        }

    }

    void Update()
    {
        // Does nothing while the object is inactive in the hierarchy.
        if (!this.gameObject.activeInHierarchy)
        {
            return;
        }

        m_iCurrMSec = System.Environment.TickCount;
        float dt = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        // Flags default to true so that tracks switched off with ACTION_NOT do not hold back
        // completion.
        bool IsFinish_rot = true;
        bool IsFinish_pos = true;
        bool IsFinish_scale = true;
        bool IsFinish_vibrato = true;

        if (eRotAction.ACTION_NOT != RotAction)
        {
            UpdateRotAction(out IsFinish_rot, dt);
        }

        if (ePosAction.ACTION_NOT != PosAction)
        {
            UpdatePosAction(out IsFinish_pos, dt);
        }

        if (eScaleAction.ACTION_NOT != ScaleAction)
        {
            UpdateScaleAction(out IsFinish_scale, dt);
        }

        // Once all three tracks are done, either finish now or run the vibrato first; in both
        // cases this component is disabled and the chained components are enabled in the same
        // frame.
        if (IsFinish_rot && IsFinish_pos && IsFinish_scale )
        {
            if (eFinalVibrato.ACTION_NOT == FinalVibrato)
            {
                enabled = false;

                if (null != m_TransformAniAfterExcute)
                {
                    m_TransformAniAfterExcute.enabled = true;
                }

                if (null != m_IntroAniAfterExcute)
                {
                    m_IntroAniAfterExcute.enabled = true;
                }
            }
            else
            {
                UpdateVibratoAction(out IsFinish_vibrato, dt);

                if (IsFinish_vibrato)
                {
                    enabled = false;

                    if (null != m_TransformAniAfterExcute)
                    {
                        m_TransformAniAfterExcute.enabled = true;
                    }

                    if (null != m_IntroAniAfterExcute)
                    {
                        m_IntroAniAfterExcute.enabled = true;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rewinds every phase, computes the slide endpoints and the scale endpoints, and applies the
    /// start pose, so the next Update begins the animation from the beginning.
    /// </summary>
    public void RepostionToStartPlace()
    {
        m_fRotDegree = 360 * rot_count;
        m_fRotT = 0.0f;

        m_fPosT = 0.0f;

        m_fVibratoT = 0.0f;
        m_IsFowardVibrato = true;

        m_fScaleT = 0.0f;

        float fCameraAspect      = UICamera.aspect;
        float fCameraOrthographicSize = UICamera.orthographicSize;

        // An orthographic camera shows 2 * orthographicSize units vertically and aspect times that
        // horizontally; with size 1 and aspect 16/9 the horizontal distance is about 3.56 and the
        // vertical one 2.
        float fall_from_left_to_right_distance  = fCameraAspect * fCameraOrthographicSize * 2.0f;
        float fall_from_top_to_right_distance   = fCameraOrthographicSize * 2.0f;

        // Slides into the initial position start one view away and end at it; slides out of it do
        // the reverse; any other value leaves both endpoints at the initial position.
        switch (PosAction)
        {
            case ePosAction.ACTION_FROM_LEFT_TO_INITPOS:
                 m_StartPos = m_InitWorldPos;
                 m_StartPos.x -= fall_from_left_to_right_distance;

                 m_EndPos = m_InitWorldPos;
                break;
            case ePosAction.ACTION_FROM_INITPOS_TO_LEFT:
                m_StartPos = m_InitWorldPos;

                m_EndPos = m_InitWorldPos;
                m_EndPos.x -= fall_from_left_to_right_distance;
                break;
            case ePosAction.ACTION_FROM_RIGHT_TO_INITPOS:
                m_StartPos = m_InitWorldPos;
                m_StartPos.x += fall_from_left_to_right_distance;

                m_EndPos = m_InitWorldPos;
                break;
            case ePosAction.ACTION_FROM_INITPOS_TO_RIGHT:
                 m_StartPos = m_InitWorldPos;

                 m_EndPos = m_InitWorldPos;
                 m_EndPos.x += fall_from_left_to_right_distance;
                break;
            case ePosAction.ACTION_FROM_TOP_TO_INITPOS:
                 m_StartPos = m_InitWorldPos;
                 m_StartPos.y += fall_from_top_to_right_distance;

                 m_EndPos = m_InitWorldPos;
                break;
            case ePosAction.ACTION_FROM_INITPOS_TO_TOP:
                m_StartPos = m_InitWorldPos;

                m_EndPos = m_InitWorldPos;
                m_EndPos.y += fall_from_top_to_right_distance;
                break;
            case ePosAction.ACTION_FROM_BOTTOM_TO_INITPOS:
                 m_StartPos = m_InitWorldPos;
                 m_StartPos.y -= fall_from_top_to_right_distance;

                 m_EndPos = m_InitWorldPos;
                 break;
            case ePosAction.ACTION_FROM_INITPOS_TO_BOTTOM:
                 m_StartPos = m_InitWorldPos;

                 m_EndPos = m_InitWorldPos;
                 m_EndPos.y -= fall_from_top_to_right_distance;
                break;
            default:
                m_StartPos = m_InitWorldPos;
                m_EndPos = m_InitWorldPos;
                break;
        }

        m_StartScale.z = 1;
        m_EndScale.z = 1;

        // In every branch both endpoints start as the initial local scale, including z, and then
        // only the scaled axes are multiplied by scale_factor.
        switch (ScaleAction)
        {
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY:
                 m_StartScale = m_InitLocalScale;
                 m_EndScale = m_InitLocalScale;

                 m_StartScale.x = m_StartScale.x * scale_factor;
                 m_StartScale.y = m_StartScale.y * scale_factor;
                break;
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_X:
                 m_StartScale = m_InitLocalScale;
                 m_EndScale = m_InitLocalScale;

                 m_StartScale.x = m_StartScale.x * scale_factor;
                 break;
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_Y:
                 m_StartScale = m_InitLocalScale;
                 m_EndScale = m_InitLocalScale;

                 m_StartScale.y = m_StartScale.y * scale_factor;
                break;
            case eScaleAction.ACTION_FROM_INITSCALE_X_TO_0:
                 m_StartScale = m_InitLocalScale;
                 m_EndScale = m_InitLocalScale;

                 m_EndScale.x = m_EndScale.x * scale_factor;
                break;
            case eScaleAction.ACTION_FROM_INITSCALE_Y_TO_0:
                 m_StartScale = m_InitLocalScale; ;
                 m_EndScale = m_InitLocalScale;

                 m_EndScale.y = m_EndScale.y * scale_factor;
                break;
            case eScaleAction.ACTION_FROM_INITSCALE_XY_TO_0:
                 m_StartScale = m_InitLocalScale;
                 m_EndScale = m_InitLocalScale;

                 m_EndScale.x = m_EndScale.x * scale_factor;
                 m_EndScale.y = m_EndScale.y * scale_factor;
                break;
            default:
                m_StartScale = m_InitLocalScale;
                m_EndScale = m_InitLocalScale;
                break;
        }


        // Rotation resets to the captured one, because UpdateRotAction adds relative turns onto
        // whatever rotation the object has.
        this.gameObject.transform.localRotation = m_InitLocalRot;
        this.gameObject.transform.localScale = m_StartScale;
        this.gameObject.transform.position = m_StartPos; // 이거 할당하기 전에 gameObject->UICamera를 할당 해야 한다!
    }

    /// <summary>
    /// Each frame turns by the remaining angle times the accumulated phase, then subtracts that
    /// amount. Example with 360 degrees, speed 1, dt 0.1: phase 0.1 turns 36 (324 left), phase 0.2
    /// turns 64.8 (259.2 left), and once the phase reaches 1 the whole remainder is turned, so the
    /// total is exactly 360 and the remaining angle ends at 0.
    /// </summary>
    void UpdateRotAction(out bool IsFinish, float dt)
    {
        IsFinish = false;

        // A remaining angle of 0 or less means the spin has finished, or rot_count was 0 or
        // negative.
        if (m_fRotDegree <= 0.0f)
        {
            IsFinish = true;
            return;
        }

        m_fRotT += dt * rot_speed;

        if (m_fRotT >= 1.0f)
        {
            m_fRotT = 1.0f;
            IsFinish = true;
        }

        float disp_rot = m_fRotDegree * m_fRotT;
        m_fRotDegree -= disp_rot;

        switch (RotAction)
        {
            case eRotAction.ACTION_ROT_X:
                 this.gameObject.transform.Rotate(Vector3.right, disp_rot);  
                break;
            case eRotAction.ACTION_ROT_Y:
                this.gameObject.transform.Rotate(Vector3.up, disp_rot);
                break;
            case eRotAction.ACTION_ROT_Z:
                this.gameObject.transform.Rotate(Vector3.forward, disp_rot);
                break;
        }
    }

    /// <summary>
    /// Same scheme as the rotation: m_StartPos moves by the phase times the gap still left.
    /// Example: gap 10, dt 0.1, speed 1 gives a move of 1 (gap 9), then 1.8 (gap 7.2); at phase 1
    /// it lands exactly on m_EndPos.
    /// </summary>
    void UpdatePosAction(out bool IsFinish, float dt)
    {
        IsFinish = false;

        // After the last step the phase stays at 1, so later calls only report finished.
        if (m_fPosT >= 1.0f)
        {
            IsFinish = true;
            return;
        }

        m_fPosT += dt * pos_speed;

        if (m_fPosT >= 1.0f)
        {
            m_fPosT = 1.0f;
            IsFinish = true;
        }

        switch (PosAction)
        {
            case ePosAction.ACTION_FROM_LEFT_TO_INITPOS:
            case ePosAction.ACTION_FROM_RIGHT_TO_INITPOS:
            case ePosAction.ACTION_FROM_TOP_TO_INITPOS:
            case ePosAction.ACTION_FROM_BOTTOM_TO_INITPOS:
            case ePosAction.ACTION_FROM_INITPOS_TO_LEFT:
            case ePosAction.ACTION_FROM_INITPOS_TO_RIGHT:
            case ePosAction.ACTION_FROM_INITPOS_TO_TOP:
            case ePosAction.ACTION_FROM_INITPOS_TO_BOTTOM:
            {
                Vector3 posTemp = m_EndPos - m_StartPos;
                posTemp *= m_fPosT;

                m_StartPos += posTemp;

                this.gameObject.transform.position = m_StartPos;
            }
                break;
        }
    }

    /// <summary>
    /// Unlike rotation and slide, this is a true lerp between fixed endpoints, so equal dt steps
    /// give equal scale steps.
    /// </summary>
    void UpdateScaleAction(out bool IsFinish, float dt)
    {
        IsFinish = false;

        if (m_fScaleT >= 1.0f)
        {
            IsFinish = true;
            return;
        }

        m_fScaleT += dt * scale_speed;

        if (m_fScaleT >= 1.0f)
        {
            m_fScaleT = 1.0f;
            IsFinish = true;
        }

        switch (ScaleAction)
        {
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_XY:
            case eScaleAction.ACTION_FROM_INITSCALE_XY_TO_0:
                {
                    Vector3 newScale = m_StartScale * (1.0f - m_fScaleT) + m_EndScale * m_fScaleT;
                    this.gameObject.transform.localScale = newScale;
                }
                break;
            // Single-axis actions overwrite only that axis on the current scale; the other axes
            // keep whatever RepostionToStartPlace set.
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_X:
            case eScaleAction.ACTION_FROM_INITSCALE_X_TO_0:
                {
                    float rate = m_StartScale.x * (1.0f - m_fScaleT) + m_EndScale.x * m_fScaleT;
                    Vector3 newScale = this.gameObject.transform.localScale;
                    newScale.x = rate;

                    this.gameObject.transform.localScale = newScale;
                }
                break;
            case eScaleAction.ACTION_FROM_0_TO_INITSCALE_Y:
            case eScaleAction.ACTION_FROM_INITSCALE_Y_TO_0:
                {
                    float rate = m_StartScale.y * (1.0f - m_fScaleT) + m_EndScale.y * m_fScaleT;
                    Vector3 newScale = this.gameObject.transform.localScale;
                    newScale.y = rate;

                    this.gameObject.transform.localScale = newScale;
                }
                break;
        }
    }

    /// <summary>
    /// Offset is 2.5% of the initial scale times (1 - phase), shrinking to 0; with virato_speed 10
    /// it lasts 0.1 s, and at phase 0.5 the offset is 1.25%. The final step lands exactly on the
    /// initial scale, and finished is reported on the next call through the early return.
    /// </summary>
    void UpdateVibratoAction(out bool IsFinish, float dt)
    {
        IsFinish = false;

        if (m_fVibratoT >= 1.0f)
        {
            IsFinish = true;
            return;
        }

        m_fVibratoT += dt * virato_speed;

        if (m_fVibratoT >= 1.0f)
        {
            m_fVibratoT = 1.0f;
        }


        Vector3 scale_offset = (m_InitLocalScale * (1.0f - m_fVibratoT) * 0.025f);
        // Starts from the initial scale, not the scale track's end scale, so after a "to 0" scale
        // action the vibrato snaps the object back to its initial x and y.
        Vector3 new_scale = m_InitLocalScale;

        switch (FinalVibrato)
        {
            case eFinalVibrato.ACTION_FOWARD_AND_BACK:
                {
                    if (m_IsFowardVibrato)
                    {
                        new_scale.x += scale_offset.x;
                        new_scale.y += scale_offset.y;
                    }
                    else
                    {
                        new_scale.x -= scale_offset.x;
                        new_scale.y -= scale_offset.y;
                    }

                    m_IsFowardVibrato = !m_IsFowardVibrato;
                }
                break;
            case eFinalVibrato.ACTION_FOWARD:
                new_scale.x += scale_offset.x;
                new_scale.y += scale_offset.y;
                break;
            case eFinalVibrato.ACTION_BACK:
                new_scale.x -= scale_offset.x;
                new_scale.y -= scale_offset.y;
                break;
        }

        this.gameObject.transform.localScale = new_scale;
    }
}

/// <summary>
/// Alpha goes back and forth between sAlpha and eAlpha as a triangle wave driven by a byte phase
/// that wraps every 256 counts.
/// </summary>
public class UIWigetLoopAlphaAnimation : MonoBehaviour
{
    public UIWidget target;
    public float sAlpha;

    /// <summary>
    /// Step interval in seconds; each step adds excutePerSec * 255 / cycleSec to the phase,
    /// truncated to a byte (defaults: 25.5 becomes 25).
    /// </summary>
    public float excutePerSec   = 0.1f;
    public float cycleSec       = 1.0f;

    public float eAlpha         = 1.0f;

    private Color m_OrignalColor = Color.white;

    /// <summary>
    /// Byte phase; additions wrap modulo 256, which restarts the wave.
    /// </summary>
    private byte m_loop = 0;
    private float m_fAccumSec = 0.0f;

    private int m_iPrevMSec = 0;
    private int m_iCurrMSec = 0;

    void Start()
    {
        // Without a target there is nothing to animate, so the component disables itself before
        // reading a color.
        if (null == target)
        {
            enabled = false;
            return;
        }

        m_OrignalColor = target.color;

        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    void Update()
    {
        m_iCurrMSec = System.Environment.TickCount;
        float dt = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        // Leftover time carries over, so steps keep to the interval even when frames are uneven.
        m_fAccumSec += dt;

        if (m_fAccumSec < excutePerSec)
        {
            return;
        }

        byte byRot = 0;
        // Long frames are paid out in whole steps; 0.25 s at the default 0.1 s interval gives two
        // steps (50 counts) and keeps 0.05 s for later.
        while (m_fAccumSec >= excutePerSec)
        {
            m_fAccumSec -= excutePerSec;
            byRot += (byte)(excutePerSec * 255.0f / cycleSec);
        }

        m_loop += byRot;


        float t;
        // Triangle mapping: 0 gives t 0, 127 and 128 both give t 1, 255 gives t 0; 200 gives
        // 55/127, about 0.433.
        if (m_loop <= 127)
        {
            t = ((float)m_loop / 127.0f);
        }
        else
        {
            t = ((float)(255 - m_loop) / 127.0f);
        }

        // Color except alpha is the one read in Start, so color changes made to the target
        // elsewhere are overwritten every step. With defaults a full cycle takes about 256 / 25,
        // roughly 10.2 steps, or about 1.02 s.
        m_OrignalColor.a = sAlpha * (1.0f - t) + eAlpha * t;
        target.color = m_OrignalColor;
    }
}

/// <summary>
/// Same byte-phase triangle wave as the alpha loop, but it scales the RGB captured in Start from
/// black up to full and back.
/// </summary>
public class UIWigetLoopRGBAnimation : MonoBehaviour
{
	public UIWidget target;

    public float excutePerSec   = 0.1f;
    public float cycleSec       = 1.0f;

    private Color m_OrignalColor = Color.white;

    private byte m_loop = 0;
    private float m_fAccumSec = 0.0f;

    private int m_iPrevMSec = 0;
    private int m_iCurrMSec = 0;

    void Start()
    {
        if (null == target)
        {
            enabled = false;
            return;
        }

        m_OrignalColor = target.color;

        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    void Update()
    {
        m_iCurrMSec = System.Environment.TickCount;
        float dt = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        m_fAccumSec += dt;

        if (m_fAccumSec < excutePerSec)
        {
            return;
        }

        // Step size follows the same rule as the alpha loop: excutePerSec * 255 / cycleSec counts
        // per interval, truncated to a byte.
        byte byRot = 0;
        while (m_fAccumSec >= excutePerSec)
        {
            m_fAccumSec -= excutePerSec;
            byRot += (byte)(excutePerSec * 255.0f / cycleSec);
        }

        m_loop += byRot;


        float t;
        if (m_loop <= 127)
        {
            t = ((float)m_loop / 127.0f);
        }
        else
        {
            t = ((float)(255 - m_loop) / 127.0f);
        }

        // Lerp from 0 to 1 by t, so cur_t equals t.
        float cur_t = 0.0f * (1.0f - t) + 1.0f * t;

        // Alpha is taken from the target's current color, so only RGB is animated and any alpha
        // set elsewhere is left as it is.
        Color new_color = target.color;
        new_color.r = m_OrignalColor.r * cur_t;
        new_color.g = m_OrignalColor.g * cur_t;
        new_color.b = m_OrignalColor.b * cur_t;
        target.color = new_color;
    }
}

/// <summary>
/// On click the target becomes visible at m_StartAlpha, rises to m_EndAlpha, then falls to zero,
/// while its scale grows from m_StartScaleRate to m_EndScaleRate times the original.
/// </summary>
public class UIWigetScaleAndFadeAnimation : MonoBehaviour
{
    /// <summary>
    /// OUT raises alpha from start to end, IN lowers it from end to zero, UNVISIBLE stops all
    /// updating.
    /// </summary>
    enum eFadeState
    {
        OUT,
        IN,
        UNVISIBLE,
    }

    /// <summary>
    /// Only BIG animates; SMALL and FIX leave the scale as it is.
    /// </summary>
    enum eScaleState
    {
        BIG,
        SMALL,
        FIX,
    }

    public UIWidget m_pTarget;

    public float    m_StartScaleRate    = 1.3f;
    public float    m_EndScaleRate      = 1.6f;

    public float    m_StartAlpha        = 0.7f;
    public float    m_EndAlpha          = 0.9f;

    public float    m_FadeInSpeed       = 2.0f;
    public float    m_FadeOutSpeed      = 2.0f;

    public float    m_ScaleSpeed    = 5.0f;

    private eFadeState m_eFadeState = eFadeState.UNVISIBLE;
    private eScaleState m_eScaleState = eScaleState.FIX;

    private float m_fColorT = 0.0f;
    private float m_fScaleT = 0.0f;

    /// <summary>
    /// Target scale captured in Awake; the end scale multiplies all three axes by m_EndScaleRate.
    /// </summary>
    private Vector3 m_OriginStartScale = Vector3.one;
    private Vector3 m_OriginEndScale = Vector3.one;
    private Vector3 m_ScaleT = Vector3.one;

    private int m_iPrevMSec = 0;
    private int m_iCurrMSec = 0;

    void Awake()
    {
        // A missing target is reported by logging the object's path from the root, joined with
        // "->", and Awake stops there; OnEnable then disables the component.
        if (null == m_pTarget)
        {
            string strName = gameObject.name;

            Transform ParentTransfrom = gameObject.transform;
            while (null != ParentTransfrom.parent)
            {
                strName = ParentTransfrom.parent.name + "->" + strName;
                ParentTransfrom = ParentTransfrom.parent;
            }

            Debug.LogError(strName);
            return;
        }
        
        m_OriginStartScale = m_pTarget.gameObject.transform.localScale;
        m_OriginEndScale = m_OriginStartScale * m_EndScaleRate;

        m_ScaleT = m_OriginStartScale;

        m_fColorT = 0.0f;
        m_fScaleT = 0.0f;
    }

    void Start()
    {
        m_iCurrMSec = System.Environment.TickCount;
        m_iPrevMSec = m_iCurrMSec;
    }

    void OnEnable()
    {
        if (null == m_pTarget)
        {
            enabled = false;
            return;
        }

        // Enabling shows nothing: the target sits at the enlarged start scale with alpha 0,
        // waiting for a click.
        m_ScaleT.x = m_OriginStartScale.x * m_StartScaleRate;
        m_ScaleT.y = m_OriginStartScale.y * m_StartScaleRate;
        m_pTarget.gameObject.transform.localScale = m_ScaleT;

        m_pTarget.alpha = 0.0f;


        m_fColorT = 0.0f;
        m_fScaleT = 0.0f;

        m_eFadeState = eFadeState.UNVISIBLE;
        m_eScaleState = eScaleState.FIX;
    }

    /// <summary>
    /// Both press and release hide the effect and stop the animation; pressing also puts the target
    /// back to its original scale.
    /// </summary>
    void OnPress(bool isPressed)
    {
        if (enabled)
        {
            if (isPressed)
            {
                m_pTarget.transform.localScale = m_OriginStartScale;
                m_eFadeState = eFadeState.UNVISIBLE;
                m_eScaleState = eScaleState.FIX;

                m_pTarget.alpha = 0.0f;
                m_fColorT = 0.0f;
                m_fScaleT = 0.0f;
            }
            else
            {
                m_eFadeState = eFadeState.UNVISIBLE;
                m_eScaleState = eScaleState.FIX;

                m_fColorT = 0.0f;
                m_fScaleT = 0.0f;
                m_pTarget.alpha = 0.0f;
            }
        }
    }

    void OnClick()
    {
        StartClickEffect();
    }

    /// <summary>
    /// Public, so code can start the effect without a click; it restarts from the beginning even if
    /// an effect is already running.
    /// </summary>
    public void StartClickEffect()
    {
        m_eFadeState = eFadeState.OUT;
        m_eScaleState = eScaleState.BIG;

        m_ScaleT = m_OriginStartScale;

        m_pTarget.alpha = m_StartAlpha;

        Vector3 newScale = m_OriginStartScale;
        newScale.x *= m_StartScaleRate;
        newScale.y *= m_StartScaleRate;
        m_pTarget.transform.localScale = newScale;

        m_fColorT = 0.0f;
        m_fScaleT = 0.0f;
    }

    void Update()
    {
        m_iCurrMSec = System.Environment.TickCount;
        float dt = (float)(m_iCurrMSec - m_iPrevMSec) / 1000.0f;
        m_iPrevMSec = m_iCurrMSec;

        // Scaling advances only while a fade is running, so once the fade reaches UNVISIBLE the
        // scale stays wherever it was.
        if (m_eFadeState == eFadeState.UNVISIBLE)
        {
            return;
        }


        switch (m_eFadeState)
        {
            case eFadeState.OUT:
                // With speed 2 each fade half lasts 0.5 s; defaults go from 0.7 to 0.9 alpha, then
                // from 0.9 to 0.
                m_fColorT += dt * m_FadeOutSpeed;
                if (m_fColorT > 1.0f)
                {
                    m_fColorT = 1.0f;
                }

                float newAlphaOut = m_StartAlpha * (1.0f - m_fColorT) + m_EndAlpha * m_fColorT;
                m_pTarget.alpha = newAlphaOut;

                if (m_fColorT >= 1.0f)
                {
                    m_eFadeState = eFadeState.IN;
                    m_fColorT = 0.0f;
                }
                break;
            case eFadeState.IN:
                m_fColorT += dt * m_FadeInSpeed;
                if (m_fColorT > 1.0f)
                {
                    m_fColorT = 1.0f;
                }

                float newAlphaIn = m_EndAlpha * (1.0f - m_fColorT) + 0.0f * m_fColorT;
                m_pTarget.alpha = newAlphaIn;

                if (m_fColorT >= 1.0f)
                {
                    m_fColorT = 0.0f;
                    m_eFadeState = eFadeState.UNVISIBLE;
                }
                break;
        }


        // With the default speed 5 the growth lasts 0.2 s, well within the 1 s of fading.
        m_fScaleT += dt * m_ScaleSpeed;
        if (m_fScaleT > 1.0f)
        {
            m_fScaleT = 1.0f;
        }

        switch(m_eScaleState)
        {
            case eScaleState.BIG:
                // Lerp from start rate to end rate times the original; defaults 1.3 and 1.6 give
                // 1.45 times at phase 0.5. The z axis is not changed here.
                m_ScaleT.x = m_OriginStartScale.x * m_StartScaleRate * (1.0f - m_fScaleT) + m_OriginEndScale.x * m_fScaleT;
                m_ScaleT.y = m_OriginStartScale.y * m_StartScaleRate * (1.0f - m_fScaleT) + m_OriginEndScale.y * m_fScaleT;
                m_pTarget.gameObject.transform.localScale = m_ScaleT;

                if (m_fScaleT >= 1.0f)
                {
                    m_eScaleState = eScaleState.FIX;
                    m_fScaleT = 0.0f;
                }

                break;
            case eScaleState.SMALL:
                break;
            case eScaleState.FIX:
                break;
        }
    }
}
