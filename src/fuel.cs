/*
 * Runs the fuel gauge. The fill drains at a rate set through fulecoms, pickups add 0.14 through
 * the static fl flag, and saveme_fl or Refil restore it. An empty gauge sets
 * playercontroller.fuelEmpty_bool, and at a quarter or less a warning text blinks.
 */
using UnityEngine;
using System.Collections;

public class fuel : MonoBehaviour {
    Rect fuelrec;
    public UnityEngine.UI.Image fuelimg;
    Color fuelcolor;
    float time;
    float timelmt;
    float t;
    float manualTimelmt;
    float manual;
    public static float fulecoms;

    public float fel;

    public UnityEngine.UI.Button btton;

    public static bool fl;
    public static bool saveme_fl = false;

    public GameObject fuel_text;
    MeshRenderer fuel_txtmr;
   float lerptime = 1;
    bool co_bool;

    void Awake()
    {
        manual = 0;
    }

    void OnEnable () {
  
	}
    void Start()
    {
        

        manualTimelmt = 14;
        fuel_text = GameObject.FindGameObjectWithTag("fuel_txt").gameObject;
        fuel_txtmr = fuel_text.transform.GetComponent<MeshRenderer>();
        fuelimg.fillAmount = 1;
        timelmt = 0.8f;
        playercontroller.fuelEmpty_bool = false;
        saveme_fl = false;
    }

    // Update is called once per frame
    void Update () {

        // Counts frames. The drain applies only once manual passes 14, which happens on the 15th
        // frame after each reset.
        manual++;
	    
        
        if(fuelimg.fillAmount<=0)
        {
            fuelimg.fillAmount = 0;
            playercontroller.fuelEmpty_bool = true;
            
        }
        // co_bool allows one blink sequence at a time. DoBlinks clears it, so the blinking repeats
        // while fuel stays low.
        if(fuelimg.fillAmount<=0.25 && co_bool==false)
        {
            fuel_text.SetActive(true);
            StartCoroutine(DoBlinks());
            co_bool = true;
        }

        if(fuel_text && fuelimg.fillAmount > 0.25)
        {
            fuel_text.SetActive(false);
        }

        if (fl)
        {
            if (fuelimg.fillAmount < 1)
            {
                // Image clamps fillAmount, so a pickup near full just tops it up to 1.
                fuelimg.fillAmount += 0.14f;
            }
            fl = false;
        }
        if(saveme_fl==true)
        {
            fuelimg.fillAmount = 1;
            saveme_fl = false;
            playercontroller.fuelEmpty_bool = false;
        }

        time += Time.deltaTime;
        if(manual>manualTimelmt)
        {
            
            if (fuelimg.fillAmount > 0 && playercontroller.isGameOver==false)
            {
                fuelimg.fillAmount -= Time.deltaTime * fulecoms;
            }
            // Started on each draining frame. The first one to finish after 0.01 s zeroes manual,
            // so fuel drains in short bursts about every 15 frames rather than continuously.
            StartCoroutine(fueltime()); 
            
           
        }



      
    }

    IEnumerator fueltime()
    {

        yield return new WaitForSeconds(0.01f);

        time = 0;
        manual = 0;
    }

    public void Refil()
    {
        fuelimg.fillAmount = 1;
    }

    IEnumerator DoBlinks()
    {
        fuel_txtmr.enabled = false;
        yield return new WaitForSeconds(0.5f);
        fuel_txtmr.enabled = true;
        yield return new WaitForSeconds(0.5f);
        fuel_txtmr.enabled = false;
        yield return new WaitForSeconds(0.5f);
        fuel_txtmr.enabled = true;
        yield return new WaitForSeconds(0.5f);
        fuel_txtmr.enabled = false;
        // The sequence ends with the text hidden.
        co_bool = false;
    }

    public void FuelDefaultvalue()
    {
        fuelimg.fillAmount = 1;
        timelmt = 0.8f;
        playercontroller.fuelEmpty_bool = false;


        

    }

}
