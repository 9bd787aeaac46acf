/*
 * Wraps byte chunks as pooled messages and, on Update, streams them through one reassembly buffer
 * that cuts out whole packets and hands each to m_pCallbackRecv. Push frames data behind a 4-byte
 * header of 2-byte size, group byte and message byte; Update reads that size low byte first.
 * Messages come from, and go back to, a pool the constructor fills with iMaxMsgPoolSize messages
 * of 512 bytes. m_pCallbackRecv must be set before Update finds a packet, since a null delegate
 * throws when called.
 */
using UnityEngine;
using System.Collections;
using System;

public class MsgHandler
{

	private const int MAX_MSG_SIZE = 512 ;
	
	Buffer				m_pBuffering = new Buffer(4000);
	
	public CallbackRecv	m_pCallbackRecv;
	public delegate void CallbackRecv (byte bGroup, byte bMsg, PacketReader pReader);
	
	private	PacketReader	m_pReader = new PacketReader();	
	
	private	Pool<Msg>	m_tBufferPool;
	private	Queue<Msg>	m_tQueue;
	
	public MsgHandler(int iMaxMsgPoolSize)
	{
		m_tBufferPool = new Pool<Msg>(iMaxMsgPoolSize);
		
		for(int i = 0 ; i < m_tBufferPool.GetMaxSize() ; i ++)
		{
			Msg pBuffer = new Msg();
			pBuffer.m_pBuffer = new Buffer(MAX_MSG_SIZE);
			pBuffer.Reset();
			
			m_tBufferPool.Regist(pBuffer);
		}
		
		m_tQueue = new Queue<Msg>(iMaxMsgPoolSize);
	}
	
	public void Delete ()
	{
		for(int i = 0 ; i < m_tBufferPool.GetMaxSize() ; i ++)
		{
			m_tBufferPool.Get(i).dispose();
		}
		m_tBufferPool.Delete();
		m_tBufferPool = null;
		
		m_tQueue.Delete();
		m_tQueue = null;
		
		m_pBuffering.Reset();
		
		m_pReader.dispose();
		m_pReader = null;
	}

	public void Reset ()
	{
		while(!m_tQueue.IsEmpty())
		{
			Msg p = m_tQueue.GetFrontAndPop();
			
			ReturnMsg(p);
		}

		m_pBuffering.SetSize(0);
	}
	
	private Msg RentMsg ()
	{
		Msg pRet = m_tBufferPool.NewInstance();
		return pRet;
	}
	
	private bool ReturnMsg (Msg pIn)
	{
		if(pIn == null)
			return false;
		
		pIn.Reset();	
		
		m_tBufferPool.DeleteInstance(pIn);		
		return true;
	}

	public bool Push(byte bGroup, byte bMsg, byte[] pData, int iSize)
	{
		// The 4-byte header plus data must fit the 512-byte message buffer, so iSize can be at
		// most 508.
		if(iSize + 4 > MAX_MSG_SIZE)
		{
			Debug.Log("MsgHandler::Push() - if(iSize + 4 > MAX_MSG_SIZE)");
			return false;
		}
	
		Msg pMsg = RentMsg();
		
		short sPacketSize = (short)(4 + iSize);
		
		if(!pMsg.m_pBuffer.AddShort(sPacketSize))
		{
			Debug.Log("Push Fail!");
			return false;
		}
		
		if(!pMsg.m_pBuffer.AddByte(bGroup))
		{
			Debug.Log("Push Fail!");
			return false;
		}
		
		if(!pMsg.m_pBuffer.AddByte(bMsg))
		{
			Debug.Log("Push Fail!");
			return false;
		}
		
		pMsg.m_pBuffer.AddBytes(pData,iSize);
		
		bool bRet = m_tQueue.PushBack(pMsg);
		if(!bRet)
		{
			Debug.LogError("Push() - error - m_tQueue.full()");
		}
		
		return bRet;
	}

	public void Update ()
	{
		Buffer pBuffering = m_pBuffering;
		Msg pMsg = null;
		
		while( (pMsg = m_tQueue.GetFrontAndPop() ) != null)
		{
			Buffer pBuffer = pMsg.m_pBuffer;
			int iStart = 0;
			int iCnt = 0;

			while(iCnt < pBuffer.GetSize())
			{
				iStart = iCnt;
				// Add's return value advances iCnt, so a chunk is fed in over as many passes as it
				// needs.
				iCnt += pBuffering.Add(pBuffer, iStart);

				while(true)
				{
					if(pBuffering.GetSize() < 4) //패킷 앞에 들어있는 헤더가 4바이트 이다.
						break;
					
					byte[] pData = pBuffering.GetData();
					int iBufferingSize = pBuffering.GetSize();

					// Example: bytes 0x0A 0x00 give a packet size of 10, that is 4 header bytes
					// and 6 data bytes.
					int iPacketSize = (pData[1] & 0xff) << 8 | (pData[0] & 0xff); //byte 데이터 형태인 pData[0] pData[1] 두짐을 가지고 iPacketSize를 만든다.
	
					// A bad size, or a packet not yet fully buffered, ends this pass; the bytes
					// stay buffered for the next chunk.
					if(iPacketSize <= 0 || iPacketSize >= pBuffering.GetMaxSize())	
					{
						Debug.Log("MsgHandler::Update -  error - if(iPacketSize <= 0 || iPacketSize >= pBuffering.GetMaxSize()) - size = " + iPacketSize);
						break;
					}
						
					if(iPacketSize > iBufferingSize)
					{
						Debug.Log("MsgHandler::Update -  else if(iPacketSize > iBufferingSize)");
						break;
					}	
					
					int iDataSize = iPacketSize - 4;
					byte bGroup = pData[2];
					byte bMsg = pData[3];
					
					// Refills the buffer with the bytes after the header, so the payload starts at
					// pData[0] when the reader and callback see it.
					if(iBufferingSize - 4 <= 0)							
						pBuffering.SetSize(0);
					else
						pBuffering.CopyFrom(pData, 4, iBufferingSize - 4); //<-- 중요 
					
					m_pReader.SetPacketData(pData, iDataSize);
					
					m_pCallbackRecv(bGroup, bMsg, m_pReader);
					Debug.Log("bGroup=" + bGroup + "bMsg=" + bMsg + "iMsgSize=" + iDataSize);	
					
					// The iDataSize payload bytes are then dropped the same way, leaving any
					// following packet at the start. Example: 14 buffered bytes hold a 10-byte
					// packet and 4 bytes of the next; 10 remain after the header, 4 after the
					// payload.
					if(pBuffering.GetSize() == iDataSize)
						pBuffering.SetSize(0);
					else	
						pBuffering.CopyFrom(pData, iDataSize, pBuffering.GetSize() - iDataSize);	//<-- 중요		
					Debug.Log("pBuffering size=" + pBuffering.GetSize());
				}
			}

			ReturnMsg(pMsg);
		}
	}
}
