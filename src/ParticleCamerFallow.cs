/*
 * Trails the Player-tagged car along z in LateUpdate, holding this object distance units behind it
 * while keeping its own x and y, and stops following once the car's playercontroller sets
 * isGameComplete.
 */
using UnityEngine;

public class ParticleCamerFallow : MonoBehaviour {
	public static bool switchCamera = false;
	public Transform car;
	public float distance = 6.4f;
	public float Height = 1.4f;
	public float rotationDamping = 3.0f;
	public float heightDamping = 2.0f;
	public float zoomratio = 0.5f;
	private float changeDistance;
	private float changeHeight;
	private GameObject rearViewCamera;
	private int zoomCounter;
	private bool isZooming;
	// Use this for initialization
	void Awake()
	{
		car = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
	}
	
	void Start () 
	{
		rearViewCamera = GameObject.FindGameObjectWithTag("rearViewCamera");
	}
	void LateUpdate()
	{
		//Follow back
		if (car.GetComponent<playercontroller>().isGameComplete == false) {
			// LateUpdate runs after every Update, so this reads the car's z after that frame's
			// Update calls; for example, a car at z 100 with distance 6.4 puts this object at z
			// 93.6.
			this.transform.position = new Vector3 (this.transform.position.x, this.transform.position.y, car.position.z);
			this.transform.position -= Vector3.forward * distance;
	
		}
		}

}
