/*
 * Unity component that owns a ClientFw and a VServerFw and drives them each frame. Start creates
 * both and launches three loading coroutines. Until ClientFw reports files, sounds and UIs loaded,
 * each frame only polls those flags; after that, EndDataLoad hides the loading UI, and from the
 * next frame both frameworks get the frame delta. Network callbacks and input messages are
 * forwarded to ClientFw, while messages from the client side go to VServerFw.
 */
using UnityEngine;
using System;

public class MainFw : MonoBehaviour
{
    //------------------------------------------------------------
    // Private Variables
    //------------------------------------------------------------
    
    // for Framework
    private ClientFw		m_pCFw;
    private VServerFw		m_pVSFw;

    // for Frame 
    private uint m_FPS = 0;
    private float m_fPrevSec = 0f;
    private float m_fCurrSec = 0f;
    private float m_fAccumSec = 0f;
    private uint m_uiFrameCount = 0;

    // for Debug
    float m_fAccumSecAfterPlaySceneEnter = 0.0f;

    // for Loading
    bool m_IsFinishedDataLoading = false;

    // for Language
    define.eLang m_eLang = define.eLang.ENGLISH;



    //------------------------------------------------------------
    // Public Function
    //------------------------------------------------------------

    //---------------------------------------------------
    // for System
    //---------------------------------------------------
    static float ms_fCurrDt = 0.016666668f; // timer compensation..

	void Start()
	{        
        // Both start at the same time, so the first Update's delta is the time since Start.
        this.m_fPrevSec = Time.time;
        this.m_fCurrSec = Time.time;
        Application.runInBackground = true;

        // Seeding from the tick count gives each run a different random sequence.
        UnityEngine.Random.seed = Environment.TickCount;

		// The frameworks must exist before StartDataLoad, which asks ClientFw for the loading UI.
		this.m_pCFw = new ClientFw(this);
        this.m_pVSFw = new VServerFw(this);
        

        StartDataLoad();
	}

    /// <summary>
    /// Releases both frameworks; they are created in Start, so this assumes Start has run.
    /// </summary>
    void OnDestroy()
    {
        this.m_pCFw.Delete();
        this.m_pCFw = null;

        this.m_pVSFw.Delete();
        this.m_pVSFw = null;
    }

    public float GetCurrDt()
    {
        return ms_fCurrDt;
    }

    public uint GetFPS()
    {
        return this.m_FPS;
    }

    public define.eLang GetLanguage()
    {
        return this.m_eLang;
    }

    /// <summary>
    /// Maps the language to a folder name; a language without a case here gives an empty string.
    /// </summary>
    public string GetLangDirName()
    {
        switch(this.m_eLang)
        {
            case define.eLang.KOREAN		: return "korean";
            case define.eLang.ENGLISH		: return "english";
        }

        return string.Empty;
    }

	/// <summary>
	/// The delta is the time between frames, stored in the static field that GetCurrDt returns.
	/// </summary>
	void Update()
    {        
        this.m_fCurrSec = Time.time;
        ms_fCurrDt = this.m_fCurrSec - this.m_fPrevSec;
        this.m_fPrevSec = this.m_fCurrSec;

        // Update Game
        this.OnUpdate(ms_fCurrDt);

        this.m_uiFrameCount++;
        this.m_fAccumSec += ms_fCurrDt;
        // Frames are counted until a second has passed. Fifty-eight frames that reach 1.01 s give
        // an FPS of 58, and the extra 0.01 s is dropped by the reset to zero.
        if(this.m_fAccumSec >= 1.0f)
        {
            this.m_FPS = this.m_uiFrameCount;
            this.m_uiFrameCount = 0;
            this.m_fAccumSec = 0f;
        }
	}

    /// <summary>
    /// Neither framework is updated until loading has finished.
    /// </summary>
    void OnUpdate(float fDt)
    {        
        if(this.m_IsFinishedDataLoading == true)
        {
            this.m_pCFw.OnUpdate(fDt);
            this.m_pVSFw.OnUpdate(fDt);
        }
        else
        {
            this.UpdateDataLoad(fDt);
        }
    }

