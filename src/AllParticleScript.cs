/*
 * Each frame until the Player-tagged car's playercontroller reports the game complete, this moves
 * SpeedLines to sit distance units behind the car on z, keeping the SpeedLines object's own x and
 * y.
 */
using UnityEngine;

public class AllParticleScript : MonoBehaviour {

	public Transform car;
	public GameObject SpeedLines;
	public float distance = 6.4f;
	// Use this for initialization
	void Awake()
	{
		car = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
	}

	void Update()
	{
		if (car.GetComponent<playercontroller>().isGameComplete == false) {
            SpeedLines.transform.position = new Vector3(SpeedLines.transform.position.x, SpeedLines.transform.position.y, car.position.z);
            SpeedLines.transform.position -= Vector3.forward * distance;
		}
	}
}
