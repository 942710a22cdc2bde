/*
 * Builds the achievement list at startup and keeps its UI in step with saved stats. Start creates
 * every Achievment from one prefab and parents each row under the scene object named by its
 * category. It also links the dependencies of the aggregate entry and registers the tamper
 * callback. Each frame, Update reads cumulative counters from ObscuredPrefs and writes them into
 * the matching rows' progress images. Other scripts reach EarnedAcheivments through the lazily
 * found Instance; it shows a timed popup with a sound only when the Achievment reports a new
 * award.
 */
using System.Collections;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

using CodeStage.AntiCheat.ObscuredTypes;

public class Achievement_manager : MonoBehaviour 
{

    public GameObject AchievementPrefab;
    public GameObject VisualAchievment;
    /// <summary>
    /// Set by the ObscuredPrefs alteration callback; once true it stays true, and Update logs every
    /// frame.
    /// </summary>
    private bool cheater;

    /// <summary>
    /// Keyed by achievement title. Titles must be unique, because Dictionary.Add throws on a
    /// duplicate, and lookups by an unknown title throw KeyNotFoundException.
    /// </summary>
    public Dictionary<string, Achievment> Achievments = new Dictionary<string, Achievment>();

    public bool claim_cash;

    public Sprite unloackedSprite;

    private static Achievement_manager instance;

    private Soundmanager soundmang;

    [HideInInspector]
    public Button bt;

    private Image progressBar_image;

