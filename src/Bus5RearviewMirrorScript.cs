/*
 * Shows the rearview mirror only while carCamera.switchCamera is false and hides it while true.
 * SetActive is called only when the mirror's active state differs from the one wanted.
 */
using UnityEngine;

public class Bus5RearviewMirrorScript : MonoBehaviour {
	public GameObject rearviewMirror;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (carCamera.switchCamera == true && rearviewMirror.activeInHierarchy == true)
        {
            rearviewMirror.SetActive(false);
        }
        else if (carCamera.switchCamera == false && rearviewMirror.activeInHierarchy == false)
        {
            rearviewMirror.SetActive(true);
        }
	}
}
