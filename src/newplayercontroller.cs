/*
 * Each frame, moves the four wheel objects along their own forward axes at speed. Speed eases
 * toward maxspeed while the Vertical axis is exactly 1 and toward zero while it is exactly -1. The
 * two front wheels yaw by turning degrees per second with Horizontal.
 */
using UnityEngine;

public class newplayercontroller : MonoBehaviour {

	public GameObject front_left;
	public GameObject front_right;
	public GameObject back_left;
	public GameObject back_right;

	public float speed;
	public float acceleration;
	public float maxspeed;
	public float minspeed;
	public float turning;

	public GameObject body;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		back_left.transform.position+=back_left.transform.forward*speed*Time.deltaTime;
		back_right.transform.position+=back_right.transform.forward*speed*Time.deltaTime;
		
		front_left.transform.position+=front_left.transform.forward*speed*Time.deltaTime;
		front_right.transform.position+=front_right.transform.forward*speed*Time.deltaTime;
		// The Lerp factor is acceleration*deltaTime. For example, speed 0, maxspeed 20,
		// acceleration 2 and a 0.02 s frame give 0.8 after one frame. Axis values strictly between
		// -1 and 1 leave speed unchanged.
		if(Input.GetAxis("Vertical")==1)
			{
			speed=Mathf.Lerp(speed,maxspeed,acceleration*Time.deltaTime);
			}
		if(Input.GetAxis("Vertical")==-1)
			{
				speed=Mathf.Lerp(speed,0,acceleration*Time.deltaTime);
			}
		   if(Input.GetAxis("Horizontal")>0)
			{
				front_left.transform.Rotate (Vector3.up*turning*Time.deltaTime);
				front_right.transform.Rotate (Vector3.up*turning*Time.deltaTime);
			}
		   if(Input.GetAxis("Horizontal")<0)
			{
				front_left.transform.Rotate(-Vector3.up*turning*Time.deltaTime);
				front_right.transform.Rotate(-Vector3.up*turning*Time.deltaTime);
			}
	}
}