    void StartDataLoad()
    {
        // 로딩 처리
        this.m_IsFinishedDataLoading = false;
        LoadingUI pLoadingUI = this.m_pCFw.GetUI(uidefine.eUIID.LOADING) as LoadingUI;
        pLoadingUI.SetVisible(true);

        // The three coroutines run side by side; completion is read from ClientFw's flags, not
        // from the coroutines.
        this.StartCoroutine(this.m_pCFw.LoadFiles());
        this.StartCoroutine(this.m_pCFw.LoadSounds());
        this.StartCoroutine(this.m_pCFw.LoadUIs());
    }

    /// <summary>
    /// Runs once, because setting the flag switches OnUpdate away from UpdateDataLoad.
    /// </summary>
    void EndDataLoad()
    {
        // 로딩 처리
        this.m_IsFinishedDataLoading = true;
        LoadingUI pLoadingUI = this.m_pCFw.GetUI(uidefine.eUIID.LOADING) as LoadingUI;
        pLoadingUI.SetVisible(false);
        this.m_pCFw.OnEnter();
    }

    void UpdateDataLoad(float dt)
    {
        // All three flags must be set; loading ends on the first frame they are.
        if(this.m_pCFw.m_IsLoadFinish_Files == true && this.m_pCFw.m_IsLoadFinish_Sounds == true && this.m_pCFw.m_IsLoadFinish_UIs == true)
        {
            this.EndDataLoad();
        }
    }

    // network callback
    public void OnConnect(bool IsConnected)
    {
        this.m_pCFw.OnConnect(IsConnected);
    }

    public void OnClose()
    {
        this.m_pCFw.OnClose();
    }

    // 데이터 받을 때 호출된다.
    public void OnRecv(byte bGroup, byte bMsg, PacketReader pReader)
    {
        this.m_pCFw.OnRecv(bGroup, bMsg, pReader);
    }

    /// <summary>
    /// Routing for messages sent from the client side to VServerFw.
    /// </summary>
    public void OnRecvFromClientToVServer(byte bGroup, byte bMsg, PacketReader pReader)
    {
        this.m_pVSFw.OnRecvFromLocal(bGroup, bMsg, pReader);
    }

    /// <summary>
    /// Routing for messages sent from VServerFw back to the client side.
    /// </summary>
    public void OnRecvFromVServerToClient(byte bGroup, byte bMsg, PacketReader pReader)
    {
        this.m_pCFw.OnRecvFromLocal(bGroup, bMsg, pReader);
    }

    // Misc
    public string GetDataPath()
    {
        return Application.persistentDataPath;
    }

    // 파일 존재여부 
    public bool IsExistFile(string tPath,string tFileName)
    {
        // Joins the path and name with "/" and reports whether that file exists on disk.
        System.IO.FileInfo tFileInfo = new System.IO.FileInfo(tPath+"/"+tFileName);
        return tFileInfo.Exists;
    }

    //------------------------------------------------------------
    // Message Handler
    //------------------------------------------------------------
    void OnHover(GameObject over)
    {
        // The input handlers below do no work of their own and pass the object straight to
        // ClientFw.
        this.m_pCFw.OnHover(over);
    }
     
    void OnClick(GameObject over)
    {
        this.m_pCFw.OnClick(over);
    }

    void OnBannerClick(string pStr)
    {
    	this.m_pCFw.OnBannerClick(pStr);
    }

    void OnPressOn(GameObject over)
    {
        this.m_pCFw.OnPressOn(over);
    }

    void OnPressOff(GameObject over)
    {
		this.m_pCFw.OnPressOff(over);
    }
    void OnSelect(GameObject over)
    {
        this.m_pCFw.OnSelect(over);
    }
    void OnDoubleClick(GameObject over)
    {
        this.m_pCFw.OnDoubleClick(over);
    }
    void OnDrag(GameObject over)
    {
        this.m_pCFw.OnDrag(over);
    }
    void OnDrop(GameObject over)
    {
        this.m_pCFw.OnDrop(over);
    }
    void OnSliderChange(GameObject over)
    {
        this.m_pCFw.OnSliderChange(over);
    }
    void OnSubmit(GameObject over)
    {
        this.m_pCFw.OnSubmit(over);
    }

    // ugui callback
    void OnActivate(GameObject over)
    {
        this.m_pCFw.OnActivate(over);
    }

    // trigger callback
	void OnTriggerEnter(Collider other)
	{
		// Unity calls this when a trigger collider on this object is entered; it too goes to
		// ClientFw.
		this.m_pCFw.OnTriggerEnter(other);
	}
}
