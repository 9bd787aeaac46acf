/*
 * Runs ClientFw's ranking jobs against an in-process RankServer.Server on loopback, pointing the
 * client at it through the OMOK_RANK_IP and OMOK_RANK_PORT environment variables. A Probe screen
 * inserted into the client collects the server replies the client hands its UIs, and Run steps
 * whole frames until the job has fully ended, then returns what the Probe collected. Each test
 * checks the order of those replies: account creation or certification first, then the requested
 * results. The last two tests point the client at a closed port or make the server silent and
 * check the message box it shows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Issue 5: the three ranking jobs of ClientFw against the in-process server stand-in on loopback.
/// </summary>
public sealed class RankServerTests : IDisposable
{
	/// <summary>A screen of its own that keeps the ranking server results ClientFw.OnRecv hands the UIs.</summary>
	class Probe : UI
	{
		public readonly List<Protocol> m_tGot = new List<Protocol>();
		public Probe(ClientFw pFW, GameObject pObj) : base((uidefine.eUIID)50, pObj, pFW, 0, 0) { }
		public override void Reset() { }
		public override void SetVisibleStart(bool Is) { }
		protected override void OnUpdate(float dt) { }
		public override void UpdateContents() { }
		/// <summary>
		/// Keeps only messages of the USER_SERVER group, so other traffic the client passes to its
		/// screens stays out of the list.
		/// </summary>
		public override void OnUpdateMsg(byte bGroup, byte bMsg, Protocol pMsg) { if ((byte)protocol_def.eGroup.USER_SERVER == bGroup) m_tGot.Add(pMsg); }
	}

	readonly RankServer.Server m_pServer = new RankServer.Server();
	readonly TestGame m_pGame;
	readonly Probe m_pProbe;

	public RankServerTests()
	{
		// Started on port 0; the client is then given whatever Port reports.
		m_pServer.Start(0);
		SetServer(m_pServer.Port);
		m_pGame = new TestGame();
		GameObject pObj = new GameObject("ProbeUI");
		pObj.transform.parent = GameObject.Find("OmokPanCamera").transform; // dies with the host
		m_pProbe = new Probe(m_pGame.Client(), pObj);
		// Once inserted, the client passes received messages to the Probe through OnUpdateMsg like
		// any other screen.
		m_pGame.Client().InsertUI(m_pProbe);
	}

	public void Dispose()
	{
		m_pGame.Dispose();
		m_pServer.Stop();
		Environment.SetEnvironmentVariable("OMOK_RANK_IP", null);
		Environment.SetEnvironmentVariable("OMOK_RANK_PORT", null);
	}

	static void SetServer(int iPort)
	{
		Environment.SetEnvironmentVariable("OMOK_RANK_IP", "127.0.0.1");
		Environment.SetEnvironmentVariable("OMOK_RANK_PORT", iPort.ToString());
	}

	static void Step(Func<bool> pDone, string tWhat)
	{
		// At most 3000 frames of 1/60 s, each followed by a 5 ms sleep, so a wait gives up after
		// roughly 15 seconds of sleeping and fails with tWhat as its message.
		for (int i = 0; i < 3000 && !pDone(); ++i) { StandIn.StepFrame(1 / 60f); Thread.Sleep(5); }
		Assert.True(pDone(), tWhat);
	}

	/// <summary>Runs a queued job to its end: queue empty, link down, data-receiving screen hidden; returns what reached OnRecv.</summary>
	List<Protocol> Run(Action<ClientFw> pJob)
	{
		ClientFw pFW = m_pGame.Client();
		PacketSqCtrl pSq = pFW.GetPacketSqCtrl();
		m_pProbe.m_tGot.Clear();
		pJob(pFW);
		// All four must hold at once: no current packet sequence, an empty queue (both private
		// fields of PacketSqCtrl read through TestGame.Field), a closed link and the
		// data-receiving screen hidden.
		Step(() => null == TestGame.Field<PacketSq>(pSq, "m_pCurr") && 0 == TestGame.Field<List<PacketSq>>(pSq, "m_tSq").Count
			&& !pFW.GetNet().IsConnected() && !pFW.IsVisibleUI(uidefine.eUIID.DATAREVING), "job ended");
		return m_pProbe.m_tGot.ToList();
	}

	static T One<T>(List<Protocol> tGot) where T : Protocol { return Assert.Single(tGot.OfType<T>()); }
	/// <summary>
	/// Strips trailing '\0' characters so a received account name compares equal to the plain
	/// string.
	/// </summary>
	static string Name(string t) { return t.TrimEnd('\0'); }

	[Fact]
	public void VictoryReports_NewThenCreatedAccount_BestRecordInRankList()
	{
		// An empty account name makes the job create a random account before sending the victory,
		// hence the two replies in that order.
		List<Protocol> t = Run(c => c.Sq_request_send_victory_info_u_s("", 30, 100));
		string tName = One<result_create_new_random_account_s_u>(t).m_pAccount;
		Assert.Equal(new[] { typeof(result_create_new_random_account_s_u), typeof(result_send_victory_info_s_u) }, t.Select(p => p.GetType()));
		Assert.Equal(define.eResultMsg.SUCCESS, One<result_send_victory_info_s_u>(t).m_ePacketMsg);

		// Worse (more drops), then better (same drops, fewer seconds): fewer drops, then fewer seconds wins.
		foreach (uint[] a in new[] { new uint[] { 31, 10 }, new uint[] { 30, 90 } })
		{
			// a[0] is the drop count and a[1] the seconds; the named account is now certified
			// instead of created.
			t = Run(c => c.Sq_request_send_victory_info_u_s(tName, a[0], a[1]));
			Assert.Equal(new[] { typeof(result_account_certify_s_u), typeof(result_send_victory_info_s_u) }, t.Select(p => p.GetType()));
			Assert.Equal(define.eResultMsg.SUCCESS, One<result_account_certify_s_u>(t).m_ePacketMsg);
		}

		t = Run(c => c.Sq_request_rank_list_u_s("", 0, 0));
		Assert.Equal(new[] { typeof(result_create_new_random_account_s_u), typeof(result_rank_list_s_u) }, t.Select(p => p.GetType()));
		result_rank_list_s_u.Elem e = Assert.Single(One<result_rank_list_s_u>(t).m_tElem.Cast<result_rank_list_s_u.Elem>());
		// Traced: reports 30/100, then 31/10, then 30/90; 31 drops loses despite 10 seconds, and
		// 90 beats 100 at equal drops, so the stored record is 30 drops and 90 seconds, ranked
		// first; the account created by the list request itself has no victory and does not
		// appear.
		Assert.Equal((Name(tName), 1u, (ushort)30, (ushort)90), (Name(e.m_pAccount), e.m_uiNo, e.m_usDropCount, e.m_usAccumSec));
	}

	[Fact]
	public void RankListAndOwnRank_CreatedAccountGetsItsRank_EmptyOneIsRefused()
	{
		string tName = One<result_create_new_random_account_s_u>(Run(c => c.Sq_request_send_victory_info_u_s("", 5, 60))).m_pAccount;

		List<Protocol> t = Run(c => c.Sq_request_rank_list_u_s_N_request_rank_u_s(tName, 0, 0));
		Assert.Equal(new[] { typeof(result_account_certify_s_u), typeof(result_rank_list_s_u), typeof(result_rank_s_u) }, t.Select(p => p.GetType()));
		result_rank_s_u r = One<result_rank_s_u>(t);
		// On this test's own server the account has the only victory, so it ranks first by drops
		// and by seconds.
		Assert.Equal((define.eResultMsg.SUCCESS, Name(tName), 1u, 1u, (ushort)5, (ushort)60), (r.m_ePacketMsg, Name(r.m_pAccount), r.m_uiDropCountNo, r.m_uiAccumSecNo, r.m_usDropCount, r.m_usAccumSec));

		// An empty account creates one, but the own-rank request still names "", which the server refuses.
		t = Run(c => c.Sq_request_rank_list_u_s_N_request_rank_u_s("", 0, 0));
		Assert.Equal(new[] { typeof(result_create_new_random_account_s_u), typeof(result_rank_list_s_u), typeof(result_rank_s_u) }, t.Select(p => p.GetType()));
		Assert.Equal(define.eResultMsg.FAIL, One<result_rank_s_u>(t).m_ePacketMsg);
	}

	[Fact]
	public void CertifyFail_DropsTheRestAndDisconnects()
	{
		// The unknown name fails certification, so the rank list request is never answered and
		// only the certify result arrives.
		List<Protocol> t = Run(c => c.Sq_request_rank_list_u_s("nobody", 0, 0));
		Assert.Equal(define.eResultMsg.FAIL, Assert.IsType<result_account_certify_s_u>(Assert.Single(t)).m_ePacketMsg);
	}

	[Fact]
	public void NoServer_ShowsConnectFail()
	{
		// Binding port 0 and stopping at once leaves a port with no listener; Run still ends
		// because the failed job empties the queue with the link down.
		TcpListener pL = new TcpListener(IPAddress.Loopback, 0);
		pL.Start();
		int iPort = ((IPEndPoint)pL.LocalEndpoint).Port;
		pL.Stop();
		SetServer(iPort);

		Assert.Empty(Run(c => c.Sq_request_rank_list_u_s("", 0, 0)));
		Assert.Contains("MessageBoxUI/SpringPanel/Message: Connection failed.", m_pGame.Screen());
	}

	[Fact]
	public void SilentServer_ShowsNoReplyBox_WhoseOkSendsAgain()
	{
		// The silent server accepts the link but never answers, so the client shows its no-reply
		// box and the Probe gets nothing.
		m_pServer.Silent = true;
		m_pGame.Client().Sq_request_rank_list_u_s("", 0, 0);
		Step(() => m_pGame.Screen().Contains("MessageBoxUI/SpringPanel/Message: No reply from the server."), "no-reply box");
		Assert.Empty(m_pProbe.m_tGot);

		m_pServer.Silent = false;
		// The job here is the OK tap itself, which sends the same request again; with the server
		// answering, it ends with the account creation and the rank list.
		List<Protocol> t = Run(c => m_pGame.Click("MessageBoxUI/SpringPanel/OkBtn"));
		Assert.Equal(new[] { typeof(result_create_new_random_account_s_u), typeof(result_rank_list_s_u) }, t.Select(p => p.GetType()));
	}
}
