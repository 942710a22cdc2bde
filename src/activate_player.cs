/*
 * Shows only the bus at the index stored in shop_script.active_bus and keeps that bus as player.
 */
using UnityEngine;

public class activate_player : MonoBehaviour {
	public GameObject player;
	public GameObject[] buses;

	void Awake()
	{
		for (int i = 0; i < buses.Length; i++)
		{
			if (i == shop_script.active_bus)
			{
				buses[i].SetActive(true);
			}
			else
			{
				buses[i].SetActive(false);
			}
		}
		player = buses[shop_script.active_bus];
	}
}
