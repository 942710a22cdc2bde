/*
 * Drives a damage gauge image from static flags that other scripts set. damagemeter_bool drains
 * the fill toward a stop level, damgerepair_bool refills it up to a limit chosen from pconr.cnt,
 * and saveme_dmgmet restores it to full. Dropping to half fill creates the repair box the first
 * time and afterwards flags it for repositioning.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class damagemeter : MonoBehaviour {
    public UnityEngine.UI.Image damageimg;
    Color damagecolor;
    public static bool damagemeter_bool=false;
    public static bool damgerepair_bool=false;
    public static bool saveme_dmgmet = false;

    /// <summary>
    /// Fill level at which a drain stops. At 0.75, a drain from full at 0.5 per second takes 0.5 s.
    /// </summary>
    float disabledamageimg;
    public playercontroller pconr;
    public repair_boxgenerator repairbox_generator;
    bool first;
    float damageMeter_limt;

    void Awake()
    {
        damageimg.fillAmount = 1;
        disabledamageimg = 0.75f;
    }

    void Start()
    {
        pconr = GameObject.FindGameObjectWithTag("Player").GetComponent<playercontroller>();
    }


    void Update()
    {
        
        if (damageimg.fillAmount <= 0.5)
        {

            // The repair box is initialized only once. Later drops to half only set the reposition
            // flag, and they set it on every frame spent at or below 0.5.
            if (first == false)
            {
                repairbox_generator.Repairbox_Initialize();
                repairbox_generator.repairbox_active = true;
                first = true;
            }
            else
            {

                repairbox_generator.reposTime_atv =true;
            }

        }
        if(first==true)
        {
            // Image clamps fillAmount to 0..1, so a repair with limit 1 or a save-me reset can
            // reach exactly 1 and hide the repair box.
            if(damageimg.fillAmount==1)
            {
                if(repairbox_generator.Repairbox_list[0].activeInHierarchy==true)
                {
                    repairbox_generator.Repairbox_list[0].SetActive(false);
                }
            }
        }

        if (damagemeter_bool == true)
        {
            if (damageimg.fillAmount > 0)
            {
                damageimg.fillAmount -= Time.deltaTime * 0.5f;
            }
            if(pconr.cnt==2)
            {
                disabledamageimg = 0.25f;
            }
            if(pconr.cnt>=3)
            {
                disabledamageimg = 0;
            }
        }
       
        
        // Ends the drain and lowers the next stop level: with cnt 1 the next hit drains to 0.25,
        // and with cnt 2 it drains to 0.
        if (damageimg.fillAmount <= disabledamageimg)
        {
            if(pconr.cnt==1)
            {
                disabledamageimg = 0.25f;
            }
            else if(pconr.cnt==2)
            {
                disabledamageimg = 0;
            }
            damagemeter_bool = false;
        }


        if(pconr.cnt==1)
        {
            damageMeter_limt = 0.75f;
        }
        else if(pconr.cnt==2)
        {
            damageMeter_limt = 0.25f;
        }
        else
        {
            damageMeter_limt = 1;
        }

        if(damgerepair_bool==true)
        {
            damageimg.fillAmount += Time.deltaTime * 0.5f;
            disabledamageimg = 0.75f;
            
            if (damageimg.fillAmount >= damageMeter_limt)
            {
                damgerepair_bool = false;
            }
        }

        if(saveme_dmgmet==true)
        {
            damageimg.fillAmount = 1f;
            disabledamageimg = 0.75f;
            saveme_dmgmet = false;
        }
    }

    public void defaultvalue()
    {
    }
}
