/*
 * Runs one blocking connect attempt off the main thread. It reads the pending request from the
 * caller's request queue and waits up to five seconds for the socket to connect. It then moves the
 * request to the completion queue, which Network.Update polls and hands to CallbackConnectResult.
 */
using UnityEngine;
using System.Net.Sockets;

public class ConnectThread
{
	//------------------------------------------------------------
	// Public Functions
	//------------------------------------------------------------
	public static void ThreadProc(object data)
	{
		Network pCaller = data as Network;
		ConnectInfo pReqConnectInfo = pCaller.m_ReqConnectQueue.GetFront();

		if(pReqConnectInfo == null)
		{
			return;
		}

		var ip = pReqConnectInfo.m_IP;
		var port = pReqConnectInfo.m_iPort;

		var Socket = pCaller.GetSocket();

		UnityEngine.Debug.Log("Try Connect to server : ip="+ip+", port="+port);
		bool suc = false;
		// A bad address throws here; it still ends in a failed result, or Update would wait forever.
		try
		{
			var connResult = Socket.BeginConnect(ip,port,null,null);
			suc = connResult.AsyncWaitHandle.WaitOne(5000,true);
		}
		catch(System.Exception)
		{
		}
        
		if(!Socket.Connected || !suc)
		{
			UnityEngine.Debug.Log("Can't connect to server : ip="+ip+", port="+port);
		}

		// The request leaves the request queue only here, so Update keeps returning early until
		// the result is queued.
		lock(pCaller.m_ConnectCompleteQueue)
		{
			pCaller.m_ConnectCompleteQueue.PushBack(pReqConnectInfo);
			pCaller.m_ReqConnectQueue.PopFront();
		}

		return;
	}
}
