using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Network's framing (little-endian short total size with the 4-byte header, group, msg, payload)
/// on NetBridge's receive path, fed raw bytes in chosen chunks by a loopback listener.
/// </summary>
public sealed class NetworkTests : IDisposable
{
	readonly TcpListener m_pListener = new TcpListener(IPAddress.Loopback, 0);
	readonly NetBridge m_pNet = new NetBridge(new NetProperty { m_iRecvPacketBufferSize = 512, m_iRecvPacketPoolSize = 100, m_iSendPacketBufferSize = 512, m_iSendPacketPoolSize = 100 });
	readonly List<string> m_tGot = new List<string>();
	int m_iClose;
	Socket m_pPeer;

	public NetworkTests()
	{
		m_pListener.Start();
		m_pNet.m_pCallbackRecv = (g, m, r) => m_tGot.Add(g + "/" + m + ":" + BitConverter.ToString(r.ReadBytes(r.GetPacketSize())));
		m_pNet.m_pCallbackClose = () => ++m_iClose;
		m_pNet.m_pCallbackConnect = Is => Assert.True(Is);
		Connect();
	}

	public void Dispose() { m_pNet.Disconnect(); m_pNet.GetSocket()?.Close(); m_pPeer.Dispose(); m_pListener.Stop(); }

	void Connect()
	{
		m_pNet.Connect("127.0.0.1", ((IPEndPoint)m_pListener.LocalEndpoint).Port, false);
		m_pPeer = m_pListener.AcceptSocket();
		m_pPeer.NoDelay = true;
	}

	/// <summary>Runs the work on its own thread and tells whether it ended in time.</summary>
	static bool Ends(ThreadStart pWork)
	{
		Thread pThread = new Thread(pWork) { IsBackground = true };
		pThread.Start();
		return pThread.Join(5000);
	}

	/// <summary>Writes one chunk, then runs Update until the wanted count of messages came (or a while, for none).</summary>
	void Send(int iWant, params byte[] tChunk)
	{
		m_pPeer.Send(tChunk);
		for (int i = 0; i < 400 && m_tGot.Count < iWant; ++i) { m_pNet.Update(); Thread.Sleep(5); }
		for (int i = 0; i < 10; ++i) { m_pNet.Update(); Thread.Sleep(5); }
		Assert.Equal(iWant, m_tGot.Count);
	}

	[Fact]
	public void MessageSplitOverReceives_ComesOnceWhole()
	{
		Send(0, 0x07, 0x00);               // header cut
		Send(0, 0x01, 0x15, 0xAA);         // header done, payload cut
		Send(1, 0xBB, 0xCC);
		Assert.Equal("1/21:AA-BB-CC", m_tGot[0]);
	}

	[Fact]
	public void MessagesJoinedInOneReceive_ComeApartInOrder()
	{
		Send(2, 0x05, 0x00, 0x01, 0x03, 0x11, 0x06, 0x00, 0x01, 0x0B, 0x22, 0x33, 0x08, 0x00, 0x01);
		Send(3, 0x17, 0x44, 0x55, 0x66, 0x77);
		Send(4, 0x04, 0x00, 0x01, 0x09);  // no payload, and nothing after it
		Assert.Equal(new[] { "1/3:11", "1/11:22-33", "1/23:44-55-66-77", "1/9:" }, m_tGot);
	}

	[Theory]
	[InlineData(0x00, 0x00, 0)]    // zero
	[InlineData(0xA0, 0x0F, 0)]    // 4000, past the 4000-byte reassembly buffer
	[InlineData(0xA0, 0x0F, 5000)] // the same, with the rest of that long message already in
	public void BadSizeField_CutsTheLinkWithoutAMessage(byte b0, byte b1, int iRest)
	{
		m_pPeer.Send(new byte[] { b0, b1, 0x01, 0x03, 0x11, 0x22 }.Concat(new byte[iRest]).ToArray());
		Thread.Sleep(100);
		Assert.True(Ends(delegate { for (int i = 0; i < 200 && 0 == m_iClose; ++i) { m_pNet.Update(); Thread.Sleep(5); } }));
		Assert.Equal(1, m_iClose);
		Assert.Empty(m_tGot);
	}

	[Fact]
	public void LinkDroppedMidMessage_TheNextLinkStartsClean()
	{
		Send(0, 0x07, 0x00);
		m_pPeer.Close();
		for (int i = 0; i < 200 && 0 == m_iClose; ++i) { m_pNet.Update(); Thread.Sleep(5); }
		Assert.Equal(1, m_iClose);

		Connect();
		Send(1, 0x05, 0x00, 0x01, 0x03, 0x11);
		Assert.Equal("1/3:11", m_tGot[0]);
	}

	[Fact]
	public void SendsPastThePoolBeforeAnUpdate_AreRefusedWithoutWaiting()
	{
		int iPushed = 0;
		Assert.True(Ends(delegate { iPushed = Enumerable.Range(0, 101).Count(i => m_pNet.SendPush(1, 2, new byte[1], 1)); }));
		Assert.Equal(100, iPushed);
	}

	[Fact]
	public void ConnectToABadAddress_IsReportedAsFailed()
	{
		NetBridge pNet = new NetBridge(new NetProperty { m_iRecvPacketBufferSize = 64, m_iRecvPacketPoolSize = 2, m_iSendPacketBufferSize = 64, m_iSendPacketPoolSize = 2 });
		List<bool> tConnect = new List<bool>();
		pNet.m_pCallbackConnect = tConnect.Add;
		pNet.Connect("127.0.0.1", 70000, true); // a port no address has, on the worker thread
		for (int i = 0; i < 200 && 0 == tConnect.Count; ++i) { pNet.Update(); Thread.Sleep(5); }
		pNet.Connect("127.0.0.1", 70000, false); // and on the calling thread
		Assert.Equal(new[] { false, false }, tConnect);
	}
}
