/*
 * Drives the game-over screen of a driving run and its buttons. Awake loads the stored high score
 * and best distance from ObscuredPrefs and starts cheat detection. Start hides the buttons and
 * sets their alpha to zero. Once the static button flag is set by gameover or No_btn, Update shows
 * distance, best distance and score, writes new records back and fades the panels in over frames.
 * The button handlers reset static state in playercontroller and environmentloop before loading a
 * scene. A detected cheat makes the next Update quit the application.
 */
using UnityEngine;

using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;
using CodeStage.AntiCheat.Detectors;

public class ui : MonoBehaviour {

    public GameObject TransBGImage;
    /// <summary>
    /// Static, so it keeps its value across scene loads; every handler that leaves the screen sets
    /// it back to false.
    /// </summary>
    public static bool button = false;
    public GameObject Btn;
    public GameObject score;
    public GameObject dis;
    public GameObject menu;
    public GameObject scoreDisplay_box;
    public GameObject shop_btn;
    public GameObject yourscore;
    public GameObject Highscore_img;
    public GameObject bstDisGameobj;
    public GameObject switchCamera_btn;
    public GameObject back_ground;
    public GameObject cash_num;
    public Image im;
    float alpha;
    float top;
    float bottom;
    float scor_pos;
    float dis_pos;
    float menu_pos;
    float shop_pos;
    float cash_pos;
    float bstpos;
    float bstDispos;
    public Text dis_travelled;
    public Text score_txt;
    public Text Big_scoretxt;
    public Text cash_txt;
    public Text bestDistxt;
    public distance_display dt;
    public distance_display sc;
    float runScore;
    float gameHighScore;
    float highscore_scale;
    float btnalpha;
    float menualpha;
    float storealpha;
    float bestDistance;
    float temp_dis;
    float currentdis;
    public  bool saveme_bool;
    public bool gameover;
    public GameObject saveme_obj;
    public Text save_cashtxt;
    public ObscuredInt savecash;
    float savemeused;
    Soundmanager sm;
    /// <summary>
    /// Set only by the detection callback; Update reads it every frame.
    /// </summary>
    bool cheaterDetected = false;
    bool once_Ads;


    public GameObject boardingText;
    public GameObject submitButton;
    public GameObject submit_img;

    void Awake()
    {
        // Starting scale of the high-score badge, which Update shrinks toward 0.8.
        highscore_scale = Highscore_img.GetComponent<RectTransform>().localScale.x;
        Highscore_img.SetActive(false);

        // The key names themselves pass through Encrypt, so Update must build keys with the same
        // call when writing, or the lookups miss.
        string Encrypted_HighScore = TripleDESEncryptor.Encrypt("HighScore", true);
        string Encrypted_distance = TripleDESEncryptor.Encrypt("bestDistance", true);

        // Both values are parsed only when the stored high-score entry holds text other than a
        // single space; otherwise both start at 0.
        if (ObscuredPrefs.GetString(Encrypted_HighScore).Length>0 && ObscuredPrefs.GetString (Encrypted_HighScore) != null && ObscuredPrefs.GetString (Encrypted_HighScore) != string.Empty && ObscuredPrefs.GetString (Encrypted_HighScore) != " ") {
			gameHighScore = float.Parse(TripleDESEncryptor.Decrypt(ObscuredPrefs.GetString(Encrypted_HighScore),true));
            bestDistance = float.Parse(TripleDESEncryptor.Decrypt(ObscuredPrefs.GetString(Encrypted_distance), true));
        }
        else {
            gameHighScore = 0;
            bestDistance = 0;
        }
        saveme_bool = false;
        saveme_obj.SetActive(false);

        // Fixed amount shown in the save-me text every frame.
        savecash = 5000;

        sm = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();

        back_ground.SetActive(false);

        gameover = false;

        // Registers OnCheaterDected as the callback that sets cheaterDetected.
        ObscuredCheatingDetector.StartDetection(OnCheaterDected);

    }

    // Use this for initialization
    void Start () {

        Btn.SetActive(false);
        menu.SetActive(false);
        shop_btn.SetActive(false);

        // The read value is overwritten with 0, so the panel image starts fully transparent and
        // Update fades it in.
        alpha = im.color.a;
        alpha = 0;
        im.color = new Color(im.color.r, im.color.g, im.color.b, alpha);

        btnalpha = Btn.GetComponent<Image>().color.a;
        btnalpha = 0;
        Btn.GetComponent<Image>().color = new Color(Btn.GetComponent<Image>().color.r, Btn.GetComponent<Image>().color.g, Btn.GetComponent<Image>().color.b, btnalpha);

        menualpha = menu.GetComponent<Image>().color.a;
        menualpha = 0;
        menu.GetComponent<Image>().color = new Color(menu.GetComponent<Image>().color.r, menu.GetComponent<Image>().color.g, menu.GetComponent<Image>().color.b, menualpha);
        storealpha = shop_btn.GetComponent<Image>().color.a;
        storealpha = 0;
        shop_btn.GetComponent<Image>().color = new Color(shop_btn.GetComponent<Image>().color.r, shop_btn.GetComponent<Image>().color.g, shop_btn.GetComponent<Image>().color.b, storealpha);
        
        back_ground.SetActive(false);

        top = Btn.GetComponent<RectTransform>().position.y;
        bottom = top;

        scoreDisplay_box.SetActive(false);
        shop_btn.SetActive(false);
        yourscore.SetActive(false);

        once_Ads = false;

        // Update repeats this check every frame, so the text hides as soon as the session starts.
        if (!menu_input.isSessionStart)
        {
            boardingText.SetActive(true);
        }
        else
        {
            boardingText.SetActive(false);
        }
    }
	
