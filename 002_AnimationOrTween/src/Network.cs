using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Abstract TCP client. Socket callbacks fill the receive queue from pool threads. Update on the
/// main thread parses length-prefixed messages, dispatches them and sends queued packets.
/// </summary>
public abstract class Network 
{
	//------------------------------------------------------------
	// Private Variables
	//------------------------------------------------------------
	private Socket				m_pSocket 		= null;
    // Recv
	private Pool<Packet> 		m_tRecvBufferPool 	= null;
	private Queue<Packet> 		m_tRecvQueue 	= null;
    /// <summary>
    /// Reassembly buffer of 4000 bytes, independent of the NetProperty sizes. A message must be
    /// shorter than this.
    /// </summary>
    private Buffer              m_pRecvBuffering = new Buffer(4000);
    private Packet              m_TmpRecvPacket = null;
    // Send
	private Pool<Packet> 		m_tSendBufferPool 	= null;
	private Queue<Packet> 		m_tSendQueue 	= null;
    //
    private string              m_IP = string.Empty;
    private int                 m_iPort = -1;
    // connecting
    public Queue<ConnectInfo>       m_ReqConnectQueue = new Queue<ConnectInfo>(1);
    public Queue<ConnectInfo>       m_ConnectCompleteQueue = new Queue<ConnectInfo>(1);
    //
	private NetProperty 		m_Prop = null;
	private bool				m_IsDebugMode = false;

	// callback
	private AsyncCallback	pSendCallback = null;
	private AsyncCallback	pRecvCallback = null;


	//------------------------------------------------------------
	// Abstracts
	//------------------------------------------------------------
	protected abstract void OnConnect(bool IsConnected);
	protected abstract void OnClose();
	protected abstract void OnRecv(byte bGroup, byte bMsg, byte[] pMsg, int iSize);



	//------------------------------------------------------------
	// Public Functions
	//------------------------------------------------------------
	public Network(NetProperty pProp)
	{
		// Every pooled packet and its buffer are allocated up front, so renting a packet never
		// allocates.
		this.m_tRecvBufferPool = new Pool<Packet>(pProp.m_iRecvPacketPoolSize);
		for(int i = 0; i < this.m_tRecvBufferPool.GetMaxSize(); i++)
        {
            Packet pData = new Packet();
            pData.m_pBuffer = new Buffer(pProp.m_iRecvPacketBufferSize);
            pData.Reset();
            this.m_tRecvBufferPool.Regist(pData);            
		}

        this.m_tRecvQueue = new Queue<Packet>(pProp.m_iRecvPacketPoolSize);

        this.m_TmpRecvPacket = new Packet();
        this.m_TmpRecvPacket.m_pBuffer = new Buffer(pProp.m_iRecvPacketBufferSize);
        this.m_TmpRecvPacket.Reset();

		// for send pool 
		this.m_tSendBufferPool = new Pool<Packet>(pProp.m_iSendPacketPoolSize);
		for(int i = 0; i < this.m_tSendBufferPool.GetMaxSize(); i++)
        {
            Packet pData = new Packet();
            pData.m_pBuffer = new Buffer(pProp.m_iSendPacketBufferSize);
            pData.Reset();
            this.m_tSendBufferPool.Regist(pData);
		}

        this.m_tSendQueue = new Queue<Packet>(pProp.m_iSendPacketPoolSize);

        // prop
        this.m_Prop = new NetProperty(pProp);
    }

    public virtual void dispose()
    {
        // socket 정리
        if( this.m_pSocket != null)
        {
            if(this.m_pSocket.Connected)
            {
                // Try to notify the other end that we are disconnecting, but DO NOT
                // log the event as it's perfectly normal for this to fail if we are
                // disconnecting because the other end is not responding.
                try { this.m_pSocket.Shutdown(SocketShutdown.Both); } catch(Exception) { }
            }
            this.m_pSocket.Close();
            this.m_pSocket = null;
        }

        // recv pool정리
        for( int i = 0 ; i < this.m_tRecvBufferPool.GetMaxSize() ; ++i )
        {
            this.m_tRecvBufferPool.Get(i).dispose();
        }
        this.m_tRecvBufferPool.Delete();
        this.m_tRecvBufferPool = null;

        //recv queue 정리
        this.m_tRecvQueue.Delete();
        this.m_tRecvQueue = null;
        // recv buffering 정리
        this.m_pRecvBuffering.dispose();
        this.m_pRecvBuffering = null;

        // send pool 정리
        for( int i = 0 ; i < this.m_tSendBufferPool.GetMaxSize() ; ++i )
        {
            this.m_tSendBufferPool.Get(i).dispose();
        }
        this.m_tSendBufferPool.Clear();
        this.m_tSendBufferPool = null;        

        //send queue 정리
        this.m_tSendQueue.Delete();
        this.m_tSendQueue = null;

        this.m_Prop.dispose();
        this.m_Prop = null;

        // 기타 등등
        if(this.m_pRecvBuffering != null)
        {
            this.m_pRecvBuffering.Reset();
        }
        this.m_TmpRecvPacket.Reset();
    }

