/// <summary>
/// Watches for the replies to requests sent to the ranking server. Each pushed command keeps the
/// input-blocking screen up until its reply comes or WAIT_SEC of frame time pass. On a time-out the
/// NOT_GET_FROM_SERVER box gets the command, so its OK can send the request again.
/// </summary>
public class DataRecvCheckCtrl
{
	public const float WAIT_SEC = 5.0f;

	private ClientFw m_pFW = null;
	private System.Collections.Generic.List<DataRecvCheckCmd> m_tCmd = new System.Collections.Generic.List<DataRecvCheckCmd>();

	public DataRecvCheckCtrl(ClientFw pFW)
	{
		m_pFW = pFW;
	}

	public ClientFw GetFramework() { return m_pFW; }

	public void PushCmd(DataRecvCheckCmd pCmd)
	{
		m_tCmd.Add(pCmd);
		m_pFW.GetCutInputUI().SetVisibleStart(true);
	}

	public void Update(float dt)
	{
		int i = 0;
		while (i < m_tCmd.Count)
		{
			DataRecvCheckCmd pCmd = m_tCmd[i];
			if (!pCmd.IsTimeOut(dt)) { ++i; continue; }

			m_tCmd.RemoveAt(i);
			m_pFW.GetCutInputUI().SetVisibleStart(false);
			m_pFW.ShowOneBtnMessageBox(m_pFW.GetText().m_Text.NOT_GET_FROM_SERVER, pCmd);
		}
	}

	/// <summary>
	/// A reply ends the oldest command that waits for it.
	/// </summary>
	public void OnRecv(NetBridge pFrom, byte bGroup, byte bMsg, Protocol pMsg)
	{
		for (int i = 0; i < m_tCmd.Count; ++i)
		{
			if (!m_tCmd[i].IsReply(bGroup, bMsg)) continue;

			m_tCmd.RemoveAt(i);
			m_pFW.GetCutInputUI().SetVisibleStart(false);
			return;
		}
	}
}

/// <summary>
/// One awaited reply, holding the request that was sent so that ReSend can send it again.
/// </summary>
public class DataRecvCheckCmd
{
	protected DataRecvCheckCtrl m_pCtrl = null;
	protected Protocol m_pSend = null;
	private byte m_bReplyMsg;
	private float m_fAccumSec = 0.0f;

	public DataRecvCheckCmd(DataRecvCheckCtrl pCtrl, byte bReplyMsg)
	{
		m_pCtrl = pCtrl;
		m_bReplyMsg = bReplyMsg;
	}

	public void SetSendProtocol(Protocol pSend) { m_pSend = pSend; }

	public bool IsReply(byte bGroup, byte bMsg) { return (byte)protocol_def.eGroup.USER_SERVER == bGroup && m_bReplyMsg == bMsg; }
	public bool IsTimeOut(float dt) { m_fAccumSec += dt; return DataRecvCheckCtrl.WAIT_SEC <= m_fAccumSec; }

	/// <summary>
	/// Sends the held request again through its ClientFw.Send_ method, which pushes a new command.
	/// </summary>
	public virtual void ReSend() { }
}

public class cmd_request_account_certify_u_s : DataRecvCheckCmd
{
	public cmd_request_account_certify_u_s(DataRecvCheckCtrl pCtrl) : base(pCtrl, result_account_certify_s_u.msg) { }

	public override void ReSend()
	{
		request_account_certify_u_s s = m_pSend as request_account_certify_u_s;
		m_pCtrl.GetFramework().Send_request_account_certify_u_s(s.m_pAccount);
	}
}

public class cmd_request_create_new_random_account_u_s : DataRecvCheckCmd
{
	public cmd_request_create_new_random_account_u_s(DataRecvCheckCtrl pCtrl) : base(pCtrl, result_create_new_random_account_s_u.msg) { }

	public override void ReSend()
	{
		request_create_new_random_account_u_s s = m_pSend as request_create_new_random_account_u_s;
		m_pCtrl.GetFramework().Send_request_create_new_random_account_u_s(s.m_eGameKey);
	}
}

public class cmd_request_send_victory_info_u_s : DataRecvCheckCmd
{
	public cmd_request_send_victory_info_u_s(DataRecvCheckCtrl pCtrl) : base(pCtrl, result_send_victory_info_s_u.msg) { }

	public override void ReSend()
	{
		request_send_victory_info_u_s s = m_pSend as request_send_victory_info_u_s;
		m_pCtrl.GetFramework().Send_request_send_victory_info_u_s(s.m_usDropCount, s.m_usAccumSec);
	}
}

public class cmd_request_rank_list_u_s : DataRecvCheckCmd
{
	public cmd_request_rank_list_u_s(DataRecvCheckCtrl pCtrl) : base(pCtrl, result_rank_list_s_u.msg) { }

	public override void ReSend()
	{
		request_rank_list_u_s s = m_pSend as request_rank_list_u_s;
		m_pCtrl.GetFramework().Send_request_rank_list_u_s(s.m_bReq, s.m_uiPageIndex);
	}
}

public class cmd_request_rank_u_s : DataRecvCheckCmd
{
	public cmd_request_rank_u_s(DataRecvCheckCtrl pCtrl) : base(pCtrl, result_rank_s_u.msg) { }

	public override void ReSend()
	{
		request_rank_u_s s = m_pSend as request_rank_u_s;
		m_pCtrl.GetFramework().Send_request_rank_u_s(s.m_pAccount);
	}
}
