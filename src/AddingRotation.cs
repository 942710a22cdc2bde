/*
 * Each physics step, turns the Horizontal and Vertical axes into torque about the body's up and
 * right axes; for example, 50000 × 1 × 0.02 = 1000.
 */
using UnityEngine;


public class AddingRotation : MonoBehaviour {
	public float amount=50000;
    
	void FixedUpdate(){

        float h = Input.GetAxis("Horizontal") * amount * Time.deltaTime;
        float v = Input.GetAxis("Vertical") * amount * Time.deltaTime; 
		
		rigidbody.AddTorque(transform.up*h);
        rigidbody.AddTorque(transform.right * v);
	}
}