    public void Reset()
    {
        OnReset();
        // A message cut off by the old link must not run into the next one.
        this.m_pRecvBuffering.Reset();
    }

    /// <summary>
    /// Runs on the main thread. It drains received packets, tries one flush, then drops whatever
    /// sends remain.
    /// </summary>
    protected virtual void OnReset()
    {
        // non thread (main thread)

        //recv queue 정리
        while(!this.m_tRecvQueue.IsEmpty())
        {
            Packet pData = this.m_tRecvQueue.GetFrontAndPop();
            this.ReturnRecvPacket(pData);
        }

        //send queue 정리
        this.SendFlush();

        // sendqueue의 모든 데이터는 send flush만으로 모두 보내지지 않는다. 따라서 송신 큐에 있는 데이터를 정리해줌.
        while(!this.m_tSendQueue.IsEmpty())
        {
            Packet pData = this.m_tSendQueue.GetFrontAndPop();
            this.ReturnSendPacket(pData);
        }

        this.m_ReqConnectQueue.Clear();
        this.m_ConnectCompleteQueue.Clear();
    }

    public void SetDebugMode(bool Is)
    {
        this.m_IsDebugMode = Is;
    }
    public bool IsDebugMode()
    {
        return this.m_IsDebugMode;
    }
    public bool IsConnected()
    {
        if(this.m_pSocket != null)
        {
            return this.m_pSocket.Connected;
        }
        return false;
    }
    public string GetIP()
    {
        return this.m_IP;
    }
    public int GetPort()
	{
		return this.m_iPort;
	}

    public Socket GetSocket()
    {
        return this.m_pSocket;
    }

    //
    // Connection Function
    //
    public void Connect(string IP, int iPort, bool IsUseThread) 
	{
		// 소켓연결상태 체크. 이전 상태가 연결상태였다면 접속을 끊는다.
	    if(this.m_pSocket != null && this.m_pSocket.Connected)
	    {
            this.m_pSocket.Shutdown(SocketShutdown.Both);
	        this.m_pSocket.Disconnect(false);
            this.m_pSocket.Close();
            this.m_pSocket = null;

	        this.Reset();
	    }

        // create socket
        this.m_pSocket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

        // 물리 소켓 생성되기 전에 논리 소켓의 정리가 완료되지 않을 수 있으므로, 물리소켓을 생성한 직후에 체크를 하여 conneciton상태면 접속처리 하지 않음.

		// 소켓연결상태 체크
		if(this.m_pSocket.Connected)
		{
			UnityEngine.Debug.Log("Network::Connect() - check - if(IsConnected)");
			return;
		}

		// 정리 전 연결 처리 못하도록 정리함
		this.Reset();

		// The threaded path returns at once. Update then holds off all traffic until the worker
		// finishes.
		if(IsUseThread)
		{
			ConnectInfo pConnectInfo = new ConnectInfo();
			pConnectInfo.m_IP = IP;
			pConnectInfo.m_iPort = iPort;
			this.m_ReqConnectQueue.PushBack(pConnectInfo);

			Thread subThread = new Thread(new ParameterizedThreadStart(ConnectThread.ThreadProc));             //ThreadProc 함수가 실행되는 쓰레드 생성
			subThread.Start(this);
		}
		else
		{
			UnityEngine.Debug.Log("Try Connect to server : ip="+IP+", port="+iPort);
			bool suc = false;
			try
			{
				var connResult = this.m_pSocket.BeginConnect(IP,iPort,null,null);
				// Blocks the calling thread, normally the main thread, for up to 5000 ms.
				suc = connResult.AsyncWaitHandle.WaitOne(5000,true);
			}
			catch(Exception)
			{
				// A bad address throws; it is reported as a failed connect below.
			}
			if(this.m_pSocket.Connected && suc)
			{
				this.m_IP = IP;
				this.m_iPort = iPort;

				this.OnConnect(true);
		           
		        this.m_TmpRecvPacket.Reset();
		      this.m_pSocket.BeginReceive(
		          this.m_TmpRecvPacket.m_pBuffer.GetData(),
		          0,
		          this.m_TmpRecvPacket.m_pBuffer.GetMaxSize(),
		            SocketFlags.None,
		          new AsyncCallback(this.RecvComplete),
		          null);
			}
			else
			{
				UnityEngine.Debug.Log("Can't connect to server : ip="+IP+", port="+iPort);
				// The socket never opened, so Update must not report it closed.
				this.m_pSocket.Close();
				this.m_pSocket = null;
		        this.OnConnect(false);
			}
		}
    }

