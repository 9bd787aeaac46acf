/// <summary>
/// Runs queued exchanges with the ranking server one step at a time. A step starts at the Update
/// after the one before it has ended, and only the running step gets the network events. The
/// data-receiving screen that ClientFw.Connect and OnConnect show is hidden at the Update that
/// finds the queue ended or dropped, so the hide always comes after those shows.
/// </summary>
public class PacketSqCtrl
{
	private ClientFw m_pFW = null;
	private System.Collections.Generic.List<PacketSq> m_tSq = new System.Collections.Generic.List<PacketSq>();
	private PacketSq m_pCurr = null;

	public PacketSqCtrl(ClientFw pFW)
	{
		m_pFW = pFW;
	}

	public ClientFw GetFramework() { return m_pFW; }

	public void PushCmd(PacketSq pSq) { m_tSq.Add(pSq); }

	/// <summary>
	/// Drops the steps not yet started. The running one ends at the next Update.
	/// </summary>
	public void Drop()
	{
		m_tSq.Clear();
		if (null != m_pCurr) m_pCurr.End();
	}

	public void Update(float dt)
	{
		if (null != m_pCurr && m_pCurr.IsEnd())
		{
			m_pCurr = null;
			if (0 == m_tSq.Count)
			{
				request_ui_visible_c_v s = request_ui_visible_c_v.GetInstance();
				s.m_eId = uidefine.eUIID.DATAREVING;
				s.m_bVisible = 0;
				m_pFW.Send_request_ui_visible_c_v(s);
			}
		}

		if (null == m_pCurr && 0 < m_tSq.Count)
		{
			m_pCurr = m_tSq[0];
			m_tSq.RemoveAt(0);
			m_pCurr.OnStart();
		}
	}

	private bool IsRunning() { return null != m_pCurr && !m_pCurr.IsEnd(); }

	public void OnConnect(NetBridge pFrom, bool IsConnected) { if (IsRunning()) m_pCurr.OnConnect(pFrom, IsConnected); }
	public void OnClose(NetBridge pFrom) { if (IsRunning()) m_pCurr.OnClose(pFrom); }
	public void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg) { if (IsRunning()) m_pCurr.OnRecv(pFrom, bGroup, bMsg, pMsg); }
}

/// <summary>
/// One queued step. It starts in OnStart and ends when it calls End. By default a close while it
/// runs drops the rest of the queue.
/// </summary>
public abstract class PacketSq
{
	protected ClientFw m_pFW = null;
	private bool m_IsEnd = false;

	public PacketSq(ClientFw pFW)
	{
		m_pFW = pFW;
	}

	public bool IsEnd() { return m_IsEnd; }
	public void End() { m_IsEnd = true; }

	public abstract void OnStart();
	public virtual void OnConnect(NetBridge pFrom, bool IsConnected) { }
	public virtual void OnClose(NetBridge pFrom) { m_pFW.GetPacketSqCtrl().Drop(); }
	public virtual void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg) { }

	/// <summary>
	/// Ends the step on its result. A FAIL also drops the rest of the queue and disconnects.
	/// </summary>
	protected void OnResult(define.eResultMsg e)
	{
		if (define.eResultMsg.FAIL == e)
		{
			m_pFW.GetPacketSqCtrl().Drop();
			m_pFW.GetNet().Disconnect();
		}
		End();
	}
}

/// <summary>
/// Connects on its own thread and ends on the connect result. A failed connect shows the
/// CONNECT_FAIL box and drops the rest of the queue.
/// </summary>
public class Sq_Connect : PacketSq
{
	private string m_pIP = string.Empty;
	private int m_iPort = 0;

	public Sq_Connect(ClientFw pFW) : base(pFW) { }

	public void SetIP(string pIP) { m_pIP = pIP; }
	public void SetPort(int iPort) { m_iPort = iPort; }

	public override void OnStart() { m_pFW.Connect(m_pIP, m_iPort, true); }

