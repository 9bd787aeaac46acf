// Stand-in for the game's Android (Java) side: the Unity activity and the com.adplugin plugin classes,
// reached through UnityEngine.AndroidJavaObject by their Java class names.
using System;
using System.Collections.Generic;
using System.IO;

namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new object();
	}
}

namespace com.adplugin
{
	// The device store: values per key (and per vs), kept in Database.txt under the persistent data path,
	// read at construction and written on every Set. Unset keys read 0.
	public class Database
	{
		Dictionary<string, int> m_tValue = new Dictionary<string, int>();
		string m_tFile = Path.Combine(UnityEngine.Application.persistentDataPath, "Database.txt");

		public Database()
		{
			if (!File.Exists(m_tFile)) return;
			foreach (string tLine in File.ReadAllLines(m_tFile))
			{
				string[] t = tLine.Split('=');
				if (2 == t.Length) m_tValue[t[0]] = int.Parse(t[1]);
			}
		}

		int Get(string tKey) { int v; return m_tValue.TryGetValue(tKey, out v) ? v : 0; }

		void Set(string tKey, int v)
		{
			m_tValue[tKey] = v;
			List<string> tLines = new List<string>();
			foreach (KeyValuePair<string, int> kv in m_tValue) tLines.Add(kv.Key + "=" + kv.Value);
			File.WriteAllLines(m_tFile, tLines);
		}

		public void Close(object activity) { }

		public void SetRunCount(object activity, int iCount) { Set("RunCount", iCount); }
		public int GetRunCount(object activity) { return Get("RunCount"); }
		public void SetCurrVs(object activity, int eVs) { Set("CurrVs", eVs); }
		public int GetCurrVs(object activity) { return Get("CurrVs"); }
		public void SetWinCount(object activity, int eVs, int iCount) { Set("WinCount" + eVs, iCount); }
		public int GetWinCount(object activity, int eVs) { return Get("WinCount" + eVs); }
		public void SetLoseCount(object activity, int eVs, int iCount) { Set("LoseCount" + eVs, iCount); }
		public int GetLoseCount(object activity, int eVs) { return Get("LoseCount" + eVs); }
		public void SetTieCount(object activity, int eVs, int iCount) { Set("TieCount" + eVs, iCount); }
		public int GetTieCount(object activity, int eVs) { return Get("TieCount" + eVs); }
		public void SetItemCount(object activity, int iCount) { Set("ItemCount", iCount); }
		public int GetItemCount(object activity) { return Get("ItemCount"); }
		public void SetItemCountFromBanner(object activity, int iCount) { Set("ItemCountFromBanner", iCount); }
		public int GetItemCountFromBanner(object activity) { return Get("ItemCountFromBanner"); }
		public void SetUserCamp(object activity, int eCamp) { Set("UserCamp", eCamp); }
		public int GetUserCamp(object activity) { return Get("UserCamp"); }
	}

	// The banner ad service, with no network: reports the banner state in the log.
	public class AdmobViewManager
	{
		public void showAds(object activity, string publisherId, string testDeviceId) { UnityEngine.Debug.Log("[ad] banner shown (" + publisherId + ")"); }
		public void hideOrShowBanner(object activity, bool isShow) { UnityEngine.Debug.Log("[ad] banner " + (isShow ? "shown" : "hidden")); }
		public void Destroy(object activity) { UnityEngine.Debug.Log("[ad] banner destroyed"); }
	}

	// The device browser, with no network: prints "[browser] <url>" to stdout.
	public class UrlMove
	{
		public void MoveToUrl(object activity, string url) { Console.Out.WriteLine("[browser] " + url); }
	}
}
