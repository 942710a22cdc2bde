/*
 * A repair box: when the bus's body_collider enters it, it raises the static repair_pickupBool
 * flag, plays the pickup sound, and hides itself, which is what repair_boxgenerator waits for.
 */
using UnityEngine;

public class repair_pickup : MonoBehaviour {
	Soundmanager sound_manager;

	public static bool repair_pickupBool = false;

	void Start()
	{
		sound_manager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.name == "body_collider")
		{
			repair_pickupBool = true;
			sound_manager.RepairToolPickup();
			this.gameObject.SetActive(false);
		}
	}
}