	// Update is called once per frame
	void Update () {

        if (cheaterDetected) {
            Application.Quit ();
        }

        // While gameover stays true, every frame restores normal time and sets button, which keeps
        // the result block below running.
        if (gameover)
        {
            Time.timeScale = 1;
            saveme_bool = false;
            button = true;
            TransBGImage.SetActive(true);
        }

        // Escape only works once the result background is visible, that is, after the result block
        // has run.
        if (Input.GetKeyDown(KeyCode.Escape) && back_ground.activeInHierarchy) {
            playercontroller.fuelEmpty_bool = false;
            button = false;
            Btn.SetActive(false);
            menu.SetActive(false);
            Application.LoadLevel("menu");
        }

        cash_txt.text = " " + dt.thisgame_cash;
        save_cashtxt.text = " " + savecash;

        // Shrinks by 2 per second until the scale drops to 0.8 or below; from 1.0 that takes about
        // 0.1 seconds.
        if (Highscore_img.activeInHierarchy && highscore_scale > 0.8f) {

            highscore_scale = highscore_scale - 2f * Time.deltaTime;

            Highscore_img.GetComponent<RectTransform>().localScale = new Vector3(highscore_scale, highscore_scale, Highscore_img.GetComponent<RectTransform>().localScale.z);

        }

      
        if (button)
        {
            // dt.dis is scaled by 1000 for display; for example, 1.25 is shown as 1250.
            currentdis = dt.dis*1000;
            dis_travelled.text =  " " + currentdis.ToString("F0");

            temp_dis = dt.dis * 1000;
            // bestDistance still holds the value loaded in Awake, so during a record run the
            // stored entry is rewritten each frame with the current distance.
            if (temp_dis > bestDistance)
            {
                string Encrypted_Key = TripleDESEncryptor.Encrypt("bestDistance", true);
                ObscuredPrefs.SetString(Encrypted_Key, TripleDESEncryptor.Encrypt(temp_dis.ToString(), true));
            }

            float parsed;
            string Encrypted_best_Key = TripleDESEncryptor.Encrypt("bestDistance", true);
            // Read back from prefs rather than from the field, so a record written just above
            // shows at once; if parsing fails, TryParse leaves parsed at 0.
            string bestDistanceDecrypt = TripleDESEncryptor.Decrypt(ObscuredPrefs.GetString(Encrypted_best_Key), true);
            float.TryParse(bestDistanceDecrypt, out parsed);
            bestDistxt.text =  " " + parsed.ToString("F0");



            // runScore comes from the text shown by sc.distance_img; unparsable text yields 0,
            // which never beats a stored high score of 0 or more.
            if (sc.score)
            {
                Big_scoretxt.text = sc.distance_img.text;
                float.TryParse(Big_scoretxt.text, out runScore);
                if (runScore > gameHighScore)
                {
                    // A new record is saved and shown with the shrinking badge; otherwise the
                    // stored best is shown and the badge is hidden.
                    score_txt.text = runScore.ToString();
                    string Encrypted_Key = TripleDESEncryptor.Encrypt("HighScore", true);
                    ObscuredPrefs.SetString(Encrypted_Key, TripleDESEncryptor.Encrypt(runScore.ToString(), true));
                    Highscore_img.SetActive(true);
                }
                else {
                    string Encrypted_Key = TripleDESEncryptor.Encrypt("HighScore", true);
                    score_txt.text = TripleDESEncryptor.Decrypt(ObscuredPrefs.GetString(Encrypted_Key), true);
                    Highscore_img.SetActive(false);
                }
            }
            
            // Shown every frame while button holds; the alpha steps below make them visible
            // gradually.
            Btn.SetActive(true);
            back_ground.SetActive(true);
            shop_btn.SetActive(true);
            switchCamera_btn.SetActive(false);
            menu.SetActive(true);

            // The panel adds 0.3 per frame and reaches at least 1 after 4 frames (0.3, 0.6, 0.9,
            // 1.2).
            if (alpha < 1)
            {
                alpha = alpha + 0.3f;
                im.color = new Color(im.color.r, im.color.g, im.color.b, alpha);
            }

            // The buttons add 0.015 per frame and need 67 frames to reach 1.005, about 1.1 seconds
            // at 60 frames per second.
            if (btnalpha < 1)
            {
                btnalpha = btnalpha + 0.015f;
                Btn.GetComponent<Image>().color = new Color(Btn.GetComponent<Image>().color.r, Btn.GetComponent<Image>().color.g, Btn.GetComponent<Image>().color.b, btnalpha);
            }
            if (menualpha < 1)
            {
                menualpha = menualpha + 0.015f;
                menu.GetComponent<Image>().color = new Color(menu.GetComponent<Image>().color.r, menu.GetComponent<Image>().color.g, menu.GetComponent<Image>().color.b, menualpha);
            }
            if (storealpha < 1)
            {
                storealpha = storealpha + 0.015f;
                shop_btn.GetComponent<Image>().color = new Color(shop_btn.GetComponent<Image>().color.r, shop_btn.GetComponent<Image>().color.g, shop_btn.GetComponent<Image>().color.b, storealpha);
            }
        }

        if (!menu_input.isSessionStart)
        {
            boardingText.SetActive(true);
        }
        else
        {
            boardingText.SetActive(false);
        }
    }

