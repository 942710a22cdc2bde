/*
 * Tracks the ground segments this trigger passes and recycles their parent once enough are behind.
 * Exiting a groundcollision collider under the EnvironmentGenerator root counts it. Near the
 * middle of the parent's children, EnvironmentGenerate.middle is raised once. At a count of 6 the
 * parent is deactivated and handed to eg.fineshedprefab on the next Update. Exiting an AI vehicle
 * hides it and adds to a saved overtake total.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class environmentloop : MonoBehaviour {
    public static GameObject evnobj;
    public static GameObject fstobj;
    public static GameObject prt_obj;

    public static int count;
    public static bool once;
    public static bool parent_gameobj;
    public EnvironmentGenerate eg;
    bool setonce;
    public int VehicleOvertook;
    public float vehicles;

    void Awake()
    {
        
    }
     void Start()
    {
        setonce = false;
        VehicleOvertook = 0;
        vehicles = ObscuredPrefs.GetFloat("CountVehicle");
    }

    void Update()
    {
        // Runs in the frame after count reached 6, resetting the static state so the next exit
        // records a new parent.
        if(parent_gameobj)
        {
            once = false;
            count = 0;
            prt_obj.gameObject.SetActive(false);
            eg.fineshedprefab.Add(prt_obj);
            setonce = false;
            parent_gameobj = false;
        }
        if (prt_obj!= null)
        {
            // With 8 children, this window covers count 2 to 7.
            if (count >= (prt_obj.transform.childCount / 2) - 2 && count < prt_obj.transform.childCount && once == false)
            {
                EnvironmentGenerate.middle = true;
               
                once = true;
            }
        }
        if(count>=6)
        {
            parent_gameobj = true;
        }
      
        
    }
    void OnTriggerEnter(Collider other)
    {

        if (other.collider.gameObject.tag == "groundcollision")
        {
            fstobj = other.collider.gameObject.transform.parent.parent.gameObject;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.collider.gameObject.tag == "groundcollision")
        {
            evnobj = other.collider.gameObject.transform.parent.parent.gameObject;

            EnvironmentGenerate.lst = true;
            
            
            if (other.transform.root.name == "EnvironmentGenerator")
            {

                if (setonce == false)
                {
                    prt_obj = other.collider.gameObject.transform.parent.parent.parent.gameObject;
                    setonce = true;
                }

                // The count stops at 7 and never grows past the recycle point.
                if (count <= 6)
                {
                    count++;
                }
               
            }
        }
        else if(other.collider.gameObject.transform.parent.parent.tag=="AI")
        {
            other.collider.gameObject.transform.parent.parent.gameObject.SetActive(false);
            // Clearing sideways cancels any lane change in progress.
            other.collider.gameObject.transform.parent.parent.GetComponent<lerp_sidewards>().sideways = false;
            VehicleOvertook++;
            vehicles++;
            ObscuredPrefs.SetFloat("CountVehicle", vehicles);
            ObscuredPrefs.Save();
        }


    }

  


}
