/*
 * Forwards game statistics reads and writes to a Java plugin class over JNI, so the values are
 * stored on the Java side. The constructor resolves the plugin object and the current activity
 * once, and every method reuses them and passes the activity as the first Java argument. Win, lose
 * and tie counts are keyed by an eVs value. Run count, current eVs, item counts and user camp are
 * single values.
 */
using UnityEngine;

public class Database {
	AndroidJavaObject plugin;
	AndroidJavaClass unityPlayer;
	AndroidJavaObject activity;
	/// <summary>
	/// The activity is captured once here, so this instance keeps using the construction-time
	/// activity.
	/// </summary>
	public Database() {
		plugin = new AndroidJavaObject("com.adplugin.Database");
		unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity") ;
	}

	/// <summary>
	/// Only asks the plugin to Close; the Java references held in the fields are kept.
	/// </summary>
	public void Delete() {
		plugin.Call("Close", activity );
	}
	
	public void SetRunCount( int iCount ) {
		plugin.Call("SetRunCount", activity, iCount );
	}
	
	public int GetRunCount() {
		// The 0 is always replaced by the value the Java method returns.
		int iCount = 0;
		iCount = plugin.Call<int>("GetRunCount",  activity );
		return iCount;
	}
	
	public void SetCurrVs( int eVs ) {
		plugin.Call("SetCurrVs", activity, eVs );
	}
	
	public int GetCurrVs() {
		int iCount = 0;
		iCount = plugin.Call<int>("GetCurrVs",  activity );
		return iCount;
	}
	
	/// <summary>
	/// The order is activity, then the eVs key, then the count; each eVs has its own win, lose and
	/// tie counts.
	/// </summary>
	public void SetWinCount( int eVs, int iCount ) {
		plugin.Call("SetWinCount", activity, eVs, iCount );
	}
	
	public int GetWinCount( int eVs ) {
		int iCount = 0;
		iCount = plugin.Call<int>("GetWinCount", activity, eVs );
		return iCount;
	}
	
	public void SetLoseCount( int eVs, int iCount ) {
		plugin.Call("SetLoseCount", activity, eVs, iCount );
	}
	
	public int GetLoseCount( int eVs ) {
		int iCount = 0;
		iCount = plugin.Call<int>("GetLoseCount", activity, eVs );
		return iCount;
	}
	
	public void SetTieCount( int eVs, int iCount ) {
		plugin.Call("SetTieCount", activity, eVs, iCount );
	}
	
	public int GetTieCount( int eVs ) {
		int iCount = 0;
		iCount = plugin.Call<int>("GetTieCount", activity, eVs );
		return iCount;
	}
	
	public void SetItemCount( int iCount ) {
		plugin.Call("SetItemCount", activity, iCount );
	}
	
	public int GetItemCount() {
		int iCount = 0;
		iCount = plugin.Call<int>("GetItemCount",  activity );
		return iCount;
	}
	
	/// <summary>
	/// Kept apart from SetItemCount by separate Java methods; this code never adds the two
	/// together.
	/// </summary>
	public void SetItemCountFromBanner( int iCount ) {
		plugin.Call("SetItemCountFromBanner", activity, iCount );
	}
	
	public int GetItemCountFromBanner() {
		int iCount = 0;
		iCount = plugin.Call<int>("GetItemCountFromBanner", activity );
		return iCount;
	}
	
	public void SetUserCamp( int eCamp ) {
		plugin.Call("SetUserCamp", activity, eCamp );
	}
	
	public int GetUserCamp() {
		int iCamp = 0;
		iCamp = plugin.Call<int>("GetUserCamp", activity );
		return iCamp;
	}
}
