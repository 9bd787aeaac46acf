/// <summary>
/// Acts as the client-side hub that owns the cameras, sound roots, save tables, UI screens, ad
/// manager and two message channels, and other parts reach them through its getters. Requests for
/// the local logic are serialised with one shared PacketWriter and pushed to a MsgHandler. Server
/// requests go out through NetBridge and are also registered with DataRecvCheckCtrl, while the Sq_
/// methods queue a connect, account, request and disconnect chain on PacketSqCtrl. Parsed replies
/// from either channel are broadcast to every registered UI. OnUpdate drains posted events, updates
/// visible or always-updating UIs and the controllers, then pumps both channels. Input callbacks
/// climb the transform hierarchy to the nearest ancestor whose name ends in "UI" and forward to the
/// UI registered for it.
/// </summary>
public class ClientFw
{
	/// <summary>
	/// Owner that supplies language, coroutines and the network and local callbacks; Delete sets it
	/// to null, so any later call that goes through it throws.
	/// </summary>
	private MainFw m_pFW;
	/// <summary>
	/// Server link built in InitNetworkData, with its connect, receive and close callbacks pointing
	/// at MainFw.
	/// </summary>
	private NetBridge m_pNet = null;
	/// <summary>
	/// Local queue that every Send_*_c_v request is pushed to; created in InitLocalMsgData.
	/// </summary>
	private MsgHandler m_pMsgHandler = null;
	/// <summary>
	/// Parses server packets into Protocol objects for OnRecv; m_pRecvFromLocal does the same for
	/// OnRecvFromLocal.
	/// </summary>
	private Recv m_pRecv = null;
	private RecvFromLocal m_pRecvFromLocal = null;

	private AdmobViewManager m_pAdMng = null;

	/// <summary>
	/// Found by GameObject name in the constructor. The UI camera becomes the parent of every UI
	/// prefab and is wired into their anchors, and the main camera's GameObject is made the event
	/// receiver of sliders, inputs and checkboxes.
	/// </summary>
	private UnityEngine.Camera m_pUICamera = null;
	private UnityEngine.Camera m_pMainCamera = null;
	private UnityEngine.Camera m_pOmokViewCamera = null;

	/// <summary>
	/// Audio roots under the main camera, looked up by InitSounds; a missing one is logged and left
	/// null.
	/// </summary>
	private UnityEngine.GameObject m_pBGSoundDummy = null;
	private UnityEngine.GameObject m_pEnvSoundDummy = null;
	private UnityEngine.GameObject m_pEffectSoundDummy = null;

	/// <summary>
	/// Created after the init helpers, each given this hub, and ticked in OnUpdate in the order
	/// sound, packet sequence, receive check.
	/// </summary>
	private DataRecvCheckCtrl m_pDataRecvCheckCtrl = null;
	private SoundCtrl m_pSoundCtrl = null;
	private PacketSqCtrl m_pPacketSqCtrl = null;

	/// <summary>
	/// Holds Event objects for the next OnUpdate, which dispatches every one of them, including any
	/// enqueued while it drains.
	/// </summary>
	private System.Collections.Queue m_tEvent = new System.Collections.Queue();

	/// <summary>
	/// Single writer shared by every Send_ method: each call resets it, fills it and hands its data
	/// to a channel before returning, so one packet must be fully pushed before the next Send_ call
	/// starts.
	/// </summary>
	private PacketWriter m_pWriter = new PacketWriter(4000);

	/// <summary>
	/// Filled by InitSaveData; Dictionary.Add throws on a duplicate ID, so that method can run only
	/// once per instance.
	/// </summary>
	private System.Collections.Generic.Dictionary<savedefine.eSaveID, Save> m_tSave = new System.Collections.Generic.Dictionary<savedefine.eSaveID, Save>();
	/// <summary>
	/// Several loops walk this map by casting 0 through Count-1 to eUIID, so they only reach IDs
	/// inside that range.
	/// </summary>
	private System.Collections.Generic.Dictionary<uidefine.eUIID, UI> m_tUI = new System.Collections.Generic.Dictionary<uidefine.eUIID, UI>();
	/// <summary>
	/// The same UIs keyed by their root GameObject; input routing, GetUIFromName and message
	/// broadcasts all use this map rather than m_tUI.
	/// </summary>
	private System.Collections.Generic.Dictionary<UnityEngine.GameObject, UI> m_tUIFinderFromObj = new System.Collections.Generic.Dictionary<UnityEngine.GameObject, UI>();

