/*
 * Forwards reward video settings to an Android Java plugin object. The constructor creates that
 * object from a wallet element name, so it must run before any setter. Each setter calls the Java
 * method of the same name, passing along its argument.
 */
using UnityEngine;

public class RewardVideo : MonoBehaviour
{
	private AndroidJavaObject aObj;

	public RewardVideo(string walletElementName)
	{
		aObj = new AndroidJavaObject ("com.vmax.unity.plugin.android.RewardVideoPlugin", walletElementName);
	}
	
	public void setDelegate() 
	{
		aObj.Call ("setDelegate");
	}
	
	public void setCallbackHandlerName(string callbackHandlerName)
	{
		aObj.Call("setCallbackHandlerName", callbackHandlerName);
	}

	public void setPrePopupEnabled(bool enabled) 
	{
		aObj.Call("setPrePopupEnabled", enabled);
	}
	
	public void setPostPopupEnabled(bool enabled) 
	{
		aObj.Call("setPostPopupEnabled", enabled);
	}

	public void setNoFillPopupEnabled(bool enabled)
	{
		aObj.Call("setNoFillPopupEnabled", enabled);
	}
	
	public void setImpressionCapPopupEnabled(bool enabled)
	{
		aObj.Call("setImpressionCapPopupEnabled", enabled);
	}
	
	public void setAdInterruptedPopup(bool enabled)
	{
		aObj.Call("setAdInterruptedPopup", enabled);
	}
}
