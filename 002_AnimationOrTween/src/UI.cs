/*
 * Base for screens: it keeps the framework, a root container and two layer numbers, and shows or
 * hides the container by moving it between those layers, optionally also toggling its active
 * state. Each frame, Update first serves queued requests to refresh UIClipPanelCalculater targets,
 * one call per frame, then hands over to the subclass OnUpdate. Request entries come from a static
 * pool shared by every screen and go back to it when finished. Subclasses supply visibility
 * transitions, content refresh and server message handling, and override only the input events
 * they need.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public abstract class UI
{
	public class ClipPanelCalElem
	{
		public UIClipPanelCalculater m_pTargetCpc;
		public Int32 m_iccUpdateCount;
		public Int32 m_iLoopCount;

		public ClipPanelCalElem	()
		{
		}

		public void Reset()
		{
			m_pTargetCpc 	= null;
			m_iccUpdateCount 	= 0;
			m_iLoopCount 		= 0;
		}
	}
	
	public abstract void Reset();
	
	private ClientFw m_pFW = null;

	private GameObject m_Container = null;

	/// <summary>
	/// Pending refresh requests. Only the front entry is served per frame, so later requests wait
	/// until it is finished.
	/// </summary>
	private Queue<ClipPanelCalElem> m_tClipPanelCalQueue = new Queue<ClipPanelCalElem>(20);
	
	private uidefine.eUIID m_eID = uidefine.eUIID.NUM_OF_UIID;

	private Int32 m_iVisibleLayer = -1;
	private Int32 m_iUnVisibleLayer = -1;
	
	/// <summary>
	/// When true, hiding also deactivates the container and showing reactivates it; when false,
	/// only the layer changes.
	/// </summary>
	private Boolean m_IsSetActiveWhenUnVisible = true;
	private Boolean m_IsAlwaysUpdate = false;


	public UI(
		uidefine.eUIID eID,
		GameObject pContainer, 
		ClientFw pFW, 
		int iVisibleLayer, 
		int iUnVisibleLayer)
	{
		if (null == pContainer)
		{
			Debug.Log("UI() - error - if(null == pContainer)");
		}

		m_iVisibleLayer = iVisibleLayer;
		m_iUnVisibleLayer = iUnVisibleLayer;
		m_eID = eID;
		
		m_Container = pContainer;
		m_pFW = pFW;

		// The pool is static, so only the first screen constructed finds it empty and fills it up
		// to its maximum size; later screens reuse those entries.
		if (ms_tPool.GetSize() <= 0)
		{
			for (Int32 i = 0; i < ms_tPool.GetMaxSize(); ++i)
			{
				ClipPanelCalElem pNew = new ClipPanelCalElem();
				ms_tPool.Regist(pNew);
			}
		}
	}

	/// <summary>
	/// Shared by all screens and created with a capacity of 200 request entries.
	/// </summary>
	static Pool<ClipPanelCalElem> ms_tPool = new Pool<ClipPanelCalElem>(200);
	
	public void Destory()
	{
	}

	public uidefine.eUIID GetID()
	{
		return (m_eID);
	}
	
	public ClientFw GetFramework()
	{
		return (m_pFW);
	}
	
	public GameObject GetContainer()
	{
		return (m_Container);
	}

	public Int32 GetVisibleLayer()
	{
		return (m_iVisibleLayer);
	}

	public Int32 GetUnVisibleLayer()
	{
		return (m_iUnVisibleLayer);
	}

	public void SetActiveWhenUnVisible(Boolean Is)
	{
		m_IsSetActiveWhenUnVisible = Is;
	}

	public void SetVisibleChild(GameObject pChild, Boolean Is)
	{
		if (Is)
		{
			m_pFW.ChangeLayer(pChild, m_iVisibleLayer);
		}
		else
		{
			m_pFW.ChangeLayer(pChild, m_iUnVisibleLayer);	
		}
	}

	public void SetVisible(Boolean Is)
	{
		if (Is)
		{
			if (m_IsSetActiveWhenUnVisible)
			{
				m_Container.SetActive(true);
			}

			m_pFW.ChangeLayer(m_Container, m_iVisibleLayer);
		}
		else
		{
			m_pFW.ChangeLayer(m_Container, m_iUnVisibleLayer);
			
			if (m_IsSetActiveWhenUnVisible)
			{
				m_Container.SetActive(false);
			}
		}
	}
	
	public Boolean IsVisible()
	{
		// Visibility is judged by layer alone, not by the container's active state.
		return (((m_Container.layer == m_iVisibleLayer)) ? true : false);
	}

	/// <summary>
	/// A non-positive count or a null target is ignored. If the pool is exhausted, the request is
	/// dropped with a warning.
	/// </summary>
	public void RequestClipPanelUpdate(Int32 iCount, UIClipPanelCalculater pTarget)
	{
		if (iCount <= 0 || null == pTarget)
		{
			return;
		}

		ClipPanelCalElem pNew = ms_tPool.NewInstance();

		if ( null == pNew)
		{
			Debug.LogWarning("UI::RequestClipPanelUpdate() - if(null == pNew)");
			return;
		}

		pNew.m_pTargetCpc	= pTarget;
		pNew.m_iccUpdateCount	= iCount;

		m_tClipPanelCalQueue.PushBack(pNew);
	}

	

	
	public void SetAlwaysUpdate(Boolean Is)
	{
		m_IsAlwaysUpdate = Is;
	}
	
	public Boolean IsAlwaysUpdate()
	{
		return (m_IsAlwaysUpdate);
	}
	
	
	//=======================================================================================================================
	public void Update(Single dt)
	{
		// Example: a request with count 3 calls the target's UpdateContents on three consecutive
		// frames. On the third frame the count reaches 0, so the entry is reset, returned to the
		// pool and popped.
		if (false == m_tClipPanelCalQueue.IsEmpty())
		{
			ClipPanelCalElem pCurCpc = m_tClipPanelCalQueue.GetFront();
			
			if (pCurCpc.m_iccUpdateCount > 0)
			{

				--(pCurCpc.m_iccUpdateCount);
				
				pCurCpc.m_pTargetCpc.UpdateContents();
			}
			
	
			if (pCurCpc.m_iccUpdateCount <= 0)
			{
				pCurCpc.Reset();

				ms_tPool.DeleteInstance(pCurCpc);
				
				m_tClipPanelCalQueue.PopFront();
			}
		}

		
		// Runs every frame, whether or not a request was served.
		OnUpdate(dt);
	}
	//=======================================================================================================================
	public abstract void SetVisibleStart(Boolean Is);
	protected abstract void OnUpdate(Single dt);
	
	//=======================================================================================================================


	//=======================================================================================================================
	public void ChangeDragPanelToFirstPosition(GameObject pContainer, String DragPanelName)
	{
		UIClipPanelCalculater pDragPanel 
			= Find.FindChildComponent(pContainer, DragPanelName, typeof(UIClipPanelCalculater)) as UIClipPanelCalculater;
		
		if (null != pDragPanel)
		{
			pDragPanel.enabled = true;
		}
		else
		{
			Debug.LogWarning("Fail ChangeDragPanelToFirstPosition");
		}
	}
	
	public void ActiveButtonClickAnimationOfWidgetScaleAndFadeAniScript(GameObject pContainer)
	{
		UIWigetScaleAndFadeAnimation pReStart = pContainer.GetComponent(typeof(UIWigetScaleAndFadeAnimation)) as UIWigetScaleAndFadeAnimation;
 
		if (null != pReStart)
		{
			pReStart.StartClickEffect();
		}
	}

	public void ActiveIntroAnimationOfIntroAniScript(GameObject pContainer)
	{
		UIIntroAnimation pIntroAni = pContainer.GetComponent(typeof(UIIntroAnimation)) as UIIntroAnimation;
 
		if (null != pIntroAni)
		{
			if (pIntroAni.enabled == false)
			{
				pIntroAni.enabled = true;
			}
		}
	}

	//	Event
	public virtual void 	OnPress	(GameObject over, Boolean IsPressed)	{	}
	public virtual void 	OnClick	(GameObject over)	{	}
	public virtual void 	OnBannerClick	(String pName)	{	}
	public virtual void 	OnSliderChange	(GameObject over, Single fStepValue)	{	}
	public virtual void 	OnSubmit	(GameObject over, String text)	{	}
	public virtual void 	OnActivate	(GameObject over, Boolean IsCheck)	{	}
	public virtual void 	OnSelect	(GameObject over, Boolean IsSelected)	{	}
	
	//	Client Server
	public abstract void UpdateContents();
	public abstract void OnUpdateMsg(Byte bGroup, Byte bMsg, Protocol pMsg);
}