	/// <summary>
	/// Order matters: the cameras are looked up before InitSounds, which searches under the main
	/// camera, and the init helpers run before the three controllers that are handed this hub. Only
	/// LoadingUI is built here; the other screens come from the LoadUIs coroutine.
	/// </summary>
	public ClientFw(MainFw pFW)
	{
		m_pFW = pFW;

		m_pAdMng = new AdmobViewManager();
		// Only Korean and English set a publisher ID; any other language reaches SetupAd with none
		// set.
		switch (pFW.GetLanguage())
		{
			case define.eLang.KOREAN: m_pAdMng.SetPublisherId("YOUR_ADMOB_PUBLISHER_ID_KO"); break;
			case define.eLang.ENGLISH: m_pAdMng.SetPublisherId("YOUR_ADMOB_PUBLISHER_ID_EN"); break;
		}

		m_pAdMng.SetupAd();
		m_pAdMng.HideOrShowAds(true);

		m_pUICamera = Find.FindChildObject(UnityEngine.GameObject.Find("UI"), "Camera").GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;
		m_pMainCamera = UnityEngine.GameObject.Find("Main Camera").GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;
		m_pOmokViewCamera = UnityEngine.GameObject.Find("OmokPanCamera").GetComponent(typeof(UnityEngine.Camera)) as UnityEngine.Camera;

		this.InitSounds();

		this.InitNetworkData();
		this.InitLocalMsgData();
		this.InitSaveData();

		m_pDataRecvCheckCtrl = new DataRecvCheckCtrl(this);
		m_pSoundCtrl = new SoundCtrl(this);
		m_pPacketSqCtrl = new PacketSqCtrl(this);

		int iUILayer = UnityEngine.LayerMask.NameToLayer("UI");
		int iUnVisibleLayer = UnityEngine.LayerMask.NameToLayer("UnVisible");

		UnityEngine.GameObject pTarget = this.LoadUIPrefab("LoadingUI");
		{
			// LoadingUI stays active while hidden and starts hidden; InsertUI registers it in both
			// maps, so it receives broadcasts and routed input.
			UI pUI = new LoadingUI(uidefine.eUIID.LOADING, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			this.InsertUI(pUI);
		}
	}
	/// <summary>
	/// Tears down in this order: disconnect, delete the local handler, destroy the UIs, destroy the
	/// ads. m_pFW is cleared first, so nothing called here may use it.
	/// </summary>
	public void Delete()
	{
		m_pFW = null;

		if (null != m_pNet)
		{
			m_pNet.Disconnect();
			m_pNet = null;
		}

		if (null != m_pMsgHandler) { m_pMsgHandler.Delete(); m_pMsgHandler = null; }

		// Visits IDs 0 through Count-1 by cast and skips any that are not present; destroyed UIs
		// stay in both maps.
		for (int i = 0; i < m_tUI.Count; ++i)
		{
			uidefine.eUIID eUIID = (uidefine.eUIID)i;
			if (!m_tUI.ContainsKey(eUIID)) continue;
			UI pUI = m_tUI[eUIID];
			pUI.Destory();
		}

		m_pAdMng.Destory();
	}
	/// <summary>
	/// Sent through the local host, not applied directly. The main menu is refreshed before it is
	/// shown, then entry, inventory and the current opponent are requested.
	/// </summary>
	public void OnEnter()
	{
		{
			request_ui_updatecontents_c_v s = request_ui_updatecontents_c_v.GetInstance();
			s.m_eId = uidefine.eUIID.MAINMENU;
			this.Send_request_ui_updatecontents_c_v(s);
		}
		{
			request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
			s.m_eId = uidefine.eUIID.MAINMENU;
			s.m_bVisible = 1;
			this.Send_request_ui_visible_c_v(s);
		}
		{
			request_entry_c_v s = request_entry_c_v.GetInstance();
			this.Send_request_entry_c_v(s);
		}
		{
			request_inven_items_c_v s = request_inven_items_c_v.GetInstance();
			this.Send_request_inven_items_c_v(s);
		}
		{
			request_curr_vs_c_v s = request_curr_vs_c_v.GetInstance();
			this.Send_request_curr_vs_c_v(s);
		}
	}

	public define.eLang GetLanguage() { return m_pFW.GetLanguage(); }

	/// <summary>
	/// Dispatches at once, unlike PostEvent, which waits for the next OnUpdate.
	/// </summary>
	public void SendEvent(eventdefine.eEventID e) { this.OnUpdateEvent(e); }
	/// <summary>
	/// The queued event runs in the next OnUpdate drain, which an Android Escape press can put off
	/// by one frame.
	/// </summary>
	public void PostEvent(eventdefine.eEventID e)
	{
		Event pEv = new Event();
		pEv.m_e = e;
		m_tEvent.Enqueue(pEv);
	}
	/// <summary>
	/// Runs on MainFw: after fDelaySec seconds of scaled game time it enqueues the event, so
	/// dispatch happens in the first OnUpdate after the wait, not at that exact moment.
	/// </summary>
	private System.Collections.IEnumerator PostDelayEvent(eventdefine.eEventID e, float fDelaySec)
	{
		yield return new UnityEngine.WaitForSeconds(fDelaySec);

		Event pE = new Event();
		pE.m_e = e;
		m_tEvent.Enqueue(pE);
	}
	public void PostEvent(eventdefine.eEventID e, float fDelaySec) { m_pFW.StartCoroutine(this.PostDelayEvent(e, fDelaySec)); }

	/// <summary>
	/// Coroutines are hosted by MainFw because this class has no base class that could start them.
	/// </summary>
	public void StartCoroutine(System.Collections.IEnumerator pEnumerator) { m_pFW.StartCoroutine(pEnumerator); }

	/// <summary>
	/// Registers three save tables under the IDs they report through GetID; LoadFiles later fills
	/// TEXT and OTHERGAME, so this must run before it.
	/// </summary>
	public void InitSaveData()
	{
		Save pSave = new User(savedefine.eSaveID.USER);
		m_tSave.Add(pSave.GetID(), pSave);

		pSave = new Text(savedefine.eSaveID.TEXT);
		m_tSave.Add(pSave.GetID(), pSave);

		pSave = new OtherGameTable(savedefine.eSaveID.OTHERGAME);
		m_tSave.Add(pSave.GetID(), pSave);
	}
	/// <summary>
	/// Both receive and send packet buffers get size 512 and both pools size 100. The callbacks go
	/// to MainFw, not straight to this class's OnConnect, OnRecv and OnClose.
	/// </summary>
	private void InitNetworkData()
	{
		m_pRecv = new Recv(this);

		NetProperty pProperty = new NetProperty();
		pProperty.m_iRecvPacketBufferSize = 512;
		pProperty.m_iRecvPacketPoolSize = 100;
		pProperty.m_iSendPacketBufferSize = 512;
		pProperty.m_iSendPacketPoolSize = 100;
		m_pNet = new NetBridge(pProperty);
		m_pNet.m_pCallbackConnect = new NetBridge.CallbackConnect(m_pFW.OnConnect);
		m_pNet.m_pCallbackRecv = new NetBridge.CallbackRecv(m_pFW.OnRecv);
		m_pNet.m_pCallbackClose = new NetBridge.CallbackClose(m_pFW.OnClose);
	}
	/// <summary>
	/// Creates the local-message parser and the handler the c_v requests are pushed to; its receive
	/// callback is MainFw.OnRecvFromClientToVServer.
	/// </summary>
	private void InitLocalMsgData()
	{
		m_pRecvFromLocal = new RecvFromLocal(this);

		m_pMsgHandler = new MsgHandler(100);
		m_pMsgHandler.m_pCallbackRecv = new MsgHandler.CallbackRecv(m_pFW.OnRecvFromClientToVServer);
	}
	/// <summary>
	/// Requires m_pMainCamera to be set already. Each missing audio root is logged and setup goes
	/// on.
	/// </summary>
	private void InitSounds()
	{
		m_pBGSoundDummy = Find.FindChildObject(m_pMainCamera.gameObject, "BgAudioRoot");
		if(null == m_pBGSoundDummy)
		{
			UnityEngine.Debug.LogError("ClientFw::InitSounds() - if(null == m_pBGSoundDummy)");
		}

		m_pEnvSoundDummy = Find.FindChildObject(m_pMainCamera.gameObject, "EnvAudioRoot");
		if(null == m_pEnvSoundDummy)
		{
			UnityEngine.Debug.LogError("ClientFw::InitSounds() - if(null == m_pEnvSoundDummy)");
		}

		m_pEffectSoundDummy = Find.FindChildObject(m_pMainCamera.gameObject, "EffectAudioRoot");
		if(null == m_pEffectSoundDummy)
		{
			UnityEngine.Debug.LogError("ClientFw::InitSounds() - if(null == m_pEffectSoundDummy)");
		}
	}

	/// <summary>
	/// Each flag turns true at the end of its matching Load coroutine; a coroutine that throws
	/// leaves its flag false.
	/// </summary>
	public bool m_IsLoadFinish_Sounds = false;
	public bool m_IsLoadFinish_Files = false;
	public bool m_IsLoadFinish_UIs = false;

		/// <summary>
		/// Loads three effect clips from Resources with 0.1 s pauses and registers each with
		/// SoundCtrl; the load result is not checked, so a missing clip reaches AddEffectSound as
		/// null.
		/// </summary>
		public System.Collections.IEnumerator LoadSounds()
		{
			UnityEngine.AudioClip pSndSrc = UnityEngine.Resources.Load("Sound/Win") as UnityEngine.AudioClip;
			m_pSoundCtrl.AddEffectSound(SoundCtrl.eEffect.WIN, pSndSrc);

			yield return new UnityEngine.WaitForSeconds(0.1f);

			pSndSrc = UnityEngine.Resources.Load("Sound/Lose") as UnityEngine.AudioClip;
			m_pSoundCtrl.AddEffectSound(SoundCtrl.eEffect.LOSE, pSndSrc);

			yield return new UnityEngine.WaitForSeconds(0.1f);

			//	바위 내려 놓는 SOUND
			pSndSrc = UnityEngine.Resources.Load("Sound/DownSton") as UnityEngine.AudioClip;
			m_pSoundCtrl.AddEffectSound(SoundCtrl.eEffect.DROP_ROCK, pSndSrc);

			m_IsLoadFinish_Sounds = true;
		}
	/// <summary>
	/// Reads language data under Lang/&lt;dir&gt;/, with dir taken from MainFw. A missing text file
	/// or a failed table read throws, which ends the coroutine before m_IsLoadFinish_Files is set.
	/// </summary>
	public System.Collections.IEnumerator LoadFiles()
	{
		string tDirName = m_pFW.GetLangDirName();

		Xml<XmlText> pXml = new Xml<XmlText>();
		XmlText pData = pXml.ReadFromResources("Lang/" + tDirName + "/text");
		if (null == pData) { throw new System.Exception("Not Found text.xml"); }
		{
			// Relies on InitSaveData having registered TEXT; otherwise GetSave returns null and
			// Set throws.
			Text pSave = GetSave(savedefine.eSaveID.TEXT) as Text;
			pSave.Set(pData);
		}

		yield return new UnityEngine.WaitForSeconds(0.1f);

		{
			OtherGameTable pSave = GetSave(savedefine.eSaveID.OTHERGAME) as OtherGameTable;
			if (!pSave.ReadFromResources("Lang/" + tDirName + "/other_game")) { throw new System.Exception("Not Found text.xml"); }
		}

		m_IsLoadFinish_Files = true;
	}
	/// <summary>
	/// Builds nine screens, one per 0.1 s step, each hidden at start and added to both maps. Only
	/// OmokPanUI gets the OmokPanUI layer, and MainMenuUI and OmokPanUI are the only two given
	/// false for SetActiveWhenUnVisible. Running this twice throws on the duplicate keys.
	/// </summary>
	public System.Collections.IEnumerator LoadUIs()
	{
		int iUILayer = UnityEngine.LayerMask.NameToLayer("UI");
		int iOmokPanLayer = UnityEngine.LayerMask.NameToLayer("OmokPanUI");
		int iUnVisibleLayer = UnityEngine.LayerMask.NameToLayer("UnVisible");

		{//	매인메뉴.
			UnityEngine.GameObject pTarget = this.LoadUIPrefab("MainMenuUI");
			UI pUI = new MainMenuUI(uidefine.eUIID.MAINMENU, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(false);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			// If the prefab is missing, LoadUIPrefab returns null and this Add throws, which ends
			// the coroutine.
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	오목게임 매뉴.
			UnityEngine.GameObject pTarget = this.LoadUIPrefab("OmokMenuUI");
			UI pUI = new OmokMenuUI(uidefine.eUIID.OMOKMENU, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{	//	오목게임 판
			UnityEngine.GameObject pTarget = this.LoadUIPrefab("OmokPanUI");
			UI pUI = new OmokPanUI(uidefine.eUIID.OMOKPAN, pTarget, this, iOmokPanLayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(false);
			pUI.SetVisible(false);
			this.m_tUI.Add(pUI.GetID(), pUI);
			this.m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	메시지박스
			UnityEngine.GameObject pTarget = this.LoadUIPrefab("MessageBoxUI");
			UI pUI = new MessageBoxUI(uidefine.eUIID.MESSAGEBOX, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	데이터 통신중.
			UnityEngine.GameObject pTarget = this.LoadUIPrefab("DataRevingUI");
			UI pUI = new DataRevingUI(uidefine.eUIID.DATAREVING, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	차단하기.
			UnityEngine.GameObject pTarget = LoadUIPrefab("CutInputUI");
			UI pUI = new CutInputUI(uidefine.eUIID.CUTINPUT, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	랭킹.
			UnityEngine.GameObject pTarget = LoadUIPrefab("RankUI");
			UI pUI = new RankUI(uidefine.eUIID.RANK, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	프로필.
			UnityEngine.GameObject pTarget = LoadUIPrefab("ProfileUI");
			UI pUI = new ProfileUI(uidefine.eUIID.PROFILE, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}
		yield return new UnityEngine.WaitForSeconds(0.1f);

		{//	다른 게임.
			UnityEngine.GameObject pTarget = LoadUIPrefab("OtherGameUI");
			UI pUI = new OtherGameUI(uidefine.eUIID.OTHERGAME, pTarget, this, iUILayer, iUnVisibleLayer);
			pUI.SetActiveWhenUnVisible(true);
			pUI.SetVisible(false);
			m_tUI.Add(pUI.GetID(), pUI);
			m_tUIFinderFromObj.Add(pTarget, pUI);
		}

		m_IsLoadFinish_UIs = true;
	}

	/// <summary>
	/// Registers in both maps; a second UI with the same ID or the same container throws.
	/// </summary>
	public void InsertUI(UI pUI) { m_tUI.Add(pUI.GetID(), pUI); m_tUIFinderFromObj.Add(pUI.GetContainer(), pUI); }
	public NetBridge GetNet() { return m_pNet; }
	/// <summary>
	/// An unknown ID is logged and gives null, so callers that cast and use the result must allow
	/// for that; GetUI follows the same rule.
	/// </summary>
	public Save GetSave(savedefine.eSaveID e)
	{
		if (!m_tSave.ContainsKey(e))
		{
			UnityEngine.Debug.LogError(e);
			return null;
		}
		return m_tSave[e];
	}
	public UI GetUI(uidefine.eUIID e) { if (!m_tUI.ContainsKey(e)) { UnityEngine.Debug.LogError(e); return null; } return m_tUI[e]; }
	/// <summary>
	/// Linear search over registered roots by GameObject name, which LoadUIPrefab sets to the
	/// prefab file name, so "RankUI" finds the rank screen. CompareTo is culture-sensitive, and the
	/// first match or null is returned.
	/// </summary>
	public UI GetUIFromName(string Name)
	{
		foreach(System.Collections.Generic.KeyValuePair<UnityEngine.GameObject, UI> s in m_tUIFinderFromObj)
		{
			if(0 == s.Key.name.CompareTo(Name))	return s.Value;
		}
		return null;
	}
	/// <summary>
	/// Changes only m_tUI; m_tUIFinderFromObj keeps its old entry, so input routing and message
	/// broadcasts still reach whichever UI was registered there.
	/// </summary>
	public void SetUI(uidefine.eUIID e, UI pUI) { m_tUI[e] = pUI; }
	/// <summary>
	/// Covers only IDs 0 through Count-1; absent ones are logged and skipped.
	/// </summary>
	public void SetVisibleUIs(bool Is) 
	{
		for (int i = 0; i < m_tUI.Count; ++i)
		{
			uidefine.eUIID e = (uidefine.eUIID)i;
			if (!m_tUI.ContainsKey(e)) { UnityEngine.Debug.Log("if(!m_tUI.ContainsKey(e)) : " + e); continue; }
			UI pUI = m_tUI[e];
			pUI.SetVisible(Is);
		}
	}
	public void SetVisibleUI(uidefine.eUIID e, bool Is) 
	{
		if (!m_tUI.ContainsKey(e)) { UnityEngine.Debug.Log("ClientFw::SetVisible() - check - " + e); return; }
		UI pUI = m_tUI[e];
		pUI.SetVisible(Is);
	}
	/// <summary>
	/// An unregistered ID gives false without logging.
	/// </summary>
	public bool IsVisibleUI(uidefine.eUIID e) { if (!m_tUI.ContainsKey(e)) { return false; } UI pUI = m_tUI[e]; return pUI.IsVisible(); }
	public int GetUICount() { return m_tUI.Count; }

	public UnityEngine.Camera GetMainCamera() { return m_pMainCamera; }
	public UnityEngine.Camera GetUICamera() { return m_pUICamera; }
	public UnityEngine.GameObject GetBGSoundDummy() { return m_pBGSoundDummy; }
	public UnityEngine.GameObject GetEnvSoundDummy() { return m_pEnvSoundDummy; }
	public UnityEngine.GameObject GetEffectSoundDummy() { return m_pEffectSoundDummy; }

	public AdmobViewManager GetAD() { return m_pAdMng; }

	/// <summary>
	/// Only two events are handled and any other ID is ignored. EVENT_FORCE_GAME_ESCAP sends,
	/// through the local handler and in this order, the escape request, hides for OMOKMENU and
	/// OMOKPAN, a main-menu refresh and a main-menu show.
	/// </summary>
	public void OnUpdateEvent(eventdefine.eEventID e)
	{
		switch (e)
		{
		case eventdefine.eEventID.EVENT_GAME_EXIT:
			UnityEngine.Application.Quit();
			break;
		case eventdefine.eEventID.EVENT_FORCE_GAME_ESCAP:
			{
				request_force_game_escape_c_v s = request_force_game_escape_c_v.GetInstance();
				this.Send_request_force_game_escape_c_v(s);
			}
			{
				request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
				s.m_eId = uidefine.eUIID.OMOKMENU;
				s.m_bVisible = 0;
				this.Send_request_ui_visible_c_v(s);
			}
			{
				request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
				s.m_eId = uidefine.eUIID.OMOKPAN;
				s.m_bVisible = 0;
				this.Send_request_ui_visible_c_v(s);
			}
			{
				request_ui_updatecontents_c_v s = request_ui_updatecontents_c_v.GetInstance();
				s.m_eId = uidefine.eUIID.MAINMENU;
				this.Send_request_ui_updatecontents_c_v(s);
			}
			{
				request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
				s.m_eId = uidefine.eUIID.MAINMENU;
				s.m_bVisible = 1;
				this.Send_request_ui_visible_c_v(s);
			}

			break;
		}
	}

	/// <summary>
	/// On Android an Escape release opens a quit confirmation and returns at once, so that frame
	/// skips the event drain, UI updates, controllers and both channel pumps.
	/// </summary>
	public void OnUpdate(float dt)
	{
		if (UnityEngine.RuntimePlatform.Android == UnityEngine.Application.platform)
		{
			if (UnityEngine.Input.GetKeyUp(UnityEngine.KeyCode.Escape))
			{
				User pUserSave = this.GetUser();
				Text pTextSave = this.GetText();

				// The in-game text is used only while a game is running and at least one turn has
				// passed; a turn count of 0 gets the plain exit text. EVENT_GAME_EXIT is passed as
				// the OK button's event.
				if (pUserSave.IsGaming() && pUserSave.GetTurnCount() > 0)
				{
					this.ShowTwoBtnMessageBox(pTextSave.m_Text.REALLY_DO_GAME_EXIT_OF_GAMING, null, eventdefine.eEventID.EVENT_GAME_EXIT);
				}
				else
				{
					this.ShowTwoBtnMessageBox(pTextSave.m_Text.REALLY_DO_GAME_EXIT, null, eventdefine.eEventID.EVENT_GAME_EXIT);
				}

				return;
			}
		}

		// Drains until empty, so events queued by a handler during this loop also run this frame.
		while (0 < m_tEvent.Count)
		{
			Event pE = m_tEvent.Dequeue() as Event;
			this.SendEvent(pE.m_e);
		}

		// Hidden UIs are skipped unless IsAlwaysUpdate is true.
		for (int i = 0; i < m_tUI.Count; ++i)
		{
			uidefine.eUIID e = (uidefine.eUIID)i;
			if (!m_tUI.ContainsKey(e)) continue;
			UI pUI = m_tUI[e];
			if (pUI.IsVisible() || pUI.IsAlwaysUpdate()) pUI.Update(dt);
		}

		m_pSoundCtrl.Update(dt);
		m_pPacketSqCtrl.Update(dt);
		m_pDataRecvCheckCtrl.Update(dt);

		// The network and the local handler are pumped last, after the UIs and controllers have
		// run for this frame.
		m_pNet.Update();
		m_pMsgHandler.Update();
	}
	public void OnHover(UnityEngine.GameObject over) { }
	/// <summary>
	/// Starts at the clicked object's parent and climbs to the first ancestor whose name ends in
	/// "UI". "MainMenuUI" matches; "UIRoot" contains UI but ends in "ot", so the climb goes on. It
	/// stops at that first match even if it is unregistered, so a registered screen further up is
	/// then not reached.
	/// </summary>
	public void OnClick(UnityEngine.GameObject over) 
	{ 
		UnityEngine.Debug.Log("Call Client::OnClick()" + over.name);

		UnityEngine.Transform pTr = over.transform.parent;
		while (null != (UnityEngine.Object)pTr)
		{
			// Contains guarantees a length of at least 2, so Substring cannot go out of range.
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					pUI.OnClick(over);
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	/// <summary>
	/// Forwards to every ID 0 through Count-1 with no ContainsKey check, so each of those IDs must
	/// be registered.
	/// </summary>
	public void OnBannerClick(string pStr)
	{
		UnityEngine.Debug.Log("ClientFw::OnBannerClick()");

		for (int i = 0; i < m_tUI.Count; ++i)
		{
			UI pUI = m_tUI[(uidefine.eUIID)i];
			pUI.OnBannerClick(pStr);
		}
	}
	/// <summary>
	/// Same ancestor climb as OnClick; the press is forwarded only when UICamera.currentTouch
	/// reports this object as the pressed one.
	/// </summary>
	public void OnPressOn(UnityEngine.GameObject over) 
	{
		UnityEngine.Debug.Log("ClientFw::OnPress(GameObject over)");

		UnityEngine.Transform pTr = over.transform.parent;
		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];

					if(UICamera.currentTouch.pressed == over)
					{
						pUI.OnPress(over, true); 
					}
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	/// <summary>
	/// Mirrors OnPressOn but reports false, with the same currentTouch check.
	/// </summary>
	public void OnPressOff(UnityEngine.GameObject over) 
	{
		UnityEngine.Debug.Log("ClientFw::OnPress(GameObject over)");

		UnityEngine.Transform pTr = over.transform.parent;
		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					if(UICamera.currentTouch.pressed == over)
					{
						pUI.OnPress(over, false);
					}
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	/// <summary>
	/// Objects without a UIInput are ignored; otherwise the input's selected state goes to the
	/// owning UI.
	/// </summary>
	public void OnSelect(UnityEngine.GameObject over)
	{
		UnityEngine.Debug.Log("ClientFw::OnSelect(GameObject over)");

		UnityEngine.Transform pTr = over.transform.parent;
		UIInput pInput = over.GetComponent(typeof(UIInput)) as UIInput;
		if(null == pInput) return;

		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					pUI.OnSelect(over, pInput.selected);
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	public void OnDoubleClick(UnityEngine.GameObject over) { }
	public void OnDrag(UnityEngine.GameObject over) { }
	public void OnDrop(UnityEngine.GameObject over) { }
	/// <summary>
	/// Objects without a UISlider are ignored; otherwise sliderValue goes to the owning UI.
	/// </summary>
	public void OnSliderChange(UnityEngine.GameObject over) 
	{
		UnityEngine.Debug.Log("Call ClientFw::OnSliderChange()" + over.name);

		UnityEngine.Transform pTr = over.transform.parent;
		UISlider pSlider = over.GetComponent(typeof(UISlider)) as UISlider;
		if(null == pSlider) return;

		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					pUI.OnSliderChange(over, pSlider.sliderValue);
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	/// <summary>
	/// Passes the text of the input's label to the owning UI; objects without a UIInput are
	/// ignored.
	/// </summary>
	public void OnSubmit(UnityEngine.GameObject over) 
	{
		UnityEngine.Debug.Log("Call ClientFw::OnSliderChange()" + over.name);

		UnityEngine.Transform pTr = over.transform.parent;
		UIInput pInput = over.GetComponent(typeof(UIInput)) as UIInput;
		if(null == pInput) return;

		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					pUI.OnSubmit(over, pInput.label.text);
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	/// <summary>
	/// Forwards the checkbox's isChecked state; objects without a UICheckbox are ignored.
	/// </summary>
	public void OnActivate(UnityEngine.GameObject over) 
	{
		UnityEngine.Debug.Log("Call ClientFw::OnActivate()" + over.name);
		UnityEngine.Transform pTr = over.transform.parent;
		UICheckbox pCheckBox = over.GetComponent(typeof(UICheckbox)) as UICheckbox;
		if(null == pCheckBox) return;

		while (null != (UnityEngine.Object)pTr)
		{
			if (pTr.name.Contains("UI") && (0 == pTr.name.Substring(pTr.name.Length - 2, 2).CompareTo("UI")))
			{
				if (m_tUIFinderFromObj.ContainsKey(pTr.gameObject))
				{
					UI pUI = m_tUIFinderFromObj[pTr.gameObject];
					pUI.OnActivate(over, pCheckBox.isChecked);
				}
				pTr = null;
			}
			else
			{
				pTr = pTr.parent;
			}
		}
	}
	public void OnTriggerEnter(UnityEngine.Collider other) { }

	public DataRecvCheckCtrl GetDataRecvCheckCtrl() { return m_pDataRecvCheckCtrl; }
	public SoundCtrl GetSoundCtrl() { return m_pSoundCtrl; }
	public PacketSqCtrl GetPacketSqCtrl() { return m_pPacketSqCtrl; }

	/// <summary>
	/// Loads from Prefab/View/ and instantiates with no parent; a missing prefab gives null.
	/// Renaming to the file name drops the "(Clone)" suffix that Instantiate adds.
	/// </summary>
	public UnityEngine.GameObject LoadViewPrefab(string tFileName)
	{
		UnityEngine.GameObject pPrefab = UnityEngine.Resources.Load("Prefab/View/" + tFileName, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		if (null == pPrefab)
		{
			return null;
		}

		UnityEngine.GameObject pTarget = UnityEngine.Object.Instantiate(pPrefab) as UnityEngine.GameObject;
		if (null == pTarget)
		{
			return null;
		}
		pTarget.name = tFileName;

		return pTarget;
	}
	/// <summary>
	/// Places the instance under the UI camera with unit local scale and names it after the file,
	/// so a name such as "MainMenuUI" matches the "UI" suffix that input routing looks for.
	/// </summary>
	public UnityEngine.GameObject LoadUIPrefab(string tFileName)
	{
		//	UI Prefab 파일은 Resource 폴더에 위치 되어 있다.
		UnityEngine.GameObject pPrefab = UnityEngine.Resources.Load("Prefab/UI/" + tFileName, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		if (null == pPrefab)
		{
			return null;
		}

		UnityEngine.GameObject pTarget = UnityEngine.Object.Instantiate(pPrefab) as UnityEngine.GameObject;
		if (null == pTarget)
		{
			return null;
		}
		pTarget.transform.parent = m_pUICamera.transform;
		pTarget.transform.localScale = UnityEngine.Vector3.one;
		pTarget.name = tFileName;
		#region UI 카메라 처리.
		// Points anchor, stretch, clip, transform-animation and tooltip components at the UI
		// camera, and makes sliders, inputs and checkboxes report to the main camera's GameObject.
		// This GetComponentsInChildren overload skips inactive children, so those keep their
		// prefab settings.
		UnityEngine.Component[] comArray = pTarget.GetComponentsInChildren(typeof(UIAnchor));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UIAnchor com = comArray[i] as UIAnchor;
			com.uiCamera = m_pUICamera;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UIStretch));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UIStretch com = comArray[i] as UIStretch;
			com.uiCamera = m_pUICamera;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UIClipPanelCalculater));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UIClipPanelCalculater com = comArray[i] as UIClipPanelCalculater;
			com.uiCamera = m_pUICamera;
			// The clip calculator is also switched on once its camera is set.
			com.enabled = true;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UITransformAnimation));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UITransformAnimation com = comArray[i] as UITransformAnimation;
			com.UICamera = m_pUICamera;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UISlider));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UISlider com = comArray[i] as UISlider;
			com.eventReceiver = m_pMainCamera.gameObject;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UIInput));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UIInput com = comArray[i] as UIInput;
			com.eventReceiver = m_pMainCamera.gameObject;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UICheckbox));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UICheckbox com = comArray[i] as UICheckbox;
			com.eventReceiver = m_pMainCamera.gameObject;
		}
		comArray = pTarget.GetComponentsInChildren(typeof(UITooltip));
		for (int i = 0; i < comArray.Length; ++i)
		{
			UITooltip com = comArray[i] as UITooltip;
			com.uiCamera = m_pUICamera;
		}
		#endregion (UI 카메라 처리.)

		return pTarget;
	}
	/// <summary>
	/// Same as LoadViewPrefab but loads from Prefab/Building/.
	/// </summary>
	public UnityEngine.GameObject LoadBuildingPrefab(string tFileName)
	{
		UnityEngine.GameObject pPrefab = UnityEngine.Resources.Load("Prefab/Building/" + tFileName, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		if (null == pPrefab)
		{
			return null;
		}

		UnityEngine.GameObject pTarget = UnityEngine.Object.Instantiate(pPrefab) as UnityEngine.GameObject;
		if (null == pTarget)
		{
			return null;
		}
		pTarget.name = tFileName;

		return pTarget;
	}
	/// <summary>
	/// Same as LoadViewPrefab but loads from Prefab/Effect/.
	/// </summary>
	public UnityEngine.GameObject LoadEffectPrefab(string tFileName)
	{
		UnityEngine.GameObject pPrefab = UnityEngine.Resources.Load("Prefab/Effect/" + tFileName, typeof(UnityEngine.GameObject)) as UnityEngine.GameObject;
		if (null == pPrefab)
		{
			return null;
		}

		UnityEngine.GameObject pTarget = UnityEngine.Object.Instantiate(pPrefab) as UnityEngine.GameObject;
		if (null == pTarget)
		{
			return null;
		}
		pTarget.name = tFileName;

		return pTarget;
	}
	/// <summary>
	/// Null is ignored; Destroy takes effect after the current frame's update, not at once.
	/// </summary>
	public void UnLoadPrefab(UnityEngine.GameObject pTarget)
	{
		if (null != pTarget)
		{
			UnityEngine.Object.Destroy(pTarget);
		}
	}
	/// <summary>
	/// Copies the local and then the world transform while under the source's parent, keeps the
	/// source's name, then moves the clone under pParent. Setting transform.parent keeps the world
	/// pose, so the clone stays where the source is.
	/// </summary>
	public UnityEngine.GameObject GetCloneObject(UnityEngine.GameObject pParent, UnityEngine.GameObject pSrc)
	{
		UnityEngine.GameObject pClone = UnityEngine.Object.Instantiate(pSrc) as UnityEngine.GameObject;
		if (null == pClone)
		{
			return null;
		}
		pClone.transform.parent = pSrc.transform.parent;
		pClone.transform.localScale = pSrc.transform.localScale;
		pClone.transform.localRotation = pSrc.transform.localRotation;
		pClone.transform.localPosition = pSrc.transform.localPosition;
		pClone.transform.rotation = pSrc.transform.rotation;
		pClone.transform.position = pSrc.transform.position;
		pClone.name = pSrc.name;
		pClone.transform.parent = pParent.transform;

		return pClone;
	}

	/// <summary>
	/// The as-casts give null if the table is missing or of another type.
	/// </summary>
	public User GetUser()
	{
		return this.GetSave(savedefine.eSaveID.USER) as User;
	}
	public Text GetText()
	{
		return this.GetSave(savedefine.eSaveID.TEXT) as Text;
	}
	
	/// <summary>
	/// OK-only box; it passes NUM_OF_EVENTID, the same value ShowTwoBtnMessageBox uses as its
	/// default event.
	/// </summary>
	public void ShowOneBtnMessageBox(string msg, DataRecvCheckCmd pSendAfterOkClicked = null)
	{
		MessageBoxUI pMessageBox = this.GetUI(uidefine.eUIID.MESSAGEBOX) as MessageBoxUI;
		pMessageBox.Reset();
		pMessageBox.SetBoxType(MessageBoxUI.eType.OK, pSendAfterOkClicked, eventdefine.eEventID.NUM_OF_EVENTID);
		pMessageBox.SetMessage(msg);
		pMessageBox.UpdateContents();
		pMessageBox.SetVisibleStart(true);
	}
	/// <summary>
	/// Reset runs first, then type, message and contents are set before SetVisibleStart shows the
	/// box.
	/// </summary>
	public void ShowTwoBtnMessageBox(string msg, DataRecvCheckCmd pSendAfterOkClicked = null, eventdefine.eEventID eSendMsgAfterOkClicked = eventdefine.eEventID.NUM_OF_EVENTID)
	{
		MessageBoxUI pMessageBox = this.GetUI(uidefine.eUIID.MESSAGEBOX) as MessageBoxUI;
		pMessageBox.Reset();
		pMessageBox.SetBoxType(MessageBoxUI.eType.OK_AND_CANCEL, pSendAfterOkClicked, eSendMsgAfterOkClicked);
		pMessageBox.SetMessage(msg);
		pMessageBox.UpdateContents();
		pMessageBox.SetVisibleStart(true);
	}

	/// <summary>
	/// Sets the layer on the object and, recursively and depth first, on its whole subtree; a null
	/// object is only warned about.
	/// </summary>
	public void ChangeLayer(UnityEngine.GameObject pObj, int layer)
	{
		if (null == pObj) { UnityEngine.Debug.LogWarning("ClientFw::ChangeLayer() - error - if(null == pObj)"); return; }

		pObj.layer = layer;

		for (int i = 0; i < pObj.transform.GetChildCount(); ++i)
		{
			UnityEngine.Transform pTr = pObj.transform.GetChild(i);

			this.ChangeLayer(pTr.gameObject, layer);
		}
	}

	/// <summary>
	/// Indexes directly; the constructor always registers LOADING, so this lookup holds after
	/// construction.
	/// </summary>
	public LoadingUI GetLoadingUI() { return m_tUI[uidefine.eUIID.LOADING] as LoadingUI; }
	public CutInputUI GetCutInputUI() { return this.GetUI(uidefine.eUIID.CUTINPUT) as CutInputUI; }

	/// <summary>
	/// Thin wrappers over SoundCtrl; IsDirect is passed through unchanged.
	/// </summary>
	public void PlayLoadingBG(bool IsDirect) { m_pSoundCtrl.PlayBGSound(SoundCtrl.eBG.LOADING, IsDirect); }
	public void PlayStoryViewBG(bool IsDirect) { m_pSoundCtrl.PlayBGSound(SoundCtrl.eBG.STORYVIEW, IsDirect); }
	public void PlayPlanetViewBG(bool IsDirect) { m_pSoundCtrl.PlayBGSound(SoundCtrl.eBG.PLANETVIEW, IsDirect); }
	public void PlaySpaceViewBG(bool IsDirect) { m_pSoundCtrl.PlayBGSound(SoundCtrl.eBG.SPACEVIEW, IsDirect); }
	public void NextPlayPlanetViewBG() { m_pSoundCtrl.NextPlayBGSound(SoundCtrl.eBG.PLANETVIEW); }
	public void NextPlaySpaceViewBG() { m_pSoundCtrl.NextPlayBGSound(SoundCtrl.eBG.SPACEVIEW); }
	public void StopBG() { m_pSoundCtrl.StopBGSound(); }
	public bool IsExistCurrentBG() { return m_pSoundCtrl.IsExistCurrentBGSound(); }

	public void PlayEffectSound(SoundCtrl.eEffect eff) { m_pSoundCtrl.PlayEffectSound(eff); }

	public void PlayEffectSound(string tString) { m_pSoundCtrl.PlayEffectSound(tString); }
	/// <summary>
	/// Must be started as a coroutine; called plainly, neither the wait nor the sound runs.
	/// </summary>
	public System.Collections.IEnumerator PlayEffectSound(SoundCtrl.eEffect eff, float fDelaySec)
	{
		yield return new UnityEngine.WaitForSeconds(fDelaySec);

		m_pSoundCtrl.PlayEffectSound(eff);
	}

	/// <summary>
	/// Forwards to Recv, then PacketSqCtrl, and asks for DATAREVING to be shown whether or not the
	/// connection succeeded.
	/// </summary>
	public void OnConnect(bool IsConnected)
	{
		m_pRecv.OnConnect(m_pNet, IsConnected);
		m_pPacketSqCtrl.OnConnect(m_pNet, IsConnected);

		{
			request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
			s.m_eId = uidefine.eUIID.DATAREVING;
			s.m_bVisible = 1;
			this.Send_request_ui_visible_c_v(s);
		}
	}
	/// <summary>
	/// Only forwards; DATAREVING visibility is not changed here.
	/// </summary>
	public void OnClose()
	{
		m_pRecv.OnClose(m_pNet);
		m_pPacketSqCtrl.OnClose(m_pNet);
	}
	/// <summary>
	/// A parsed reply goes to the receive checker, then the packet sequencer, then every UI in
	/// m_tUIFinderFromObj, LoadingUI included; a null parse result is only logged.
	/// </summary>
	public void OnRecv(byte bGroup, byte bMsg, PacketReader pReader)
	{
		Protocol pProtocol = m_pRecv.OnRecv(m_pNet, bGroup, bMsg, pReader);
		if (null != pProtocol)
		{
			m_pDataRecvCheckCtrl.OnRecv(m_pNet, bGroup, bMsg, pProtocol);
			m_pPacketSqCtrl.OnRecv(m_pNet, bGroup, bMsg, pProtocol);

			System.Collections.Generic.Dictionary<UnityEngine.GameObject, UI>.Enumerator e = m_tUIFinderFromObj.GetEnumerator();
			while (e.MoveNext())
			{
				UI pUI = e.Current.Value as UI;
				pUI.OnUpdateMsg(bGroup, bMsg, pProtocol);
			}
		}
		else
		{
			UnityEngine.Debug.LogError("ClientFw::OnRecv()");
		}
	}
	/// <summary>
	/// Local replies skip both controllers and go only to the UIs.
	/// </summary>
	public void OnRecvFromLocal(byte bGroup, byte bMsg, PacketReader pReader)
	{
		Protocol pProtocol = m_pRecvFromLocal.OnRecv(bGroup, bMsg, pReader);
		if (null != pProtocol)
		{
			System.Collections.Generic.Dictionary<UnityEngine.GameObject, UI>.Enumerator e = m_tUIFinderFromObj.GetEnumerator();
			while (e.MoveNext())
			{
				UI pUI = e.Current.Value as UI;
				pUI.OnUpdateMsg(bGroup, bMsg, pProtocol);
			}
		}
		else
		{
			UnityEngine.Debug.LogError("ClientFw::OnRecvFromLocal(): bGroup-" + (protocol_def.eGroup)bGroup + ", bMsg-" + bMsg);
		}
	}

	/// <summary>
	/// Writes the UI ID as an int, then the visibility flag as one byte, and pushes it under
	/// CV_MSG.
	/// </summary>
	public void Send_request_ui_visible_c_v(request_ui_visible_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_eId);
		m_pWriter.AddByte(s.m_bVisible);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_UI_VISIBLE_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// Only the UI ID is written.
	/// </summary>
	public void Send_request_ui_updatecontents_c_v(request_ui_updatecontents_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_eId);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_UI_UPDATECONTENTS_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// No payload; the message ID alone identifies this request, as with entry, current opponent,
	/// game start, restart and force escape.
	/// </summary>
	public void Send_request_inven_items_c_v(request_inven_items_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_INVEN_ITEMS_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// The item value is written as an int.
	/// </summary>
	public void Send_request_item_use_c_v(request_item_use_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_eCmp);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_ITEM_USE_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_entry_c_v(request_entry_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_ENTRY_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// The opponent value is written as an int; Send_request_vs_info_c_v uses the same layout.
	/// </summary>
	public void Send_request_change_vs_c_v(request_change_vs_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_eVs);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_CHANGE_VS_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_curr_vs_c_v(request_curr_vs_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_CURR_VS_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_vs_info_c_v(request_vs_info_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_eVs);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_VS_INFO_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_game_start_c_v(request_game_start_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_GAME_START_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_game_restart_c_v(request_game_restart_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_GAME_RESTART_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	public void Send_request_force_game_escape_c_v(request_force_game_escape_c_v s)
	{
		m_pWriter.Reset();
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_FORCE_GAME_ESCAPE_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// Writes m_ec, X and Y as three ints in that order.
	/// </summary>
	public void Send_request_pawn_position_c_v(request_pawn_position_c_v s)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)s.m_ec);
		m_pWriter.AddInt(s.m_iX);
		m_pWriter.AddInt(s.m_iY);
		m_pMsgHandler.Push((byte)protocol_def.eGroup.CV_MSG, (byte)protocol_def.eCV_Msg.REQUEST_PAWN_POSITION_C_V, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());		
	}
	/// <summary>
	/// Starts the connection and asks for DATAREVING to be shown; OnConnect asks again when the
	/// result arrives.
	/// </summary>
	public void Connect(string pIP, int iPort, bool IsUseThread)
	{
		m_pNet.Connect(pIP, iPort, IsUseThread);

		{
			request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
			s.m_eId = uidefine.eUIID.DATAREVING;
			s.m_bVisible = 1;
			this.Send_request_ui_visible_c_v(s);
		}
	}
	/// <summary>
	/// Writes the account with 13 as AddString's length argument and pushes it to the server, then
	/// registers with DataRecvCheckCtrl a command that holds the sent fields.
	/// </summary>
	public void Send_request_account_certify_u_s(string pAccount)
	{
		m_pWriter.Reset();
		m_pWriter.AddString(pAccount, 13);
		m_pNet.SendPush((byte)protocol_def.eGroup.USER_SERVER, (byte)protocol_server.eMsg.REQUEST_ACCOUNT_CERTIFY_U_S, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());

		DataRecvCheckCtrl pCtrl = this.GetDataRecvCheckCtrl();
		cmd_request_account_certify_u_s pCmd = new cmd_request_account_certify_u_s(pCtrl);
		request_account_certify_u_s pSend = new request_account_certify_u_s();
		pSend.m_pAccount = pAccount;
		pCmd.SetSendProtocol(pSend);
		pCtrl.PushCmd(pCmd);
	}
	/// <summary>
	/// The game key is written as an int, and a command holding it is registered after the push.
	/// </summary>
	public void Send_request_create_new_random_account_u_s(define.eGameKey egk)
	{
		m_pWriter.Reset();
		m_pWriter.AddInt((int)egk);
		m_pNet.SendPush((byte)protocol_def.eGroup.USER_SERVER, (byte)protocol_server.eMsg.REQUEST_CREATE_NEW_RANDOM_ACCOUNT_U_S, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());

		DataRecvCheckCtrl pCtrl = this.GetDataRecvCheckCtrl();
		cmd_request_create_new_random_account_u_s pCmd = new cmd_request_create_new_random_account_u_s(pCtrl);
		request_create_new_random_account_u_s pSend = new request_create_new_random_account_u_s();
		pSend.m_eGameKey = egk;
		pCmd.SetSendProtocol(pSend);
		pCtrl.PushCmd(pCmd);
	}
	/// <summary>
	/// Two ushorts: the drop count, then the accumulated seconds.
	/// </summary>
	public void Send_request_send_victory_info_u_s(ushort usDropCount, ushort usAccumSec)
	{
		m_pWriter.Reset();
		m_pWriter.AddUShort(usDropCount);
		m_pWriter.AddUShort(usAccumSec);
		m_pNet.SendPush((byte)protocol_def.eGroup.USER_SERVER, (byte)protocol_server.eMsg.REQUEST_SEND_VICTORY_INFO_U_S, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());

		DataRecvCheckCtrl pCtrl = this.GetDataRecvCheckCtrl();
		cmd_request_send_victory_info_u_s pCmd = new cmd_request_send_victory_info_u_s(pCtrl);
		request_send_victory_info_u_s pSend = new request_send_victory_info_u_s();
		pSend.m_usDropCount = usDropCount;
		pSend.m_usAccumSec = usAccumSec;
		pCmd.SetSendProtocol(pSend);
		pCtrl.PushCmd(pCmd);
	}
	/// <summary>
	/// Queues four steps on PacketSqCtrl: connect to define.IP and define.PORT, certify pAccount
	/// or, when it is empty, create a random OMOK account, send the victory info, then disconnect.
	/// pAccount must not be null, since its Length is read.
	/// </summary>
	public void Sq_request_send_victory_info_u_s(string pAccount, uint uiDropCount, uint uiAccumSec)
	{
		PacketSqCtrl pCtrl = this.GetPacketSqCtrl();

		{
			Sq_Connect pSq = new Sq_Connect(this);
			pSq.SetIP(define.IP);
			pSq.SetPort(define.PORT);
			pCtrl.PushCmd(pSq);
		}

		if (0 < pAccount.Length)
		{
			Sq_request_account_certify_u_s pSq = new Sq_request_account_certify_u_s(this);
			pSq.SetAccount(pAccount);
			pCtrl.PushCmd(pSq);
		}
		else
		{
			Sq_request_create_new_random_account_u_s pSq = new Sq_request_create_new_random_account_u_s(this);
			pSq.SetGameKey(define.eGameKey.OMOK);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_request_send_victory_info_u_s pSq = new Sq_request_send_victory_info_u_s(this);
			pSq.SetDropCount(uiDropCount);
			pSq.SetAccumSec(uiAccumSec);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_Disconnect pSq = new Sq_Disconnect(this);
			pCtrl.PushCmd(pSq);
		}
	}
	/// <summary>
	/// uiReqPageIndex is cast to int without a check, so its bits are sent unchanged; 4294967295,
	/// for example, goes out as -1.
	/// </summary>
	public void Send_request_rank_list_u_s(byte bReq, uint uiReqPageIndex)
	{
		m_pWriter.Reset();
		m_pWriter.AddByte(bReq);
		m_pWriter.AddInt((int)uiReqPageIndex);
		m_pNet.SendPush((byte)protocol_def.eGroup.USER_SERVER, (byte)protocol_server.eMsg.REQUEST_RANK_LIST_U_S, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());

		DataRecvCheckCtrl pCtrl = this.GetDataRecvCheckCtrl();
		cmd_request_rank_list_u_s pCmd = new cmd_request_rank_list_u_s(pCtrl);
		request_rank_list_u_s pSend = new request_rank_list_u_s();
		pSend.m_bReq = bReq;
		pSend.m_uiPageIndex = uiReqPageIndex;
		pCmd.SetSendProtocol(pSend);
		pCtrl.PushCmd(pCmd);
	}
	/// <summary>
	/// Same connect, account and disconnect chain as the victory sequence, with the rank-list
	/// request in the middle.
	/// </summary>
	public void Sq_request_rank_list_u_s(string pAccount, byte bReq, uint uiReqPageIndex)
	{
		PacketSqCtrl pCtrl = this.GetPacketSqCtrl();

		{
			Sq_Connect pSq = new Sq_Connect(this);
			pSq.SetIP(define.IP);
			pSq.SetPort(define.PORT);
			pCtrl.PushCmd(pSq);
		}

		if (0 < pAccount.Length)
		{
			Sq_request_account_certify_u_s pSq = new Sq_request_account_certify_u_s(this);
			pSq.SetAccount(pAccount);
			pCtrl.PushCmd(pSq);
		}
		else
		{
			Sq_request_create_new_random_account_u_s pSq = new Sq_request_create_new_random_account_u_s(this);
			pSq.SetGameKey(define.eGameKey.OMOK);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_request_rank_list_u_s pSq = new Sq_request_rank_list_u_s(this);
			pSq.SetReq(bReq);
			pSq.SetReqPageIndex(uiReqPageIndex);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_Disconnect pSq = new Sq_Disconnect(this);
			pCtrl.PushCmd(pSq);
		}
	}

	/// <summary>
	/// Built like the certify request: the account with length argument 13, then a matching command
	/// for DataRecvCheckCtrl.
	/// </summary>
	public void Send_request_rank_u_s(string pAccount)
	{
		m_pWriter.Reset();
		m_pWriter.AddString(pAccount, 13);
		m_pNet.SendPush((byte)protocol_def.eGroup.USER_SERVER, (byte)protocol_server.eMsg.REQUEST_RANK_U_S, m_pWriter.GetPacketData(), m_pWriter.GetPacketSize());

		DataRecvCheckCtrl pCtrl = this.GetDataRecvCheckCtrl();
		cmd_request_rank_u_s pCmd = new cmd_request_rank_u_s(pCtrl);
		request_rank_u_s pSend = new request_rank_u_s();
		pSend.m_pAccount = pAccount;
		pCmd.SetSendProtocol(pSend);
		pCtrl.PushCmd(pCmd);
	}
	/// <summary>
	/// Five steps: connect, the account step, the rank-list request, the own-rank request for
	/// pAccount, then disconnect. With an empty account the own-rank step still gets the empty
	/// string.
	/// </summary>
	public void Sq_request_rank_list_u_s_N_request_rank_u_s(string pAccount, byte bReq, uint uiReqPageIndex)
	{
		PacketSqCtrl pCtrl = this.GetPacketSqCtrl();

		{
			Sq_Connect pSq = new Sq_Connect(this);
			pSq.SetIP(define.IP);
			pSq.SetPort(define.PORT);
			pCtrl.PushCmd(pSq);
		}

		if (0 < pAccount.Length)
		{
			Sq_request_account_certify_u_s pSq = new Sq_request_account_certify_u_s(this);
			pSq.SetAccount(pAccount);
			pCtrl.PushCmd(pSq);
		}
		else
		{
			Sq_request_create_new_random_account_u_s pSq = new Sq_request_create_new_random_account_u_s(this);
			pSq.SetGameKey(define.eGameKey.OMOK);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_request_rank_list_u_s pSq = new Sq_request_rank_list_u_s(this);
			pSq.SetReq(bReq);
			pSq.SetReqPageIndex(uiReqPageIndex);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_request_rank_u_s pSq = new Sq_request_rank_u_s(this);
			pSq.SetAccount(pAccount);
			pCtrl.PushCmd(pSq);
		}

		{
			Sq_Disconnect pSq = new Sq_Disconnect(this);
			pCtrl.PushCmd(pSq);
		}
	}
}