	/// <summary>
	/// Called from Update once the worker is done. On success it records the address, reports it and
	/// starts the receive loop; on failure it drops the unopened socket first.
	/// </summary>
	public void  CallbackConnectResult(ConnectInfo pConnectInfo)
	{
		if(this.m_pSocket == null)
		{
			return;
		}

		if(this.m_pSocket.Connected)
		{
			this.m_IP = pConnectInfo.m_IP;
			this.m_iPort = pConnectInfo.m_iPort;

			this.OnConnect(true);
	           
	        this.m_TmpRecvPacket.Reset();
		  	this.m_pSocket.BeginReceive(
		      this.m_TmpRecvPacket.m_pBuffer.GetData(),
		      0,
		      this.m_TmpRecvPacket.m_pBuffer.GetMaxSize(),
		      SocketFlags.None,
		      new AsyncCallback(this.RecvComplete),
		      null);
		}
		else
		{
			// The socket never opened, so Update must not report it closed.
			this.m_pSocket.Close();
			this.m_pSocket = null;
	        this.OnConnect(false);
		}
	}

	/// <summary>
	/// Only shuts the socket down. Update later sees it disconnected, closes and clears it and raises
	/// OnClose.
	/// </summary>
	public void Disconnect() 
	{
    	if (!IsConnected()) return;

        if (this.m_pSocket != null)
        {
            this.m_pSocket.Shutdown(SocketShutdown.Both);
        }
	}

    //
    // Recv Func
    //
    private Packet RentRecvPacket() 
	{
		Packet pBuffer = null;
		// Runs on the socket callback thread and waits in 100 ms steps until Update returns a
		// packet to the pool.
		while((pBuffer = this.m_tRecvBufferPool.NewInstance()) == null)
		{
			UnityEngine.Debug.Log("Network::RentRecvPacket() - while((pBuffer = m_tRecvBufferPool.NewInstance()) == null)");
			System.Threading.Thread.Sleep(100);
		}

		return pBuffer;
	}
    private bool ReturnRecvPacket(Packet pIn) 
	{
    	if(pIn == null)
    	{
    		return false;
    	}

    	pIn.Reset();
    	this.m_tRecvBufferPool.DeleteInstance(pIn);

    	return true;
    }
    

	//
    // Send Func
    //
	private Packet RentSendPacket()
	{
		Packet pBuffer = null;
		// Only Update, on this same main thread, returns send packets to the pool, so an empty pool
		// fails the send instead of waiting.
		if((pBuffer = this.m_tSendBufferPool.NewInstance()) == null)
		{
			UnityEngine.Debug.Log("Network::RentSendPacket() - if((pBuffer = m_tSendBufferPool()) == null)");
		}

		return pBuffer;
	}
    private bool ReturnSendPacket(Packet pIn) 
	{
		if(pIn == null)
		{
			return false;
		}

		pIn.Reset();
		this.m_tSendBufferPool.DeleteInstance(pIn);

		return true;
    }
    

	public void SendFlush()
	{
	    this.SendUpdate();
	}

    public bool SendPush(byte bGroup, byte bMsg, byte[] pData, int iSize)
    {
        // The header is 4 bytes: a little-endian short giving the total length (header included),
        // then the group byte and the message byte. A 10-byte payload gives a total of 14.
        if(iSize + 4 > this.m_Prop.m_iSendPacketBufferSize)
        {
            UnityEngine.Debug.Log("Network::SendPush() - if(iSize + 4 > NetworkDefine.SEND_BUFFER_SIZE)");
            return false;
        }

        UnityEngine.Debug.Log("Network.SendPush() - check - group="+bGroup+", bMsg="+bMsg+", size="+iSize);

        Packet pSendPacket = this.RentSendPacket();
        if(null == pSendPacket)
        {
            return false;
        }
        short sTotalSize = (short)(4 + iSize);

        if( !pSendPacket.m_pBuffer.AddShort(sTotalSize) )
        {
            UnityEngine.Debug.Log("SendPush Fail!");            
            return false;
        }
        if( !pSendPacket.m_pBuffer.AddByte(bGroup) )
        {
            UnityEngine.Debug.Log("SendPush Fail!");            
            return false;                
        }
        if( !pSendPacket.m_pBuffer.AddByte(bMsg) )
        {
            UnityEngine.Debug.Log("SendPush Fail!");            
            return false;
        }

        // The size check above guarantees the payload fits after the header.
        pSendPacket.m_pBuffer.AddBytes(pData, iSize);
        
		bool suc = this.m_tSendQueue.PushBack(pSendPacket);
		if(!suc)
		{
			UnityEngine.Debug.LogError("SendPush() - error - m_tSendQueue.full()");
		}
 
        return suc;
    }



