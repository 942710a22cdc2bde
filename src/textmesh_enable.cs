/*
 * Sits on a traffic car's bonuscollider. When the bus's body_collider passes through, it raises
 * timebool for text_animation, plays the close-call sound, and hides the collider so that one car
 * gives one bonus.
 */
using UnityEngine;

public class textmesh_enable : MonoBehaviour {
	Soundmanager sound_manager;

	public static bool timebool = false;

	void Start()
	{
		sound_manager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.collider.gameObject.name == "body_collider")
		{
			timebool = true;
			sound_manager.BusCloseSound();
			this.gameObject.SetActive(false);
		}
	}
}