    /// <summary>
    /// Finds the scene instance on first access and caches it; returns null if the scene has none.
    /// </summary>
    public static Achievement_manager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<Achievement_manager>();
            }
            return instance;
        }
    }
    
    /// <summary>
    /// Snapshot of the dictionary keys taken after all achievements exist, so the loop in Start can
    /// index them by position.
    /// </summary>
    private string[] keys;
    void Start()
    {
        // Registered before Update starts reading stored counters, so tampering detected during
        // those reads flips the cheater flag.
        ObscuredPrefs.onAlterationDetected = OncheatDectected;

        //statistics
        CreateAchievment("General", "Distance", "Travel for 4000M without any accident", 100, false);
        CreateAchievment("General", "Distance1", "Travel for 10000M on a Ride", 100, false);
        CreateAchievment("General", "Vehicles", "OverTake 100 vehicles", 150, false);
        CreateAchievment("General", "Vehicles1", "OverTake 200 vehicles on a Ride", 200, false);

        CreateAchievment("General", "Crash", "Crash for 20 Times", 100, true);
        CreateAchievment("General", "Distance2", "Travel for 50000M", 200, true);
        CreateAchievment("General", "Distance3", "Travel for 1000000M", 300, true);
        CreateAchievment("General", "Green Bus", "Unlock Green Bus", 100, false);
        CreateAchievment("General", "Mini Devil", "Unlock Mini Devil", 150, false);
        CreateAchievment("General", "Redbus", "Unlock Red  Bus ", 200, false);
        CreateAchievment("General", "Expresso", "Unlock Expresso ", 250, false);
        CreateAchievment("General", "Vehicles2", "OverTake 500 vehicles", 300, true);
        CreateAchievment("General", "Time in a Day", "Play Night-Mode for 20 Times", 200, true);
        CreateAchievment("General", "Topspeed", "Travel with Topspeeds for 5000M in Day Mode", 100, false);
        CreateAchievment("General", "Topspeed1", "Travel with Topspeeds for 3000M in Night Mode", 150, false); 
        CreateAchievment("General", "Distance4", "Travel for 10000M without any accident", 100, false);
        CreateAchievment("General", "Vehicles3", "OverTake 250 vehicles in night mode on a Ride", 200, false);
        CreateAchievment("General", "Buses Unlock4", "Travel with Red Double Decker Bus for 50000M", 250, true);
        CreateAchievment("General", "Buses Unlock5", "Travel with Brown Bus for 75000M", 200, true);

        CreateAchievment("General", "Pickups", "Collect 10 fuel tanks on a Ride", 200, false);
        CreateAchievment("General", "Pickups1", "Collect 10 health tanks on a Ride", 100, false);
        CreateAchievment("General", "Pickups2", "Collect 100 fuel tanks", 200, true);


        CreateAchievment("General", "Bus Rides", "Take Ride for 50 Times", 300, true);
        // The dependency list also names this entry itself. That lookup resolves because
        // CreateAchievment adds the entry before walking its dependencies, so the entry becomes
        // one of its own parents and its own Child.
        CreateAchievment("General", "All Achievments", "Unlock all the Available Achievments", 500, false,
            new string[]{ "Distance", "Distance1", "Vehicles" ,"Vehicles1", "Crash", "Distance2", "Distance3","Green Bus","Mini Devil", "Redbus", "Expresso",
			 "Vehicles2", "Time in a Day", "Topspeed", "Topspeed1" , "Distance4", "Vehicles3", "Buses Unlock4", "Buses Unlock5", 
            "Pickups", "Pickups1", "Pickups2","Bus Rides", "All Achievments"});
        keys = Achievments.Keys.ToArray();
        for (int i = 0; i < Achievments.Count; i++)
        {
            // Rows whose Achievment reports Unlocked get Button1 set at startup.
            if (Achievments[keys[i]].Unlocked == true)
            {
                Achievments[keys[i]].Button1 = true;
            }
        }

        // Found by tag at the end of Start, and EarnedAcheivments plays its sound through it, so
        // awards must come after this Start has run. Throws if no object carries the soundManager
        // tag.
        soundmang = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();
    }
    
    void Update()
    {

        if (cheater == true)
        {
            Debug.Log("Cheater!!!!");
        }
        //Travel for 50000M
        SetprogressBar("Distance2", ObscuredPrefs.GetFloat("TotalDis"), 50000);
        //Travel for 1000000M
        SetprogressBar("Distance3", ObscuredPrefs.GetFloat("TotalDis"), 1000000);
        //DoubleDeckredbus 50000M
        SetprogressBar("Buses Unlock4", ObscuredPrefs.GetFloat("RedDBusDis"), 50000);
        //Brownbus 75000M
        SetprogressBar("Buses Unlock5", ObscuredPrefs.GetFloat("BrownBusDis"), 75000);
        //Crash for 20 Times
        SetprogressBar("Crash", ObscuredPrefs.GetFloat("TotalCrahCount"), 20);
        //Overtake 500 vehicles
        SetprogressBar("Vehicles2", ObscuredPrefs.GetFloat("CountVehicle"), 500);

        // Every title updated here was created with pb true, so its child 4 image is visible.
        SetprogressBar("Pickups2", ObscuredPrefs.GetFloat("TotalFuelPickup"),100);
        
        //Take Ride for 50 Times
        SetprogressBar("Bus Rides", ObscuredPrefs.GetFloat("TotalRideCount"), 50);
        //Play Night-Mode for 20 Times
        SetprogressBar("Time in a Day", ObscuredPrefs.GetFloat("NightModeCount"), 20);

    }
    /// <summary>
    /// Awards the title; only when EarnedAchievment returns true does it spawn a VisualAchievment
    /// copy, fill it like the list row, play the award sound and schedule its removal.
    /// </summary>
    public void EarnedAcheivments(string title)
    {
        if (Achievments[title].EarnedAchievment())
        {
            GameObject tempobj = Instantiate(VisualAchievment);
            // Reuses the row layout by parenting the popup under the object named EarnedCanvas;
            // its bar children are shown only if this achievement has a progress bar.
            SetAchievmentInfo("EarnedCanvas", tempobj, title, Achievments[title].ProgressBar);
            soundmang.AchievmentSoundMag();
            StartCoroutine(HideAchievment(tempobj));
        }
    }
    /// <summary>
    /// Keeps the popup for 2.25 seconds, then destroys it; each award runs its own coroutine, so
    /// overlapping popups each remove their own copy.
    /// </summary>
    public IEnumerator HideAchievment(GameObject tempobj)
    {
        yield return new WaitForSeconds(2.25f);
        Destroy(tempobj);
    }
    /// <summary>
    /// Instantiates one row per achievement, registers it by title and links it to each listed
    /// parent. The parent's Child is overwritten with this title, so a parent shared by two
    /// dependents keeps only the last one.
    /// </summary>
    public void CreateAchievment(string Catagory, string Title, string Description, int cash, bool pb, string[] dependencies = null)
    {
        GameObject achievmentObj = Instantiate(AchievementPrefab) as GameObject;

        Achievment newAchievment = new Achievment(Title, Description, cash, achievmentObj, pb);
        // Must come before SetAchievmentInfo, which reads Description and Cash back from the
        // dictionary by title.
        Achievments.Add(Title, newAchievment);
        SetAchievmentInfo(Catagory, achievmentObj, Title, pb);


        if (dependencies != null)
        {
            foreach (string dependency in dependencies)
            {
                // Throws KeyNotFoundException if a dependency has not been created yet.
                Achievment parent = Achievments[dependency];
                parent.Child = Title;
                newAchievment.AddDependencies(parent);
            }
        }
    }
    /// <summary>
    /// Fills a row from its dictionary entry: child 0 gets the title, child 1 the description,
    /// child 2 the cash reward. Children 3 and 4 are the progress bar pieces, toggled together by
    /// PB. The prefab must keep this child order.
    /// </summary>
    public void SetAchievmentInfo(string catagory, GameObject achievment, string Title, bool PB)
    {
        // GameObject.Find returns only active objects, so the category or EarnedCanvas object must
        // be active here or this line fails on null.
        achievment.transform.SetParent(GameObject.Find(catagory).transform);
        // SetParent keeps world scale by default, which can change local scale under a scaled
        // canvas; resetting to 1 keeps rows at prefab size.
        achievment.transform.localScale = new Vector3(1, 1, 1);

        achievment.transform.GetChild(0).GetComponent<Text>().text = Title;
        achievment.transform.GetChild(1).GetComponent<Text>().text = Achievments[Title].Description;
        achievment.transform.GetChild(2).GetComponent<Text>().text = Achievments[Title].Cash.ToString();

        achievment.transform.GetChild(3).gameObject.SetActive(PB);
        achievment.transform.GetChild(4).gameObject.SetActive(PB);
    }

    public bool GetAchievmentInfo(string Title)
    {
        Debug.Log(Achievments[Title].ProgressBar);
        return Achievments[Title].ProgressBar;
    }
    /// <summary>
    /// Sets child 4's Image fill to current / required; a title not in the dictionary is ignored
    /// rather than throwing. A required value of zero would give infinity or NaN, so callers pass
    /// fixed positive totals.
    /// </summary>
    public void SetprogressBar(string title, float CurrentDis, float TotalReqDis)
    {
        if (Achievments.ContainsKey(title))
        {
            // Field is overwritten on every call by both overloads and carries nothing between
            // calls.
            progressBar_image = Achievments[title].AchievmentRef.transform.GetChild(4).GetComponent<Image>();
            progressBar_image.fillAmount = CurrentDis / TotalReqDis;
        }
    }
    /// <summary>
    /// Int variant: the cast makes the division fractional, so 5 of 20 gives 0.25 instead of
    /// integer 0.
    /// </summary>
    public void SetprogressBar(string title, int Current,int Total)
    {
        if (Achievments.ContainsKey(title))
        {
            progressBar_image = Achievments[title].AchievmentRef.transform.GetChild(4).GetComponent<Image>();
            progressBar_image.fillAmount = (float)Current/Total;
        }
    }
    /// <summary>
    /// Button handler; it only sets claim_cash, which nothing in this class resets.
    /// </summary>
    public void claim_Btn()
    {
        claim_cash = true;
    }

    /// <summary>
    /// Installed as ObscuredPrefs.onAlterationDetected in Start.
    /// </summary>
    public void OncheatDectected()
    {
        cheater = true;
    }
}