    //
    // Update Func
    //
    
    // PacketSyncronizer 
    private void RecvUpdate() 
	{
    	// Received chunks may split or join messages, so bytes build up here until a whole message
    	// is present.
    	Buffer pBuffering = this.m_pRecvBuffering;
		Packet pRecvPacket = null;

		while((pRecvPacket = this.m_tRecvQueue.GetFrontAndPop()) != null) // 데이터가 들어있지 않은 경우 NULL
		{
			UnityEngine.Debug.Log("Recv Packet(size="+pRecvPacket.m_pBuffer.GetSize()+")\n");

			Buffer pRecvBuffer = pRecvPacket.m_pBuffer;
			int iBufferIndex = 0;
			while(iBufferIndex < pRecvBuffer.GetSize())
			{
    			int iPacketOffset = iBufferIndex;
    			// Advances by the number of bytes that actually fit. Anything left over is taken
    			// on the next pass of the loop.
    			iBufferIndex += pBuffering.Add(pRecvBuffer, iPacketOffset);
				
		    	// The 4-byte header is needed before parsing; a message may have no payload.
		    	while(pBuffering.GetSize() >= 4)
		    	{
				    byte[] pRecvData = pBuffering.GetData();
				    int iRecvDataSize = pBuffering.GetSize();

        			// The total length is little-endian: byte 1 is high and byte 0 is low.
        			int sTotalSize = (pRecvData[1] & 0xFF) << 8 | (pRecvData[0] & 0xFF);

			    	// 만약 사이즈가 0이거나 비정상정보이면 소켓을 끊는다.
					if(sTotalSize <= 0 || sTotalSize >= pBuffering.GetMaxSize())
					{
						UnityEngine.Debug.Log("Network::Update -  error - if(iPacketSize <= 0 || iPacketSize >= pBuffering.GetMaxSize()) - size = "+sTotalSize);

						this.Disconnect();

						// The bytes held and the rest of this chunk belong to the bad message, so
						// they are dropped rather than read as the next header.
						pBuffering.Reset();
						iBufferIndex = pRecvBuffer.GetSize();
						break;
					}

					// The message is incomplete, so parsing waits for more data.
					if(sTotalSize > iRecvDataSize)
					{
						 UnityEngine.Debug.Log("Network::Update -  else if(iPacketSize > iBufferingSize)");
						 break;
					}

			    	int iMsgSize = sTotalSize - 4;
				    byte bGroup = pRecvData[2];
				    byte bMsgId = pRecvData[3];

			    	if(iRecvDataSize - 4 <= 0)
				    {
					    	pBuffering.SetSize(0);
				    }
				    else
				    {
					    	pBuffering.CopyFrom(pRecvData, 4, iRecvDataSize - 4);
				    }

					// call
					this.OnRecv(bGroup, bMsgId, pRecvData, iMsgSize);

					UnityEngine.Debug.Log("bGroup="+bGroup+"bMsg="+bMsgId+"iMsgSize="+iMsgSize);

				    if(pBuffering.GetSize() == iMsgSize)
				    {
				        	pBuffering.SetSize(0);
				    }
				    else
				    {
				        	pBuffering.CopyFrom(pRecvData, iMsgSize, pBuffering.GetSize()-iMsgSize);
				    }

					UnityEngine.Debug.Log("pBuffering size="+pBuffering.GetSize());
				}
	    	}

			ReturnRecvPacket(pRecvPacket);
		}
  	}

