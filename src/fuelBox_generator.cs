/*
 * Keeps one fuel box on the road ahead of the player, in one of four lanes. Start creates the box
 * 500 units ahead. Whenever it becomes inactive, as after a pickup, Update moves it to a new lane
 * 250 to 574 units ahead of the player and turns it back on. Lane choice never jumps straight
 * between the two outer lanes: such a roll is moved one lane inward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class fuelBox_generator : MonoBehaviour {
    public GameObject F_Box;
    public GameObject zLengthCalculator;
    float[] xpos;
    int totalno_fuelTanks,current_fuelTanks;
    float Zpos;
    GameObject temp_Obj;
    public float Zlength;
    int mul;

    public List<GameObject> fbox;
    float tie;
    float timelmt;
    bool spawn_once;
    public GameObject otherpickup;
    int lane;
   

    GameObject pc;
    int lastLane;


    void Start()
    {
        
        // Lane x positions from one outer lane to the other, 4 units apart.
        xpos = new float[4];
        xpos[0] = -6;
        xpos[1] = -2;
        xpos[2] = 2;
        xpos[3] = 6;
        mul = 15;
        // Each call to FuelBox_Initialize creates at most one box while current_fuelTanks is below
        // 3, and Start calls it once.
        totalno_fuelTanks = 3;
        current_fuelTanks = 0;
        tie = 0;
        timelmt = 10f;

        pc = GameObject.FindGameObjectWithTag("Player").gameObject;

        FuelBox_Initialize();

    }

    void Update()
    {
       

        // fbox[0] is read every frame, so the list needs an entry before the first Update; Start
        // supplies one.
        if (fbox[0].activeInHierarchy==false)
        {
            FuelBox_Reposition();
        }
    }

    void FuelBox_Initialize()
    {

   

        // Random.Range with ints excludes the upper bound, so i is 0 to 3.
        int i = Random.Range(0, 4);

        if (current_fuelTanks < totalno_fuelTanks)
        {

            if (current_fuelTanks == 0)
            {
                // lastLane starts at 0, so a first roll of 3 puts the box at x = -2 instead of 6.
                // lastLane stores the roll, not the lane actually used.
                if (lastLane == 3 && i == 0)
                {
                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[2],
                                                        F_Box.transform.position.y,
                                                        pc.transform.position.z + 500),
                                                        F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }
                else if (lastLane == 0 && i == 3)
                {

                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[1],
                                                       F_Box.transform.position.y,
                                                       pc.transform.position.z + 500),
                                                       F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }
                else
                {
                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[i],
                                                           F_Box.transform.position.y,
                                                           pc.transform.position.z + 500),
                                                           F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }
            }
            else
            {
                if (lastLane == 3 && i == 0)
                {
                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[2],
                                                       F_Box.transform.position.y,
                                                       pc.transform.position.z + 500),
                                                       F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }
                else if (lastLane == 0 && i == 3)
                {
                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[1],
                                                      F_Box.transform.position.y,
                                                      pc.transform.position.z + 500),
                                                      F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }
                else
                {
                    temp_Obj = Instantiate(F_Box, new Vector3(xpos[i],
                                                        F_Box.transform.position.y,
                                                        pc.transform.position.z + 500),
                                                        F_Box.transform.rotation) as GameObject;
                    lastLane = i;
                    fbox.Add(temp_Obj);
                }

            }
            
            mul += 15;
            current_fuelTanks++;
        }




    }

    void FuelBox_Reposition()
    {
        
        lane = Random.Range(0, 4);
        // The loop re-checks fbox[0], which the first pass makes active, so only that pass moves
        // it.
        for (int i = 0; i < fbox.Count; i++)
        {
            if (fbox[0].activeInHierarchy == false)
            {
             if (lastLane == 3 && lane == 0)
                {
                    // Random.Range(250, 575) on ints gives 250 to 574 units ahead.
                    fbox[0].transform.position = new Vector3(xpos[2], fbox[0].transform.position.y, pc.transform.position.z + Random.Range(250, 575));
                    lastLane = lane;
                }
                else if(lastLane==0 && lane==3)
                {
                    fbox[0].transform.position = new Vector3(xpos[1], fbox[0].transform.position.y, pc.transform.position.z + Random.Range(250, 575));
                    lastLane = lane;
                }
                else
                {
                    fbox[0].transform.position = new Vector3(xpos[lane], fbox[0].transform.position.y, pc.transform.position.z + Random.Range(250, 575));
                    lastLane = lane;
                }
                // Zlength records a point 250 units ahead of the player at the time of the move.
                Zlength = pc.transform.position.z + 250;
                mul += 15;
                // Reactivating the box here keeps Update from calling this again on the next
                // frame.
                fbox[0].SetActive(true);
                
            }
        }
        }


        
        IEnumerator Timer()
    {
        yield return new WaitForSeconds(5f);
    }

}