    /// <summary>
    /// Resets the static run state and reloads the level: from "car" it reloads "car", and from any
    /// other scene it loads "night_car". The playercontroller save-me counters are kept.
    /// </summary>
    public void Playagain()
    {
        Time.timeScale = 1;
        button = false;
        gameover = false;
        environmentloop.count = 0;
        environmentloop.once = false;
        Btn.SetActive(false);
        playercontroller.fuelEmpty_bool = false;
        if (Application.loadedLevelName == "car")
        {
            
            Application.LoadLevel("car");
        }
        else
        {
            
            Application.LoadLevel("night_car");
        }
        sm.ButtonSund();
    }

    /// <summary>
    /// Same restart as Playagain, but it also clears the playercontroller save-me state so the next
    /// run starts without it.
    /// </summary>
    public void PlayagainButton()
    {
        Time.timeScale = 1;
        button = false;
        gameover = false;
        environmentloop.count = 0;
        environmentloop.once = false;
        playercontroller.fuelEmpty_bool = false;
        if (Application.loadedLevelName == "car")
        {

            Application.LoadLevel("car");
        }
        else
        {

            Application.LoadLevel("night_car");
        }
        sm.ButtonSund();
        playercontroller.saveMeNow = false;
        playercontroller.saveMeCount = 0;
        playercontroller.disSaveMeNowScore = 0;
    }

    /// <summary>
    /// Clears the result flags and save-me counters before going to the menu scene.
    /// </summary>
    public void menu_Bn()
    {
        playercontroller.fuelEmpty_bool = false;
        button = false;
        back_ground.SetActive(false);
        Btn.SetActive(false);
        menu.SetActive(false);
        sm.ButtonSund();
        playercontroller.saveMeNow = false;
        playercontroller.saveMeCount = 0;
        playercontroller.disSaveMeNowScore = 0;
        Application.LoadLevel("menu");
        gameover = false;
    }

    public void switchCamera_Bn()
    {
        // Flips the static camera flag shared with carCamera and stores 1 under the camera
        // tutorial key.
        carCamera.switchCamera = !carCamera.switchCamera;
        ObscuredPrefs.SetInt ("speed_bus_camera_tut", 1);
    }

    public void Shop_Btn()
    {
        Time.timeScale = 1;
        playercontroller.fuelEmpty_bool = false;
        button = false;
        back_ground.SetActive(false);
        Btn.SetActive(false);
        menu.SetActive(false);
        gameover = false;
        sm.ButtonSund();
        Application.LoadLevel("shop");
    }

    /// <summary>
    /// Hides the save-me panel and requests a rewarded ad; this method does not itself resume the
    /// run.
    /// </summary>
    public void yes_btn()
    {
        saveme_obj.SetActive(false);
        sm.ButtonSund();
        UnityAdvertisement.Instance.ShowRewarded();
    }
    /// <summary>
    /// Declining sets button, so the next Update shows the results; saveMeCancel tells
    /// playercontroller the offer was refused.
    /// </summary>
    public void No_btn()
    {
        Time.timeScale = 1;
        saveme_bool = false;
        button = true;
        saveme_obj.SetActive(false);
        sm.ButtonSund();
        playercontroller.saveMeCount = 0;
        playercontroller.saveMeCancel = true;
    }

    /// <summary>
    /// Clears the result state like the other exits, then opens the score submission scene.
    /// </summary>
    public void Submit_btn()
    {
        playercontroller.fuelEmpty_bool = false;
        button = false;
        Btn.SetActive(false);
        menu.SetActive(false);
        gameover = false;
        sm.ButtonSund();
        Application.LoadLevel("submit_screen");
    }

    /// <summary>
    /// Clears gameover so the component does not reopen the results when it is enabled again.
    /// </summary>
    void OnDisable()
    {
        gameover = false;
    }

    void OnCheaterDected()
    {
        cheaterDetected = true;
    }
}
