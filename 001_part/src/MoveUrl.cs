/*
 * Hands a URL to a Java plugin's MoveToUrl method, along with the activity captured once in the
 * constructor.
 */
using UnityEngine;

public class MoveUrl {
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	public MoveUrl() {
		plugin = new AndroidJavaObject("com.adplugin.UrlMove");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
	}

	public void MoveToUrl( string url ) {
		plugin.Call("MoveToUrl", activity, url );
	}
}
