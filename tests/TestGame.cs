using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene per process, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the game as the host starts it, with its own store folder.
/// </summary>
public sealed class TestGame : IDisposable
{
	public readonly string m_tDataDir;
	public OmokHost m_pHost;

	public TestGame(string tDataDir = null)
	{
		m_tDataDir = tDataDir ?? Path.Combine(Path.GetTempPath(), "omok-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("OMOK_DATA_DIR", m_tDataDir);
		m_pHost = new OmokHost();
	}

	public string Screen() { return m_pHost.Render(); }

	public void Click(string tPath) { Assert.True(m_pHost.Click(tPath), "no active object " + tPath); }

	public ClientFw Client() { return Field<ClientFw>(MainFw(), "m_pCFw"); }
	public VServerFw Server() { return Field<VServerFw>(MainFw(), "m_pVSFw"); }
	public OmokCtrl Board() { return Field<OmokCtrl>(Server(), "m_pOmokCtrl"); }

	private static MainFw MainFw() { return GameObject.Find("Main Camera").GetComponent(typeof(MainFw)) as MainFw; }

	public static T Field<T>(object pObj, string tName)
	{
		return (T)pObj.GetType().GetField(tName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(pObj);
	}

	/// <summary>
	/// Runs the action and returns what it printed (sounds, the browser).
	/// </summary>
	public static string Capture(Action pAction)
	{
		TextWriter pOld = Console.Out;
		StringWriter pOut = new StringWriter();
		Console.SetOut(pOut);
		try { pAction(); } finally { Console.SetOut(pOld); }
		return pOut.ToString();
	}

	/// <summary>
	/// Ends this run as the engine does at exit and starts the program again on the same store.
	/// </summary>
	public TestGame Restart()
	{
		m_pHost.Dispose();
		return new TestGame(m_tDataDir);
	}

	public void Dispose()
	{
		m_pHost.Dispose();
		if (Directory.Exists(m_tDataDir)) Directory.Delete(m_tDataDir, true);
	}
}
