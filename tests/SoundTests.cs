using UnityEngine;
using Xunit;

/// <summary>
/// SoundCtrl's background scenes, queued and stopped through ClientFw as the game's code calls them.
/// </summary>
public class SoundTests
{
	[Fact]
	public void QueuedScene_IsDroppedByAStop_AndMayFollowASceneWithoutMusic()
	{
		using (TestGame g = new TestGame())
		{
			ClientFw pFW = g.Client();
			SoundCtrl.BGElem pPlanet = new SoundCtrl.BGElem();
			pPlanet.m_tBG.Add(Resources.Load("Sound/Win"));
			pFW.GetSoundCtrl().AddBGElem(SoundCtrl.eBG.PLANETVIEW, pPlanet);
			pFW.NextPlayPlanetViewBG();
			pFW.StopBG();
			g.m_pHost.Settle();
			Assert.False(pFW.IsExistCurrentBG());

			// A scene of an ambient loop alone, then the queued scene's track comes in.
			SoundCtrl.BGElem pSpace = new SoundCtrl.BGElem();
			pSpace.m_tEnvLoop.Add(Resources.Load("Sound/Lose"));
			pFW.GetSoundCtrl().AddBGElem(SoundCtrl.eBG.SPACEVIEW, pSpace);
			Assert.Contains("[sound] Lose", TestGame.Capture(delegate { pFW.PlaySpaceViewBG(true); }));
			pFW.NextPlayPlanetViewBG();
			Assert.Contains("[sound] Win", TestGame.Capture(delegate { g.m_pHost.Settle(); }));
		}
	}
}
