/*
 * Forces the main camera to a 1.6 aspect, then unloads unused assets.
 */
using UnityEngine;

public class AR : MonoBehaviour {

	void Awake()
	{
		Camera.main.aspect = 1.6f;
	}

	void Start(){
		Resources.UnloadUnusedAssets ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
