/*
 * Shows distance while a run is on and the score once score is set, and pays cash as the player
 * advances. Distance is the player controller's dis divided by 1000, plus the save-me offset when
 * saveMeNow is set. Each whole unit reached slides in a bonus banner, and each 0.1 earns 10 cash,
 * saved encrypted through ObscuredPrefs. In score mode the score is twice the distance plus ta.i;
 * it is published encrypted in gameover_score, and each 5000 points pays 100 cash.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

public class distance_display : MonoBehaviour {
    public UnityEngine.UI.Text distance_img;
    public playercontroller pc;
    public bool score;
    public bool once;
    public bool sc_once;
    public text_animation ta;
    public float dis;
    public float tempdis;
    /// <summary>
    /// Next distance that pays cash. It rises by 0.1 per payment, so at most one payment happens
    /// per frame and a larger jump is paid over several frames.
    /// </summary>
    public float cash_dis;
    public GameObject bounus_display;
    public UnityEngine.UI.Text bouns_text;
    int i;

    float time;
    float tme_lmt;
    float Xspeed;
    public string final_score;

    int scorecash = 5000;

    public static string gameover_score;
    int currentscore;
    public int thisgame_cash;

    void Awake()
    {
        
    }

    void OnEnable()
    {

    }

    void Start()
    {
        bounus_display = GameObject.Find("travelled").gameObject;
        bouns_text = bounus_display.GetComponent<UnityEngine.UI.Text>();
        pc = GameObject.FindGameObjectWithTag("Player").GetComponent<playercontroller>();
        tme_lmt = 5;
        tempdis = 1;
        cash_dis = 0.1f;
        // Banner's left offset. It moves toward 0 by 2 per frame while the banner shows, then is
        // set to -170 when hidden so the next banner slides in again.
        Xspeed = bounus_display.GetComponent<RectTransform>().offsetMin.x;
        gameover_score = string.Empty;

        ta = GameObject.FindGameObjectWithTag("txtmesh").GetComponent<text_animation>();
  
    }


    void Update()
    {

        if (!score)
        {
            if (playercontroller.saveMeNow)
            {
                dis = (pc.dis + playercontroller.disSaveMeNowScore) / 1000;

            }
            else
            {
                dis = pc.dis / 1000;

            }

            distance_img.text = " "+ dis.ToString("F0");
  
            

            if (dis >= tempdis)
            {
                bounus_display.SetActive(true);
                time += Time.deltaTime;
                // Adds 1000 once per banner, so the banners read 1000M, 2000M and so on.
                if (once==false)
                {
                    i += 1000;
                    once = true;
                }
                bouns_text.text = i + "M";
                if (Xspeed < 0)
                {
                    Xspeed += 2;
                }
                    bounus_display.GetComponent<RectTransform>().offsetMin = new Vector2(Xspeed, bounus_display.GetComponent<RectTransform>().offsetMin.y);
            }
            else
            {
                bounus_display.SetActive(false);
            }

            if(dis>cash_dis)
            {
                playerCash_script.Totalcash += 10;
                thisgame_cash += 10;

                string cashKey= TripleDESEncryptor.Encrypt("Cash",true);  
                ObscuredPrefs.SetString(cashKey, TripleDESEncryptor.Encrypt(playerCash_script.Totalcash.ToString(), true));
                cash_dis += 0.1f;
            }

            // After more than five seconds of showing, hides the banner and waits for the next
            // whole unit. Because tempdis starts at 1, the first banner comes at dis 1.
            if (time>tme_lmt && bounus_display.activeInHierarchy == true)
            {
                Xspeed = -170;
                bounus_display.GetComponent<RectTransform>().offsetMin = new Vector2(Xspeed, bounus_display.GetComponent<RectTransform>().offsetMin.y);
                bounus_display.SetActive(false);
                tempdis++;
                time = 0;
                once = false;
            }
        }
        else
        {
            if (playercontroller.saveMeNow)
            {
                distance_img.text = " " + (((int)((pc.dis + playercontroller.disSaveMeNowScore) * 2) + ta.i));
                
                currentscore = ((int)((pc.dis + playercontroller.disSaveMeNowScore) * 2) + ta.i);
            }
            else
            {
                // For example, pc.dis 1234.6 with ta.i 50 gives 1234 * 2 + 50 = 2518.
                distance_img.text = " " + ((((int)(pc.dis)) * 2) + ta.i);
                
                currentscore = (((int)(pc.dis)) * 2) + ta.i;
            }

            final_score = distance_img.text;

            gameover_score = TripleDESEncryptor.Encrypt(currentscore.ToString(), true);

            // sc_once blocks further awards until setonce clears it 20 s later, and scorecash
            // moves up by 5000. A score already past several thresholds therefore collects one 100
            // award per 20 s.
            if (currentscore >= scorecash && sc_once==false)
            {
                playerCash_script.Totalcash += 100;
                thisgame_cash += 100;
                string cashKey = TripleDESEncryptor.Encrypt("Cash", true);
                ObscuredPrefs.SetString(cashKey, TripleDESEncryptor.Encrypt(playerCash_script.Totalcash.ToString(), true));
                sc_once = true;
                scorecash += 5000;
                StartCoroutine(setonce());

            }


        }
    }

    void OnDisable()
    {
    }

    IEnumerator setonce()
    {
        yield return new WaitForSeconds(20);
        sc_once = false;

    }
}
