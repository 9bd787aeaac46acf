// Starts the game on this machine: reads typed commands and prints what the visible screens show.
using System;

public static class Program
{
	public static int Main()
	{
		// The ranking server, when used, is the stand-in on this machine.
		if (null == Environment.GetEnvironmentVariable("OMOK_RANK_IP")) Environment.SetEnvironmentVariable("OMOK_RANK_IP", "127.0.0.1");

		using (OmokHost pHost = new OmokHost())
		{
			Console.Write(pHost.Render());
			string tLine;
			while (!pHost.m_IsQuit && null != (tLine = Console.ReadLine()))
			{
				tLine = tLine.Trim();
				if (tLine == "quit") break;
				if (tLine == "back") pHost.Back();
				else if (tLine.StartsWith("click ")) { if (!pHost.Click(tLine.Substring(6).Trim())) Console.WriteLine("no such active object: " + tLine.Substring(6).Trim()); }
				else if (tLine.Length > 0) { Console.WriteLine("commands: click <path>, back, quit"); continue; }
				else continue;
				Console.Write(pHost.Render());
			}
			if (pHost.m_IsQuit) Console.WriteLine("(the game quit)");
		}
		return 0;
	}
}
