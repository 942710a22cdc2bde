/*
 * Keeps a pool of traffic cars and places them ahead of the player. Start clones every prefab
 * eachObjReq times and deactivates the clones. Update then activates one random inactive clone per
 * frame, in a random lane, until VehiclesActive cars are placed. After that, every time_lmt
 * seconds, AIReposition moves each inactive clone ahead of the player.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewAIGenerator : MonoBehaviour {

	public GameObject[] AI_GameObj;//Standing Objects
	public List<GameObject> clonegameObj; 		//Dont rename this cloneGameObj...for reinstantiation
	public int VehiclesActive;
	public int eachObjReq;
	public int Currentactive;
	float spawnpos;
	float timer;
	float time_lmt;
	float repos;
	int carIndex;
	int temp_valueR;
	public static float[] xpos;
	/// <summary>
	/// Set once the active count reaches VehiclesActive; only then does Update run the
	/// repositioning timer.
	/// </summary>
	public static bool AI_reposbool;

	GameObject player_pos;
	public playercontroller pl_c;
	bool st;
	float first_time;
	// Use this for initialization
	void Awake()
	{
	}

	void Start () 
	{
		player_pos = GameObject.FindGameObjectWithTag ("Player").gameObject;
		pl_c = player_pos.gameObject.GetComponent<playercontroller> ();
		cloning ();	//Instantiating AI Objs 
		// One slot per clone, so 3 prefabs with eachObjReq 4 give a pool and limit of 12.
		VehiclesActive = AI_GameObj.Length*eachObjReq;
		xpos=new float[4];
		xpos[0]=-6f;
		xpos[1]=-2f;
		xpos[2]=2f;
		xpos[3]=6f;
		if(Currentactive==0)
			spawnpos = player_pos.transform.position.z+150;
		time_lmt = 5;
	}
	
	// Update is called once per frame
	void Update () 
	{
		placingAIObj ();

		// Reset every frame, so AIReposition starts 150 units ahead of the player's current z.
		repos = player_pos.transform.position.z+150;

		if (AI_reposbool) 
		{
			timer += Time.deltaTime;

			if (timer > time_lmt) 
			{
				AIReposition ();
			}
		}
	}

	void LateUpdate()
	{
	}

	void cloning()
	{
		for (int i = 0; i < AI_GameObj.Length; i++) 
		{
			for (int j = 0; j < eachObjReq; j++) 
			{
				GameObject newobj = Instantiate (AI_GameObj [i].gameObject, 
				                                 	AI_GameObj [i].transform.position, 
				                                 	AI_GameObj [i].transform.rotation) as GameObject;
				newobj.transform.parent = gameObject.transform;
				clonegameObj.Add (newobj);
				newobj.SetActive (false);
			}
		}
	}

	void placingAIObj () 
	{
		if (Currentactive < VehiclesActive) 
		{
			do
			{
				// Keeps drawing random indices until it lands on a clone that is not active in the
				// hierarchy.
				carIndex = Random.Range (0, clonegameObj.Count);
			}
			while (clonegameObj [carIndex].activeInHierarchy);

			int lane = Random.Range (0, 4);
			clonegameObj[carIndex].SetActive(true);
			clonegameObj[carIndex].transform.position = new Vector3(xpos[lane], clonegameObj[carIndex].transform.position.y, spawnpos);
			// The next car goes 150 units past this one; with the player at z 0, cars land at 150,
			// 300, 450.
			spawnpos = clonegameObj[carIndex].transform.position.z+150;
			Currentactive++;
		}
		else
		{
			AI_reposbool=true;
		}

	}

	//Repositioning AI
	void AIReposition()
	{
	
		for (int i = 0; i < clonegameObj.Count; i++) 
		{
			if (!clonegameObj [i].activeInHierarchy) 
			{
				// Integer Random.Range excludes its upper bound, so gaps are 80 to 149 or 100 to
				// 249. repos grows inside the loop, so each reactivated car lands beyond the
				// previous one.
				if(pl_c.dis<5)
				{
					repos += 150f;
				}
				else if(pl_c.speed>150)
				{
					repos+=Random.Range(80,150);
				}
				else
				{
					repos+=Random.Range(100,250);
				}

				int lane = Random.Range(0,4);
				clonegameObj [i].SetActive (true);
				clonegameObj [i].transform.position = new Vector3(xpos[lane], clonegameObj[i].transform.position.y, repos);
			}
		}
		timer = 0;
	}
}
