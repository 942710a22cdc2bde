/*
 * At start, asks a native Android bridge class whether the device is rooted and stores the answer
 * in a static flag for other scripts.
 */
using UnityEngine;

public class DetectRoot : MonoBehaviour {
	
	private AndroidJavaObject bridge;
	private AndroidJavaObject activityContext;
    public static bool isGameRooted;

	// Use this for initialization
	void Start () 
	{
		isGameRooted = GetIsRooted();
		
		Debug.Log ("Is Game Roote4d :::::: " + isGameRooted);
	}

	private bool GetIsRooted()
	{


		// Each Java handle is in a using block, so its reference is released right after the one
		// CheckRoot call.
		using ( var unityPlayer = new AndroidJavaClass( "com.unity3d.player.UnityPlayer" ) )
			using ( var context = unityPlayer.GetStatic<AndroidJavaObject>( "currentActivity" ) )
				using ( var Bridge = new AndroidJavaObject( "com.bralaza.rootchecker.Bridge", context ) )
					return Bridge.Call<bool>( "CheckRoot" );
	}
	
}
