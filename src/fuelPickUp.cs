/*
 * Handles a fuel box's trigger. The player's body_collider sets fuel.fl, plays a sound and adds to
 * a saved pickup total. Either that or a cube-tagged object deactivates the box, which
 * fuelBox_generator then repositions.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class fuelPickUp : MonoBehaviour {
    Soundmanager sound_manager;
    int fuelPickUps;

    float totalFuelPickups;

    public static bool PetrolPickBool = false;

    void Start()
    {
        sound_manager = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();
        totalFuelPickups = ObscuredPrefs.GetFloat("TotalFuelPickup");
       
    }
    void Update()
    {

        


    }

    void OnTriggerEnter(Collider other)
    {
        if (other.collider.gameObject.name == "body_collider")
        {

            fuel.fl = true;
            sound_manager.fuelplayPickUpSound();
            fuelPickUps++;
            totalFuelPickups++;
            PetrolPickBool = true;
            // The running total is saved with ObscuredPrefs on every pickup.
            ObscuredPrefs.SetFloat("TotalFuelPickup", totalFuelPickups);
            ObscuredPrefs.Save();
            this.gameObject.SetActive(false);
        }

        if (other.gameObject.tag == "cube")
        {
            gameObject.SetActive(false);
        }

    }


}
