/*
 * Runs a background loop for AdmobViewManager that polls its run and show flags. It calls the Java
 * showAds each time the accumulated showing time reaches the refresh interval.
 */
using UnityEngine;
using System;
using System.Threading;

class WorkerThread
{
	public static void Run( object pThis )
	{
		Debug.Log( "WorkerThread Start!");
		// The Java calls below need this thread known to the Java VM.
		AndroidJNI.AttachCurrentThread();
		AdmobViewManager pParent = pThis as AdmobViewManager;
		
		float fAccTime = 0;
		long currTicks, prevTicks;
		DateTime currDate;
		
		currDate = DateTime.Now; 
		currTicks = currDate.Ticks ;
		prevTicks = currTicks;
		float fDtTime = 0;
		
		while( pParent.IsRun() )
		{
			// Each pass measures wall time since the last one; a 100 ms sleep gives 1,000,000
			// ticks, or 0.1 s.
			currTicks = prevTicks;
			prevTicks = DateTime.Now.Ticks;
			fDtTime = (float) (prevTicks - currTicks) / TimeSpan.TicksPerSecond ;
		
			// Hidden time is measured but not added, so only showing time counts.
			if( pParent.IsShowAD() == false )
			{
				Thread.Sleep(100);
				continue;
			}
			
			fAccTime += fDtTime;
			
			// check refresh date
			float fRefreshTime = pParent.GetRefreshSec();
			if( fAccTime < fRefreshTime )
			{
				Thread.Sleep(100);
				continue;
			}
			// The overshoot is kept: 30.05 accumulated against 30 leaves 0.05 toward the next
			// refresh.
			fAccTime -= fRefreshTime;
			
			string pPublisherId = pParent.GetPublisherID();
			string pDevcieId = pParent.GetTestDeviceID();
			
			AndroidJavaObject plugin = new AndroidJavaObject("com.adplugin.AdmobViewManager");
			AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
			AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
			
			plugin.Call("showAds", activity , pPublisherId , pDevcieId );
		}
		
		AndroidJNI.DetachCurrentThread();
		Debug.Log( "WorkerThread Exit!");
	}
};
