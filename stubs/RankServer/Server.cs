// Stand-in for the game's ranking server: loopback TCP, the framing of the game's Network class
// (little-endian short total size with the 4-byte header, group byte, msg byte, payload), and the
// five requests of intro_def answered with the payloads the game's Recv reads. State is in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace RankServer
{
	public class Server
	{
		// Ids as in the game: group protocol_def.eGroup.USER_SERVER, msg consts of intro_def.
		const byte GROUP = 1;
		const byte CERTIFY = 0, CREATE = 2, VICTORY = 10, RANK_LIST = 20, RANK = 22;
		const int FAIL = 0, SUCCESS = 1, ACCOUNT_LEN = 13, PAGE = 17; // define.MAX_SEND_RANK_LIST
		const uint INVALID = 0xffffffff; // netdefine.INVALID_SERIAL

		class Account { public uint Serial; public string Name; public bool HasRecord; public ushort Drops, Secs; }

		readonly List<Account> m_tAccount = new List<Account>();
		TcpListener m_pListener;

		/// <summary>For tests: requests are read and never answered.</summary>
		public bool Silent;

		public int Port { get { return ((IPEndPoint)m_pListener.LocalEndpoint).Port; } }

		/// <summary>Listens on 127.0.0.1; port 0 takes a free one (see Port).</summary>
		public void Start(int iPort)
		{
			m_pListener = new TcpListener(IPAddress.Loopback, iPort);
			m_pListener.Start();
			new Thread(AcceptLoop) { IsBackground = true }.Start();
		}

		public void Stop() { m_pListener.Stop(); }

		void AcceptLoop()
		{
			try
			{
				while (true)
				{
					TcpClient c = m_pListener.AcceptTcpClient();
					new Thread(() => Serve(c)) { IsBackground = true }.Start();
				}
			}
			catch (SocketException) { } // Stop
			catch (ObjectDisposedException) { }
		}

		void Serve(TcpClient c)
		{
			Account pSession = null; // set by certify or create; victory reports go to it
			using (c)
			using (NetworkStream s = c.GetStream())
			{
				try
				{
					byte[] h = new byte[4];
					while (ReadAll(s, h, 4))
					{
						int iTotal = h[0] | h[1] << 8;
						byte[] p = new byte[Math.Max(0, iTotal - 4)];
						if (!ReadAll(s, p, p.Length)) break;
						if (Silent || h[2] != GROUP) continue;
						byte[] r;
						lock (m_tAccount) r = Answer(h[3], new BinaryReader(new MemoryStream(p)), ref pSession);
						if (null != r) s.Write(r, 0, r.Length);
					}
				}
				catch (IOException) { }
			}
		}

		static bool ReadAll(Stream s, byte[] b, int n)
		{
			for (int i = 0; i < n; )
			{
				int k = s.Read(b, i, n - i);
				if (k <= 0) return false;
				i += k;
			}
			return true;
		}

		byte[] Answer(byte bMsg, BinaryReader r, ref Account pSession)
		{
			MemoryStream m = new MemoryStream();
			BinaryWriter w = new BinaryWriter(m);
			switch (bMsg)
			{
				case CERTIFY:
				{
					string tName = ReadName(r);
					pSession = m_tAccount.FirstOrDefault(a => a.Name == tName);
					w.Write(null != pSession ? SUCCESS : FAIL);
					break;
				}
				case CREATE:
				{
					r.ReadInt32(); // game key
					pSession = new Account { Serial = (uint)m_tAccount.Count + 1 };
					pSession.Name = "user" + pSession.Serial.ToString("D8");
					m_tAccount.Add(pSession);
					w.Write(SUCCESS);
					WriteName(w, pSession.Name);
					break;
				}
				case VICTORY:
				{
					ushort usDrops = r.ReadUInt16(), usSecs = r.ReadUInt16();
					if (null != pSession && (!pSession.HasRecord || usDrops < pSession.Drops || (usDrops == pSession.Drops && usSecs < pSession.Secs)))
					{
						pSession.HasRecord = true; pSession.Drops = usDrops; pSession.Secs = usSecs;
					}
					w.Write(null != pSession ? SUCCESS : FAIL);
					break;
				}
				case RANK_LIST:
				{
					byte bReq = r.ReadByte();
					int iPage = r.ReadInt32();
					List<Account> tPage = Ranked().Skip(iPage * PAGE).Take(PAGE).ToList();
					w.Write(SUCCESS); w.Write(bReq); w.Write(iPage); w.Write(tPage.Count);
					for (int i = 0; i < tPage.Count; ++i)
					{
						w.Write(tPage[i].Serial); w.Write((uint)(iPage * PAGE + i + 1));
						WriteName(w, tPage[i].Name); w.Write(tPage[i].Drops); w.Write(tPage[i].Secs);
					}
					break;
				}
				case RANK:
				{
					string tName = ReadName(r);
					Account a = m_tAccount.FirstOrDefault(e => e.Name == tName);
					bool Is = null != a && a.HasRecord;
					List<Account> t = Ranked();
					w.Write(null != a ? SUCCESS : FAIL);
					w.Write(null != a ? a.Serial : INVALID);
					w.Write(Is ? (uint)t.Count(e => e.Drops < a.Drops) + 1 : INVALID);
					w.Write(Is ? (uint)t.Count(e => e.Secs < a.Secs) + 1 : INVALID);
					WriteName(w, null != a ? a.Name : tName);
					w.Write(Is ? a.Drops : (ushort)0); w.Write(Is ? a.Secs : (ushort)0);
					break;
				}
				default: return null;
			}
			byte[] p = m.ToArray();
			byte[] f = new byte[4 + p.Length];
			f[0] = (byte)f.Length; f[1] = (byte)(f.Length >> 8); f[2] = GROUP; f[3] = (byte)(bMsg + 1);
			Array.Copy(p, 0, f, 4, p.Length);
			return f;
		}

		/// <summary>Accounts with a record: fewer drops first, then fewer seconds, then older.</summary>
		List<Account> Ranked()
		{
			return m_tAccount.Where(a => a.HasRecord).OrderBy(a => a.Drops).ThenBy(a => a.Secs).ThenBy(a => a.Serial).ToList();
		}

		static string ReadName(BinaryReader r)
		{
			string t = Encoding.ASCII.GetString(r.ReadBytes(ACCOUNT_LEN));
			int i = t.IndexOf('\0');
			return i < 0 ? t : t.Substring(0, i);
		}

		static void WriteName(BinaryWriter w, string t)
		{
			byte[] b = new byte[ACCOUNT_LEN];
			Encoding.ASCII.GetBytes(t, 0, Math.Min(t.Length, ACCOUNT_LEN - 1), b, 0);
			w.Write(b);
		}
	}

	static class Program
	{
		/// <summary>dotnet run --project stubs/RankServer -- PORT [--silent]</summary>
		static void Main(string[] args)
		{
			Server s = new Server { Silent = args.Contains("--silent") };
			s.Start(args.Length > 0 && !args[0].StartsWith("--") ? int.Parse(args[0]) : 8889);
			Console.WriteLine("RankServer listening on 127.0.0.1:" + s.Port);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
