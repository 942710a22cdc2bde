/*
 * Wraps an Android Java offerwall plugin object built from a wallet element name.
 */
using UnityEngine;

public class Offerwall : MonoBehaviour {
	private AndroidJavaObject aObj;

	public Offerwall(string walletElementName)
	{
		aObj = new AndroidJavaObject ("com.vmax.unity.plugin.android.OfferwallPlugin", walletElementName);
	}
}
