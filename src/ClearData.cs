/*
 * Erases all ObscuredPrefs saved data as soon as this object starts.
 */
using UnityEngine;
using CodeStage;
using CodeStage.AntiCheat.ObscuredTypes;

public class ClearData : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		
		ObscuredPrefs.DeleteAll ();
	}
	
}
