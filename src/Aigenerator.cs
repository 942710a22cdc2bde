/*
 * Spawns traffic cars ahead of the player and later recycles them. A coroutine started every frame
 * calls carInitialize after a delay, which places a prefab from carList in one of four lanes, in a
 * chain of z positions ahead of the player, until the cap is reached. The cap grows by two every
 * 12 seconds. Once the static timebool has been set for two seconds, ai_on turns on and
 * carReposition moves inactive cars to new slots ahead, reactivating those with free space around
 * them. The static flags and ailist are the state these steps share.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class Aigenerator : MonoBehaviour {

	public List<GameObject>	carList;

	/// <summary>
	/// Every spawned car goes here and into dislist; carReposition walks ailist in order, so list
	/// order decides which car gets the nearest slot.
	/// </summary>
	public List<GameObject> ailist;
	public List<GameObject> dislist;
	public GameObject obj;
	public GameObject obj1;

	public GameObject tempobj;
	public GameObject gameobjteemp;
	private int totalnoofcarz;
	private int ip;

	public Transform cameratransform;

	private Vector3 temppos;

	bool firsttime;
	bool first_insta;

	private Renderer objrender;


	/// <summary>
	/// Lane x positions, set in Start to -6, -2, 2 and 6; spawning and repositioning pick one with
	/// a random index from 0 to 3.
	/// </summary>
	public static float[] xpos;

	[HideInInspector]
	public static bool ai_on;

	[HideInInspector]
	public static bool timebool;
	[HideInInspector]
	public static bool count_bool;

	private float time;
	private float wt_t;
	
	public GameObject playerpos;

	private GameObject tagAI;
	GameObject bonuscollider_gameobj;

	private AIMovement aim;

	/// <summary>
	/// Current spawn cap: starts at 3 and rises by 2 every 12 seconds while under 30, ending at 31
	/// (3, 5, …, 29, 31).
	/// </summary>
	public int noofvehicles;
	public int  count;
    public static int activeno;
    private bool add;

	private bool Initialization_running;
	private bool once;
	private bool cnt_bool;
	private bool sub_bool;

	private int num;
	private int num1;

	private float pos;
	private float pos1;
	public GameObject OBJPRT;

	int x,y;

	private lerp_sidewards sl;

	public float veh_time;
	public float waittime;
	public float vehins_time;
	public float car_time;
	AIMovement ai_m;
	int placetospan;
	public GameObject road_renderergamobj;
	public GameObject aicar_body;
	public static float rended_width;
	public static float renderer_WH;
	int ai_pos,inc_pos,inc_repos;

	void Awake(){
        }

	// Use this for initialization
	void Start () {

		playerpos=GameObject.FindGameObjectWithTag("Player").gameObject;
		xpos=new float[4];
		firsttime=true;

		first_insta=true;
			xpos[0]=-6f;
			xpos[1]=-2f;
			xpos[2]=2f;
			xpos[3]=6f;

		ai_on=false;
		activeno=0;
		noofvehicles=3;

		waittime=0.25f;
		ai_m=new AIMovement();
		placetospan=350;
        // First delay before carInitialize; the first create coroutine to finish raises it to 10
        // for coroutines started later.
        wt_t = 0.5f;
        Initialization_running = false;

		// A third of the road renderer's world width; for example, 30 units wide gives 10.
		rended_width=road_renderergamobj.renderer.bounds.size.x/3;

        // Sum of the road's x and z extents divided by 3.15; for example, 30 and 33 give 20.
        renderer_WH = (road_renderergamobj.renderer.bounds.size.x + road_renderergamobj.renderer.bounds.size.z) / 3.15f; 

	}
	
	// Update is called once per frame
	void Update () {

        // Starts a new coroutine every frame, so after the initial delays carInitialize runs about
        // once per frame from the pending coroutines. It does nothing once the cap is reached.
        StartCoroutine(create(wt_t));


        veh_time += Time.deltaTime;

            vehins_time += Time.deltaTime;
            // Every 12 seconds, resetting ip makes the next spawn pick a fresh base z near the
            // player instead of extending the previous chain.
            if (vehins_time > 12)
            {
                ip = 0;
                if (noofvehicles < 30)
                {
                    // placetospan grows by 140 from 350 until it passes 1500, stopping at 1610.
                    if (placetospan < 1500)
                    {
                        placetospan = placetospan + 140;
                    }

                    noofvehicles = noofvehicles + 2;
                }
                vehins_time = 0;

            }


            if (veh_time > 10)
            {
                veh_time = 0;
            }
        
        
		// time accumulates only while timebool is set and is zeroed on each reposition pass, so
		// ai_on turns on after 2 seconds of timebool being set.
		if (timebool)
		{
            time += Time.deltaTime;
			if(time>=2)
			{
				ai_on=true;
				ai_pos=0;
			}
			
		}
		
		if(ai_on==true)
		{
            
            // Forces the next carReposition to draw a fresh base z for the first car it handles.
            firsttime = true; 
            carReposition();
            time = 0;
		}
	}
	private void carInitialize()
    {

            // Reseeds from the clock's tick count, truncated to int, on every call.
            UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
            // Chosen before the guards; with an empty carList, Range(0, 0) returns 0 and the guard
            // below skips the spawn.
            int t =UnityEngine.Random.Range(0, carList.Count);
            int k =UnityEngine.Random.Range(0,4);
            // Spawns only when prefabs exist, both EnvironmentGenerate objects are set and the cap
            // has room.
            if (carList.Count != 0 )
                if (EnvironmentGenerate.firstgameobj != null)
                    if (EnvironmentGenerate.finalgameobj != null)
                        if (totalnoofcarz < noofvehicles)
                        {
                        
                                {
                                    
                                    // Spacing between chained cars doubles from 25 to 50 once more
                                    // than 15 cars exist.
                                    if(totalnoofcarz>15)
                                    {
                                        inc_pos=50;
                                    }
                                    else
                                    {
                                        inc_pos=25;
                                    }

                                    if (ip == 0)
                                    {
                                        
                                        
                                            
                                            // Start of a new chain: a random z 120 to 180 ahead of
                                            // the player; for example, a player at 1000 gives 1120
                                            // to 1180.
                                            pos = UnityEngine.Random.Range(playerpos.transform.position.z+120, playerpos.transform.position.z + 180) ;
                                            first_insta = false;
                                            for (int i = 0; i < ailist.Count; i++)
                                            {
                                                // Exact float equality only; a car at that exact z
                                                // pushes pos forward by its renderer depth.
                                                if (ailist[i].transform.position.z == pos)
                                                {
                                                    pos = pos + (ailist[i].GetComponentInChildren<Renderer>().bounds.size.z);
                                                }
                                            }
                                            
                                    }
                                    else
                                    {
                                        // Chained spawn: a chain starting at 1150 with spacing 25
                                        // places the next cars at 1175 and 1200.
                                        pos = pos + inc_pos;
                                    }
                                    
					            // Lane x comes from xpos, height and rotation from the prefab.
					            tempobj = Instantiate(carList[t], new Vector3(xpos[k], carList[t].transform.position.y, pos),carList[t].transform.rotation) as GameObject;
					            obj = tempobj;

					            ailist.Add(obj);
					            dislist.Add(obj);
					            obj.transform.parent = this.gameObject.transform;
					
					            totalnoofcarz++;
					            // A non-zero ip keeps later spawns chained until Update resets it
					            // every 12 seconds.
					            ip++;
					            EnvironmentGenerate.fsttime = false;
                }
            }
    }
    public void carReposition()
    {
                    // Reposition spacing is 50, or 100 once more than 15 cars have been spawned.
                    if(totalnoofcarz>15)
                    {
                       inc_repos=100;
                    }
                    else
                    {
                        inc_repos=50;
                    }
                    UnityEngine.Random.seed = (int)DateTime.Now.Ticks;
                    for (int i = 0; i < ailist.Count; i++)
                    {
                        int k = UnityEngine.Random.Range(0, 4);

                        
                            if (firsttime == true)
                            {
                                // First slot is 160 to 260 ahead of the player; later slots follow
                                // at the spacing.
                                pos1 = UnityEngine.Random.Range(playerpos.transform.position.z + 160, playerpos.transform.position.z + 260);
                                firsttime = false;
                            }
                            else
                            {
                                // Advances for every car in the list, active or not, so active
                                // cars still use up a slot.
                                pos1 = pos1 + inc_repos;
                            }
                      
                            // Only inactive cars are moved; active ones keep their place.
                            if (ailist[i].activeInHierarchy == false)
                            {
                                ailist[i].transform.position =
                                    new Vector3(xpos[k], ailist[i].transform.position.y, pos1);
                                // A moved car that lands within 30 z of an active AI car stays
                                // inactive at its new spot until a later pass.
                                if (IsPosEmpty(ailist[i].transform.position))
                                {
                                    ailist[i].SetActive(true);
                                    // Child objects named bonuscollider and body must exist, or
                                    // FindChild returns null and these lines throw.
                                    ailist[i].transform.FindChild("bonuscollider").gameObject.SetActive(true);
                                    aicar_body = ailist[i].transform.FindChild("body").gameObject;

                                    // Clearing both flags after the first reactivation stops
                                    // repositioning until timebool is raised again; the loop still
                                    // finishes the rest of the list this pass.
                                    timebool = false;
                                    ai_on = false;
                                }
                            }

                    }
                }
	
	
	/// <summary>
	/// Waits WaitTime, spawns at most one car, then sets the delay for coroutines started
	/// afterwards to 10 seconds.
	/// </summary>
	private IEnumerator create(float WaitTime)
	{
        yield return new WaitForSeconds(WaitTime);
		
			carInitialize ();
            wt_t = 10;
     }
    /// <summary>
    /// A slot is free when no active object tagged AI lies within 30 units along z; lanes are
    /// ignored. For example, target z 500 is blocked by a car at 520 but not by one at 531.
    /// </summary>
    public bool IsPosEmpty(Vector3 targetPos)
    {
        GameObject[] aiCcounter = GameObject.FindGameObjectsWithTag("AI");

        foreach (GameObject aiIterator in aiCcounter)
        {
            if (aiIterator.transform.position.z >= (targetPos.z - 30) &&
                aiIterator.transform.position.z <= (targetPos.z + 30) &&
                aiIterator.gameObject.activeInHierarchy == true)
                return false;
        }

        return true;
    }
}
