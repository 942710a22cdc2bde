/*
 * While the run is not complete, keeps the camera distance behind the Player-tagged object along
 * z, leaving its own x and y unchanged. It also shows the rear camera only while switchCamera is
 * set.
 */
using UnityEngine;

public class carCamera : MonoBehaviour {
	public static bool switchCamera = false;
	public Transform car;
	public float distance = 6.4f;
	private GameObject rearViewCamera;

	void Awake()
	{
		car = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}

	void Start()
	{
		rearViewCamera = GameObject.FindGameObjectWithTag("rearViewCamera");
	}

	void LateUpdate()
	{
		//Follow back
		if (car.GetComponent<playercontroller>().isGameComplete == false)
		{
			this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, car.position.z);
			// With the bus at z 100 and distance 6.4, the camera goes to z 93.6.
			this.transform.position -= Vector3.forward * distance;
		}

		//Rear view only while switched
		if (rearViewCamera.activeInHierarchy != switchCamera)
		{
			rearViewCamera.SetActive(switchCamera);
		}
	}
}