    /// <summary>
    /// Issues BeginSend for every queued packet and returns each one to the pool straight away.
    /// Exceptions are logged and the packet is still dropped.
    /// </summary>
    private void SendUpdate() 
	{
		if(this.m_pSocket == null) return;
		if(!this.IsConnected()) return;

		if(this.m_tSendQueue.IsEmpty()) return;

        if(this.pSendCallback == null)
        {
            this.pSendCallback = new AsyncCallback(this.SendComplete);
        }

		while(!this.m_tSendQueue.IsEmpty())
		{
    		Packet pSendPacket = this.m_tSendQueue.GetFront();
    		try
		    {
    		    // The send gets its own copy, since the packet goes back to the pool before it ends.
    		    this.m_pSocket.BeginSend(
		          (byte[])pSendPacket.m_pBuffer.GetData().Clone(),
		          0,
		          pSendPacket.m_pBuffer.GetSize(),
		          SocketFlags.None,
		          pSendCallback,
		          null
		          );

				int iSendSize = pSendPacket.m_pBuffer.GetSize();
    		    UnityEngine.Debug.Log("Send Packet size=" + iSendSize + "\n");
            }
		    catch(Exception e)
		    {
		        UnityEngine.Debug.Log("Network.SendUpdate() - error - catch(Exception"+e.Message);
		    }

    		this.m_tSendQueue.PopFront();
    		this.ReturnSendPacket(pSendPacket);
		}
	}

	/// <summary>
	/// Order matters. A pending connect blocks everything, a finished connect is handled alone in
	/// its frame, receive runs before send, and close detection comes last.
	/// </summary>
	public void Update() 
	{
    		// connection check..
    		if(this.m_ReqConnectQueue.GetSize() > 0)
    		{
    			return;
    		}

			// callback에 의해 체크된 connection결과 처리
		    if(this.m_ConnectCompleteQueue.GetSize() > 0) 
		    {
		    	ConnectInfo pConnectInfo = this.m_ConnectCompleteQueue.GetFrontAndPop();
		        this.CallbackConnectResult(pConnectInfo);
		        return;
		    }

		this.RecvUpdate();
		this.SendUpdate();

		// check socket close
		// disconnect 여부 체크
    	if(this.m_pSocket != null && !this.m_pSocket.Connected) 
		{
    		UnityEngine.Debug.Log("OnDisconnect()");

			// Send가 실질적으로 있는 시점 이후에 소켓을 체크하여 정리를 함
			this.m_pSocket.Close();
			this.m_pSocket = null;
			this.Reset();

		    this.OnClose();
		}
	}



  //
  // == Send/Recv CALLBACK ==
  //

  // This delegate called when the send is complete
  	void SendComplete(IAsyncResult ar)
	{
	    if(this.m_pSocket == null) 
    	{
    		return;
    	}
		
	    try
	    {
    	    // Completes the asynchronous send. Errors are only logged.
    	    int iSendSize = this.m_pSocket.EndSend(ar);
	        UnityEngine.Debug.Log("Send Packet size=" + iSendSize + "\n");
	    }
	    catch(Exception e)
	    {
	        UnityEngine.Debug.Log("Network::SendComplete()" + e.Message);
	    }
  	}
  // This delegate called when the recv is complete
	void RecvComplete(IAsyncResult ar)
	{
	    if(this.m_pSocket == null) 
    	{
    		return;
    	}
	    
	    try
	    {
    		int iRecvSize = this.m_pSocket.EndReceive(ar);
    		// A read of zero bytes means the peer closed the connection.
    		if(iRecvSize <= 0)
    		{
    			UnityEngine.Debug.Log("Network::RecvComplete - Recv Packet size is 0\n");
    			this.Disconnect();
		        this.m_TmpRecvPacket.m_pBuffer.SetSize(0);
    		}
    		else
    		{
    			// recv -> tmprecvbuffer -> recvbuffer -> tmprecvbuffer reset
		        this.m_TmpRecvPacket.m_pBuffer.SetSize(iRecvSize);
		        
    			// new
    			Packet pRecvPacket = this.RentRecvPacket();
    		
    			// The data is copied into a pooled packet so the temporary buffer can take the
    			// next read.
    			pRecvPacket.CopyFrom(this.m_TmpRecvPacket);
    			// add    		
    			this.m_tRecvQueue.PushBack(pRecvPacket);
    		}

    		this.m_TmpRecvPacket.Reset();

	      // Receiving is re-armed only while the socket is still connected, which ends the loop
	      // after a disconnect.
	      if(this.m_pSocket.Connected)
	      {
	          if(this.pRecvCallback == null)
	          {
	            this.pRecvCallback = new AsyncCallback(this.RecvComplete);
	          }
	          this.m_pSocket.BeginReceive(
	              this.m_TmpRecvPacket.m_pBuffer.GetData(),
	              0,
	              this.m_TmpRecvPacket.m_pBuffer.GetMaxSize(),
	                SocketFlags.None,
	              new AsyncCallback(this.RecvComplete),
	              null);
	      }
    	}
	    catch(Exception e)
	    {
	        UnityEngine.Debug.Log("Network::RecvComplete()" + e.Message);
	    }
	}
}
