/*
 * Places repair boxes in one of the four lanes, 250 to 574 ahead of the Player-tagged object
 * (Random.Range with ints excludes 575). Repairbox_Initialize makes a box. Once reposTime_atv is
 * set, Update moves the first box made back into play after that box has been hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class repair_boxgenerator : MonoBehaviour {
	public GameObject R_Box;
	public bool repairbox_active;
	public bool reposTime_atv;
	public List<GameObject> Repairbox_list;
	float[] xpos;
	GameObject pc;

	void Start()
	{
		xpos = new float[4];
		xpos[0] = -6;
		xpos[1] = -2;
		xpos[2] = 2;
		xpos[3] = 6;

		pc = GameObject.FindGameObjectWithTag("Player").gameObject;
	}

	void Update()
	{
		// This needs Repairbox_list[0] to exist. Repairbox_Initialize must run after Start, since
		// it uses xpos and pc.
		if (reposTime_atv && Repairbox_list[0].activeInHierarchy == false)
		{
			Repairbox_list[0].transform.position = new Vector3(xpos[Random.Range(0, 4)], Repairbox_list[0].transform.position.y, pc.transform.position.z + Random.Range(250, 575));
			Repairbox_list[0].SetActive(true);
			reposTime_atv = false;
		}
	}

	public void Repairbox_Initialize()
	{
		GameObject temp_Obj = Instantiate(R_Box, new Vector3(xpos[Random.Range(0, 4)],
											R_Box.transform.position.y,
											pc.transform.position.z + Random.Range(250, 575)),
											R_Box.transform.rotation) as GameObject;
		Repairbox_list.Add(temp_Obj);
	}
}