	public override void OnConnect(NetBridge pFrom, bool IsConnected)
	{
		if (!IsConnected)
		{
			m_pFW.ShowOneBtnMessageBox(m_pFW.GetText().m_Text.CONNECT_FAIL);
			m_pFW.GetPacketSqCtrl().Drop();
		}
		End();
	}
}

/// <summary>
/// Disconnects and ends on the close, or at once when the link is already down.
/// </summary>
public class Sq_Disconnect : PacketSq
{
	public Sq_Disconnect(ClientFw pFW) : base(pFW) { }

	public override void OnStart()
	{
		if (!m_pFW.GetNet().IsConnected()) { End(); return; }
		m_pFW.GetNet().Disconnect();
	}

	public override void OnClose(NetBridge pFrom) { End(); }
}

public class Sq_request_account_certify_u_s : PacketSq
{
	private string m_pAccount = string.Empty;

	public Sq_request_account_certify_u_s(ClientFw pFW) : base(pFW) { }

	public void SetAccount(string pAccount) { m_pAccount = pAccount; }

	public override void OnStart() { m_pFW.Send_request_account_certify_u_s(m_pAccount); }

	public override void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		result_account_certify_s_u pRst = pMsg as result_account_certify_s_u;
		if (null != pRst) this.OnResult(pRst.m_ePacketMsg);
	}
}

public class Sq_request_create_new_random_account_u_s : PacketSq
{
	private define.eGameKey m_eGameKey = define.eGameKey.OMOK;

	public Sq_request_create_new_random_account_u_s(ClientFw pFW) : base(pFW) { }

	public void SetGameKey(define.eGameKey egk) { m_eGameKey = egk; }

	public override void OnStart() { m_pFW.Send_request_create_new_random_account_u_s(m_eGameKey); }

	public override void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		result_create_new_random_account_s_u pRst = pMsg as result_create_new_random_account_s_u;
		if (null != pRst) this.OnResult(pRst.m_ePacketMsg);
	}
}

/// <summary>
/// The counts are kept as uints and cut to ushorts when sent.
/// </summary>
public class Sq_request_send_victory_info_u_s : PacketSq
{
	private uint m_uiDropCount = 0;
	private uint m_uiAccumSec = 0;

	public Sq_request_send_victory_info_u_s(ClientFw pFW) : base(pFW) { }

	public void SetDropCount(uint uiDropCount) { m_uiDropCount = uiDropCount; }
	public void SetAccumSec(uint uiAccumSec) { m_uiAccumSec = uiAccumSec; }

	public override void OnStart() { m_pFW.Send_request_send_victory_info_u_s((ushort)m_uiDropCount, (ushort)m_uiAccumSec); }

	public override void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		result_send_victory_info_s_u pRst = pMsg as result_send_victory_info_s_u;
		if (null != pRst) this.OnResult(pRst.m_ePacketMsg);
	}
}

public class Sq_request_rank_list_u_s : PacketSq
{
	private byte m_bReq = 0;
	private uint m_uiReqPageIndex = 0;

	public Sq_request_rank_list_u_s(ClientFw pFW) : base(pFW) { }

	public void SetReq(byte bReq) { m_bReq = bReq; }
	public void SetReqPageIndex(uint uiReqPageIndex) { m_uiReqPageIndex = uiReqPageIndex; }

	public override void OnStart() { m_pFW.Send_request_rank_list_u_s(m_bReq, m_uiReqPageIndex); }

	public override void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		result_rank_list_s_u pRst = pMsg as result_rank_list_s_u;
		if (null != pRst) this.OnResult(pRst.m_ePacketMsg);
	}
}

public class Sq_request_rank_u_s : PacketSq
{
	private string m_pAccount = string.Empty;

	public Sq_request_rank_u_s(ClientFw pFW) : base(pFW) { }

	public void SetAccount(string pAccount) { m_pAccount = pAccount; }

	public override void OnStart() { m_pFW.Send_request_rank_u_s(m_pAccount); }

	public override void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		result_rank_s_u pRst = pMsg as result_rank_s_u;
		if (null != pRst) this.OnResult(pRst.m_ePacketMsg);
	}
}
