/*
 * Each frame casts a ray up to 10 units along the object's local down direction. If the hit
 * collider's tag differs from statobj's tag, it stores the hit object's root in currentobj.
 * Otherwise currentobj keeps its last value.
 */
using UnityEngine;

public class RayCaster : MonoBehaviour {

	public GameObject currentobj;
	public GameObject statobj;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		Vector3 forward = transform.TransformDirection(Vector3.down);
		Debug.DrawRay(transform.position, forward, Color.red);
		
		RaycastHit hit;
		if (Physics.Raycast(transform.position,forward,out hit,10) && hit.collider.gameObject.transform.tag!=statobj.gameObject.tag) 
		{
			currentobj = hit.collider.gameObject.transform.root.gameObject;
		}
	}

	void RayCastingObject()
	{

	}

}
