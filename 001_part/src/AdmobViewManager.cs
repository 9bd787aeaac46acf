/*
 * Wraps an Android Java ad plugin through Unity's JNI bridge, passing the current Unity activity
 * on each call. With _USE_THREAD set, the constructor starts WorkerThread.Run with this instance,
 * SetupAd only raises the show flag, and the worker reads the ids and refresh interval through the
 * getters and calls showAds itself. Without it, SetupAd calls showAds once directly.
 */
using UnityEngine;
using System.Threading;

public class AdmobViewManager {
	string m_pPublisherId = "Your admob publisher id";
	string m_pTestDeviceId = "test device id";
	float m_fRefreshSec = 30.0f;
	/// <summary>
	/// Polled by the worker loop; Destory sets it false so the loop exits before the join.
	/// </summary>
	bool m_IsRun = true;
	bool m_IsShowAD = false;
	Thread m_pWorkerThread;
	bool _USE_THREAD = false;
	
	public AdmobViewManager()
	{
		// The thread gets this instance as its argument and reads settings only through the public
		// getters.
		if(_USE_THREAD)
		{
			m_pWorkerThread = new Thread( WorkerThread.Run );
			m_pWorkerThread.Start( this );
		}
	}
	
	public void SetPublisherId( string pID )
	{
		m_pPublisherId = pID;
	}
	
	public string GetPublisherID()
	{
		return m_pPublisherId;
	}
	
	public string GetTestDeviceID()
	{
		return m_pTestDeviceId;
	}
	
	public bool IsShowAD()
	{
		return m_IsShowAD;
	}
	
	public float GetRefreshSec()
	{
		return m_fRefreshSec;
	}
	
	public bool IsRun()
	{
		return m_IsRun;
	}
	
	/// <summary>
	/// Creates a fresh plugin object per call and leaves m_IsShowAD untouched, so a running worker
	/// keeps calling showAds while the banner is hidden.
	/// </summary>
	public void HideOrShowAds( bool isShow )
	{
		AndroidJavaObject plugin = new AndroidJavaObject("com.adplugin.AdmobViewManager");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
		
		plugin.Call("hideOrShowBanner", activity , isShow );
	}
	
	public void SetupAd()
	{
		// The first showAds then comes only after the worker has counted one full refresh interval
		// of showing time.
		if(_USE_THREAD)
		{
			m_IsShowAD = true;
			return;
		}
		 
		
		AndroidJavaObject plugin = new AndroidJavaObject("com.adplugin.AdmobViewManager");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
		
		plugin.Call("showAds", activity , m_pPublisherId , m_pTestDeviceId );
	}
	
	public void Destory()
	{
		// Join blocks until the worker's current pass ends, so the plugin's Destroy call below
		// follows its last showAds.
		if(_USE_THREAD)
		{
			m_IsRun = false;
			m_pWorkerThread.Join();
		}
		
		AndroidJavaObject plugin = new AndroidJavaObject("com.adplugin.AdmobViewManager");
		AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
		
		plugin.Call("Destroy", activity );
	}
}
