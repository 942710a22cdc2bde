/*
 * Drives the player bus each frame: keyboard axes, on-screen accelerate and brake buttons and
 * device tilt are turned into a scalar speed, which moves the transform directly through Translate
 * and Lerp while Slerp turns the steering wheel and the body. Collisions with AI vehicles raise a
 * damage level (met) and a hit count (cnt). Two hits or the fuel-empty flag start the GameOver
 * coroutine. GameOver offers one rewarded save-me when a connectivity probe and rewarded-ad
 * readiness both pass, and otherwise shows the game-over UI and may show an interstitial. State
 * moves between this script and the rest of the game through static flags on this class and on ui,
 * fuel, damagemeter, environmentloop and menu_input. Ride, crash, distance and night-mode totals
 * are kept through ObscuredPrefs.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using System.Net;
using System.IO;
using CodeStage.AntiCheat.ObscuredTypes;

public class playercontroller : MonoBehaviour
{

    /// <summary>
    /// Awake stops all three particle systems, OnEnable restarts BusSpeedParticle, and Update ties
    /// its emission rate to speed.
    /// </summary>
    public GameObject energyParticle;
    public GameObject FuelPickParticle;
    public GameObject BusSpeedParticle;
    /// <summary>
    /// While this object is active, Update moves the bus sideways by tilt with its own lerp rate,
    /// and LateUpdate levels the bus instead of yawing it.
    /// </summary>
    public GameObject RearCamera;

    /// <summary>
    /// Braking clamps speed to this value and idle deceleration stops at it; it is also the lower
    /// bound of the lowest fuel-consumption band.
    /// </summary>
    public float defaultspeed;
    /// <summary>
    /// Scalar speed used by every Translate call; Update caps it at TopSpeed and a frontal hit
    /// halves it.
    /// </summary>
    public float speed;
    public float accelrattion;
    public float animation;
    /// <summary>
    /// speedtime and Cooldowntime each add up time until s_timeLimit and then apply one step of
    /// speed change; Start sets the limit to 0.12 and the crash path lowers it to 0.02 so steps
    /// come faster.
    /// </summary>
    public float speedtime;
    public float s_timeLimit;
    public float Cooldowntime;
    public float TopSpeed;

    public float sideways_tltingale;
    /// <summary>
    /// Divisors for sideways movement by speed band: index 0 for slow speeds, 1 for about 50 to
    /// 100, 2 above 100, so at least three entries are needed; at speed 80 with divisor 40 the
    /// target offset is X/2*2, which equals X.
    /// </summary>
    public float[] sideways_tiltingspeed;
    public List<GameObject> WheelsRotation;

    public static GameObject evnobj, fstobj;
    public GameObject btn_gj;
    public MeshRenderer mr;
    public float fordir, siddir;
    /// <summary>
    /// Holds up to 80 characters from the connectivity probe, written on a thread-pool thread from
    /// Start and again in GameOver; empty means no usable response.
    /// </summary>
    private string HtmlText = string.Empty;

    /// <summary>
    /// Mirrors the persisted "adsCounter" key, which is raised by one each time the game-over
    /// screen is shown.
    /// </summary>
    private int adsCounter = 0;

    public static bool isInters = false;

    public static Vector3 campos;
    public Texture[] player_materialsTex;
    /// <summary>
    /// Damage level and index into player_materialsTex: 0 is undamaged, frontal hits raise it to at
    /// most 2, and repair pickups lower it by one.
    /// </summary>
    public int met = 0;

    public GameObject partical_effect;
    public GameObject topspeed_mesh;
    public float rotationAngle;
    Rigidbody rigbody;
    public static Vector3 X;
    /// <summary>
    /// touch_disabled is set when all buttons are released; Update then eases input_accl back to 0
    /// and clears the flag.
    /// </summary>
    public bool accl_btn, touch_disabled, crack;
    public bool btn_accdwn, btn_brkdwn;
    /// <summary>
    /// Guards so the top-speed and accident start positions are captured once, until other code
    /// clears the flag to capture them again.
    /// </summary>
    public bool settinglastpos_once, settingacidentlastpos_once;
    /// <summary>
    /// Virtual pedal kept in [-1, 1] by the button ramps; only the exact values 1 and -1 trigger
    /// acceleration or braking, so a press must ramp all the way to its clamp.
    /// </summary>
    public static float input_accl;
    /// <summary>
    /// While true, Update neither applies pedal input nor steers by keys; the crash path sets it
    /// and the save-me path clears it.
    /// </summary>
    public static bool fuelEmpty_bool;
    public GameObject bus_body;

    private Vector3 touchdeltapos;
    /// <summary>
    /// Number of frontal hits; once it reaches 2, Update starts the game-over sequence.
    /// </summary>
    public int cnt;
    private Vector3 collisionDirection;
    private Vector3 collisionPoint;

    public bool sides;
    /// <summary>
    /// Renderers of the last vehicle hit; DoBlinks flashes them.
    /// </summary>
    public MeshRenderer[] go;
    private SpriteRenderer Ai_shadow_ren;

    GameObject othergameobj;
    private GameObject bonus_collider;
    private GameObject box_collider, tempotherobj;
    private AIMovement ai;
    public static bool horn_bool, horn_button, horn_boollerp;
    RaycastHit hit;
    fuel fel;
    repair_pickup rep;
    damagemeter damgmter;
    Image imgfillamount;
    private Vector3 lastposition, Topspeed_lastposition, accidentlastposition;
    /// <summary>
    /// Straight-line distance from the start position, frozen once ui.button becomes true.
    /// </summary>
    public float dis;
    private float Xspeed;
    public Image glass_crack;
    private float glass_alpha;
    private float crackpercentage;
    private Soundmanager sound_manger;
    public ui UI;
    public static bool isGameOver;
    private bool saveme_once;
    private bool co_bool;
    public pause_menuspt pause;
    public float achievDis;

    public float TotalGameDis;
    public float RedDoubleTotalDis;
    public float BrownBusTotal;

    public float accedintDis;

    /// <summary>
    /// Persisted totals, read and written as floats through ObscuredPrefs.
    /// </summary>
    private float RideCount, CrashCount, night_mode;
    private GameObject achievmentbar;
    private bool gameover_vis;
    public activate_player player_activate;
    GameObject steeringWheel;

    public bool isGameComplete = false;
    public static bool saveMeCancel = false;

    GameObject uiCanvas;
    /// <summary>
    /// These statics keep their values when the scene reloads and a new instance of this script
    /// starts, which lets the save-me count and score carry over to the resumed run.
    /// </summary>
    public static  bool saveMeNow;
    static Vector3 disSaveNowLastPosition;
    public static float disSaveMeNowScore;
    public static int saveMeCount;

    /// <summary>
    /// Grows while the device is tilted past the dead zone in LateUpdate and resets to 0 when it is
    /// level, so yaw builds up over time.
    /// </summary>
    float rotateVal;
    public static bool NoAccelAnimaiion = false;

    bool IsinternetAvilable = false;
    /// <summary>
    /// The connectivity flag in Update is re-evaluated once every this many frames.
    /// </summary>
    int interval = 100;

    /// <summary>
    /// Runs before Start: caches the sound manager and canvas, loads persisted totals, and resets
    /// the game-over flags shared with ui.
    /// </summary>
    void Awake()
    {
        sound_manger = GameObject.FindGameObjectWithTag("soundManager").GetComponent<Soundmanager>();
        isGameOver = false;
        uiCanvas = GameObject.Find("Canvas");
        // These key strings must match the keys written later in Start and OnCollisionEnter, or
        // the totals restart from zero.
        RideCount = ObscuredPrefs.GetFloat("TotalRideCount");
        CrashCount = ObscuredPrefs.GetFloat("TotalCrahCount");
        TotalGameDis = ObscuredPrefs.GetFloat("TotalDis");
        night_mode = ObscuredPrefs.GetFloat("NightModeCount");



        RedDoubleTotalDis = ObscuredPrefs.GetFloat("RedDBusDis");
        BrownBusTotal = ObscuredPrefs.GetFloat("BrownBusDis");

        UI.gameover = false;
        gameover_vis = false;
        isGameComplete = false;
        saveMeCancel = false;

        // Stopped here so no particle plays until a pickup trigger or OnEnable starts it.
        energyParticle.GetComponent<ParticleSystem>().Stop();
        FuelPickParticle.GetComponent<ParticleSystem>().Stop();
        BusSpeedParticle.GetComponent<ParticleSystem>().Stop();

        isInters = false;
    }

    void OnEnable()
    {
        // The fuel component is looked up again on each enable, not only on the first.
        fel = GameObject.FindGameObjectWithTag("fuel").GetComponent<fuel>();
        NoAccelAnimaiion = false;
        BusSpeedParticle.GetComponent<ParticleSystem>().Play();
    }



    // Use this for initialization
    void Start()
    {
        // Physics body of the active player object, taken from player_activate.
        rigbody = player_activate.player.GetComponent<Rigidbody>();
        lastposition = this.transform.position;

		// The probe runs on a thread-pool thread because GetHtmlFromUri blocks on the web request;
		// Update reads the result from HtmlText later.
		System.Threading.ThreadPool.QueueUserWorkItem(delegate { HtmlText = GetHtmlFromUri("http://google.com"); });

        speedtime = 0;
        Cooldowntime = 0;
        s_timeLimit = 0.12f;
        SetplayerTexture();
        cnt = 0;
        sides = false;
        partical_effect.SetActive(false);
        topspeed_mesh.SetActive(false);

        // The crack overlay starts fully transparent; crackpercentage 0.5 is the alpha the first
        // hit will show.
        glass_alpha = glass_crack.color.a;
        glass_alpha = 0f;
        glass_crack.color = new Color(glass_crack.color.r, glass_crack.color.g, glass_crack.color.b, glass_alpha);
        crackpercentage = 0.5f;
        co_bool = false;
        // Each Start counts as one ride and is saved at once.
        RideCount += 1;
        ObscuredPrefs.SetFloat("TotalRideCount", RideCount);
        ObscuredPrefs.Save();
        // The night level also adds one to its own persisted counter.
        if (Application.loadedLevelName == "night_car")
        {
            night_mode += 1;
            ObscuredPrefs.SetFloat("NightModeCount", night_mode);
            ObscuredPrefs.Save();
        }
        steeringWheel = GameObject.FindGameObjectWithTag("steeringWheel");
        // (335, 0, 0) is the neutral wheel pose, and Update slerps back to the same value when
        // there is no steering input.
        steeringWheel.transform.localRotation = Quaternion.Euler(335, 0, 0);
        input_accl = 0f;
        // Before a session starts the bus rests at 0; once started it begins at 10, and the crash
        // and save-me paths below repeat this rule.
        if (!menu_input.isSessionStart)
        {
            speed = 0;
        }
        else
        {
            speed = 10f;
        }

        if (saveMeNow)
        {
        }
        else
        {
            // The save-me distance score is kept only when resuming through saveMeNow.
            disSaveMeNowScore = 0;
        }
        // Time is restored because the save-me panel sets timeScale to 0.
        Time.timeScale = 1;

        // The first run stores 1, and later runs load the saved count.
        if (PlayerPrefs.HasKey("adsCounter"))
        {
            adsCounter = PlayerPrefs.GetInt("adsCounter");
        }
        else
        {
            PlayerPrefs.SetInt("adsCounter", 1);
        }
    }

    /// <summary>
    /// Per-frame loop, in this order: connectivity flag, effects, damage and crash resolution,
    /// pedal input to speed, steering, then wheel spin.
    /// </summary>
    void Update()
    {
        // Every 100th frame the flag is true only if the probe text is non-empty, contains the
        // expected marker, and a rewarded ad is ready.
        if (Time.frameCount % interval == 0)
        {
            if (HtmlText == string.Empty || !UnityAdvertisement.Instance.IsReadyRewarded())
            {
                IsinternetAvilable = false;
            }
            else if (!HtmlText.Contains("schema.org/WebPage") || !UnityAdvertisement.Instance.IsReadyRewarded())
            {
                IsinternetAvilable = false;
            }
            else
            {
                IsinternetAvilable = true;
            }
        } 

        // At speed 80 the emission rate is 20 per second, and the engine pitch reaches 1 at
        // TopSpeed.
        BusSpeedParticle.GetComponent<ParticleSystem>().emissionRate = (speed / 4f);
        sound_manger.BusEngine_sound.pitch = (speed / TopSpeed);

        // The accident start position is captured once; an AI hit in OnCollisionEnter clears the
        // flag so it is captured again.
        if (!settingacidentlastpos_once)
        {
            accidentlastposition = this.transform.position;
            settingacidentlastpos_once = true;
        }

        // Time stays frozen while the save-me panel is visible, and resumes only when the panel is
        // gone and pause.pause_vis is true.
        if (UI.saveme_obj.activeInHierarchy)
        {
            Time.timeScale = 0;
        }
        if (!UI.saveme_obj.activeInHierarchy && pause.pause_vis)
        {
            Time.timeScale = 1;
        }
    
        // After a hit, the first pass raises the overlay alpha to crackpercentage and the next
        // pass clears crack and raises the level for the next hit: alpha 0.5 on the first hit,
        // then crackpercentage becomes 0.75 at met 1 and 1 at met 2.
        if (crack)
        {
            if (glass_alpha < crackpercentage)
            {
                glass_alpha = crackpercentage;
                glass_crack.color = new Color(glass_crack.color.r, glass_crack.color.g, glass_crack.color.b, glass_alpha);
            }
            else
            {
                crack = false;
                if (met == 1)
                {
                    crackpercentage = 0.75f;
                }
                else if (met == 2)
                {
                    crackpercentage = 1f;
                }
            }
        }
        // Undamaged state hides the smoke effect, zeroes the hit count and makes the glass overlay
        // transparent.
        if (met == 0)
        {
            met = 0;
            partical_effect.SetActive(false);
            cnt = 0;
            glass_crack.color = new Color(glass_crack.color.r, glass_crack.color.g, glass_crack.color.b, 0);
        }

        // Distances are tracked only while ui.button is false; the crash path sets it true, which
        // freezes them.
        if (!ui.button)
        {
            dis = Vector3.Distance(lastposition, transform.position);
            // achievDis measures how far the bus has run since it reached top speed.
            if (speed >= TopSpeed)
            {
                achievDis = Vector3.Distance(Topspeed_lastposition, transform.position);
            }
            if (settingacidentlastpos_once)
            {
                accedintDis = Vector3.Distance(accidentlastposition, transform.position);
            }
            else
            {
                accedintDis = 0;
            }
        }

        // Fuel use per band: defaultspeed up to 60 uses 0.1, 60 up to 120 uses 0.18, and 120 and
        // above uses 0.23; below defaultspeed the previous value is left unchanged.
        if (speed >= defaultspeed && speed < 60)
        {
            fuel.fulecoms = 0.1f;
        }
        else if (speed >= 60 && speed < 120)
        {
            fuel.fulecoms = 0.18f;
        }
        else if (speed >= 120)
        {
            fuel.fulecoms = 0.23f;
        }

        // Physics velocity is cleared each frame so collisions cannot push the bus; all motion
        // comes from the transform calls.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;

        // The flag is consumed so each hit starts one blink sequence.
        if (sides)
        {
            StartCoroutine(DoBlinks(0.05f));
            sides = false;
        }

        // The game-over coroutine starts once, guarded by isGameComplete; co_bool is set later by
        // SaveMe or GameOver, and after that this block settles the outcome once the save-me panel
        // is closed.
        if (cnt >= 2 || fuelEmpty_bool)
        {
            if (!gameover_vis && !isGameComplete)
            {
                isGameComplete = true;
                StartCoroutine(GameOver());
            }
            if (co_bool)
            {
                // No save-me taken: the bus slows, environment loop state resets, distance
                // tracking freezes, and fuelEmpty_bool stays true so pedal input stays off.
                if (!UI.saveme_bool && !UI.saveme_obj.activeInHierarchy)
                {
                    s_timeLimit = 0.02f;
                    default_carspeed();
                    if (speed <= defaultspeed)
                    {
                        if (!menu_input.isSessionStart)
                        {
                            speed = 0f;
                        }
                        else
                        {
                            speed = 10f;
                        }
                    }
                    environmentloop.once = false;
                    environmentloop.parent_gameobj = false;
                    environmentloop.prt_obj = null;
                    environmentloop.count = 0;
                    ui.button = true;

                    textmesh_enable.timebool = false;
                    fuelEmpty_bool = true;
                    gameover_vis = false;
                    cnt = 0;
                    co_bool = false;
                }
                else if (UI.saveme_bool && !UI.saveme_obj.activeInHierarchy)
                {
                    met = 0;
                    cnt = 0;
                    SetplayerTexture();
                    fuel.saveme_fl = true;
                    if (!menu_input.isSessionStart)
                    {
                        speed = 0f;
                    }
                    else
                    {
                        speed = 10f;
                    }
                    textmesh_enable.timebool = false;
                    saveme_once = false;
                    damagemeter.saveme_dmgmet = true;
                    crackpercentage = 0.5f;
                    glass_alpha = 0f;
                    crack = false;

                    co_bool = false;
                    UI.saveme_bool = true;
                    fuelEmpty_bool = false;
                    gameover_vis = false;
                }
                
            }
            }

        // Only the x axis of device tilt is used, as a sideways direction.
        X = new Vector3(Input.acceleration.x, 0f, 0f);

        // The ray starts half the renderer's bounds length ahead of the centre along world z and
        // checks 10 units forward.
        Vector3 fwd = new Vector3(transform.position.x, transform.position.y, transform.position.z + mr.bounds.size.z / 2f);
        Debug.DrawRay(fwd, transform.forward, Color.black);
        // horn_button is set when something is within 10 units ahead while the horn is held.
        if (Physics.Raycast(fwd, transform.forward, out hit, 10f) && horn_bool && !horn_button)
        {
            horn_button = true;
        }
        if (horn_button)
        {
            horn_button = false;
        }

        // A repair pickup lowers met and cnt by one when there is damage, refreshes the texture,
        // signals damagemeter, and consumes the pickup flag.
        if (repair_pickup.repair_pickupBool)
        {
            if (met <= 0)
            {

            }
            else
            {
                met--;
                cnt--;
            }
            SetplayerTexture();
            damagemeter.damgerepair_bool = true;
            repair_pickup.repair_pickupBool = false;

        }

        // Each frame adds 0.05 plus deltaTime; at 60 fps that is about 0.067, so a full press
        // takes about 15 frames.
        if (btn_accdwn && !isGameComplete)
        {

            input_accl += 0.05f + Time.deltaTime;

            if (input_accl > 1)
            {
                input_accl = 1f;

            }
           
        }
       
        if (btn_brkdwn)
        {

            // Braking ramps down the same way and stops at -1.
            input_accl -= 0.05f + Time.deltaTime;
            if (input_accl < -1f)
            {
                input_accl = -1f;
            }
        }

        // At top speed the banner slides in by 2 units of offsetMin.x per frame until it reaches
        // 0; below top speed it slides back by 2 per frame to -160, then hides and resets the
        // achievement distance.
        if (speed >= TopSpeed)
        {
            speed = TopSpeed;
            topspeed_mesh.SetActive(true);
            if (!settinglastpos_once)
            {
                Topspeed_lastposition = this.transform.position;
                settinglastpos_once = true;
            }
            Xspeed = topspeed_mesh.GetComponent<RectTransform>().offsetMin.x;
            if (Xspeed < 0)
            {
                Xspeed += 2;
            }
            topspeed_mesh.GetComponent<RectTransform>().offsetMin = new Vector2(Xspeed, 0);
        }
        else
        {
            if (Xspeed > -160)
            {
                Xspeed -= 2;
            }
            else
            {
                topspeed_mesh.SetActive(false);
                settinglastpos_once = false;
                achievDis = 0;
                
            }



            topspeed_mesh.GetComponent<RectTransform>().offsetMin = new Vector2(Xspeed, 0);
        }

        if (!fuelEmpty_bool)
        {

            // Only a full pedal acts: Vertical exactly at ±1, or input_accl clamped at ±1; after
            // the game is complete, holding accelerate brakes instead.
            if (Input.GetAxis("Vertical") == 1f || input_accl == 1f)
            {
                if (!isGameComplete)
                {
                    acceleration();
                }
                else
                {
                    carbreaks();
                }
                accl_btn = true;

            }

            else if (Input.GetAxis("Vertical") == -1f || input_accl == -1f)
            {
                carbreaks();
            }


            else
            {
                default_carspeed();
            }
        }

        // After release, input_accl ramps back toward 0 by the same step as pressing and snaps to
        // 0 when it crosses; only then is touch_disabled cleared.
        if (touch_disabled)
        {


            if (input_accl > 0)
            {
                input_accl -= 0.05f + Time.deltaTime;
                if (input_accl <= 0)
                {
                    input_accl = 0;
                }
            }

            else if (input_accl < 0)
            {
                input_accl += 0.05f + Time.deltaTime;
                if (input_accl >= 0)
                {
                    input_accl = 0;
                }
            }

            if (input_accl == 0)
            {
                touch_disabled = false;
            }

        }


        // Keyboard steering starts a lerp toward a target of Vector3.right/2*speed/divisor; with
        // speed 120 and divisor 60 the target is 1 unit aside, and at 60 fps the factor
        // deltaTime/1.25 moves about 0.013 of that per frame.
        if (!fuelEmpty_bool && menu_input.isSessionStart)
        {
                   if (Input.GetAxis("Horizontal") > 0)
                   {

                       if (speed > 50 && speed < 100)
                       {

                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.right / 2 * (speed / sideways_tiltingspeed[1]), Time.deltaTime / 1.25f);
                       }
                       else if (speed > 100)
                       {
                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.right / 2 * (speed / sideways_tiltingspeed[2]), Time.deltaTime / 1.25f);
                       }
                       else
                       {
                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.right / 2 * (speed / sideways_tiltingspeed[0]), Time.deltaTime / 1.25f);
                       }
                       // The fixed Euler values are the right-turn, left-turn and neutral wheel
                       // poses, also used for tilt below.
                       steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(338.20746f, 29.14762f, 346.5926f), Time.deltaTime * 4.0f);

                   }
                   else if (Input.GetAxis("Horizontal") < 0)
                   {

                       if (speed >= 50 && speed < 100)
                       {
                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.left / 2 * (speed / sideways_tiltingspeed[1]), Time.deltaTime / 1.25f);
                       }
                       else if (speed > 100)
                       {
                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.left / 2 * (speed / sideways_tiltingspeed[2]), Time.deltaTime / 1.25f);
                       }
                       else
                       {
                           this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + Vector3.left / 2 * (speed / sideways_tiltingspeed[0]), Time.deltaTime / 1.25f);
                       }

                       steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(337.552f, 331.3382f, 6.961011f), Time.deltaTime * 4.0f);

                   }
                   else if (Input.GetAxis("Horizontal") == 0)
                   {
                       steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(335, 0, 0), Time.deltaTime * 4.0f);

                   }

                   // The physics step follows timeScale: 0.02 s at normal speed and 0 while the
                   // game is paused.
                   Time.fixedDeltaTime = Time.timeScale * 0.02f;
                   if (Input.GetAxis("Horizontal") > 0)
                   {
                       // Keyboard steering yaws the body toward ±rotationAngle, which the tilt
                       // block below sets by speed band.
                       this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, rotationAngle, 0), Time.fixedDeltaTime * 4.0f);
                   }
                   else if (Input.GetAxis("Horizontal") < 0)
                   {
                       this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, -rotationAngle, 0), Time.fixedDeltaTime * 4.0f);
                   }
                   else if (Input.GetAxis("Horizontal") == 0)
                   {
                       this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), Time.fixedDeltaTime * 4.0f);
                   }


           }

           Time.fixedDeltaTime = Time.timeScale * 0.02f;

        // With the rear camera on, tilt moves the bus at rate deltaTime/1.25 and sets only the
        // tilt angle; otherwise the rate is fixedDeltaTime/4 or /5, and rotationAngle is set for
        // LateUpdate and key steering.
        if (RearCamera.activeInHierarchy)
        {
            
            if (speed > 50 && speed < 100)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[1]), Time.deltaTime / 1.25f);
                sideways_tltingale = -7;
            }
            else if (speed > 100)
            {
                this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[2]), Time.deltaTime / 1.25f);
                sideways_tltingale = -9;
            }

            else
            {
                this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[0]), Time.deltaTime / 1.25f);
                sideways_tltingale = -5;
            }


        }
        else if (speed > 50 && speed < 100)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[1]), Time.fixedDeltaTime / 4.0f);
            sideways_tltingale = -4;
            rotationAngle = 0.5f;
        }
        else if (speed > 100)
        {
            this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[2]), Time.fixedDeltaTime / 5.0f);
            sideways_tltingale = -4;
            rotationAngle = 1f;
        }

        else
        {
            this.transform.position = Vector3.Lerp(this.transform.position, this.transform.position + X / 2 * (speed / sideways_tiltingspeed[0]), Time.fixedDeltaTime / 4.0f);
            sideways_tltingale = -1;
            rotationAngle = 0.1f;
        }

        // The wheel follows tilt only beyond a ±0.1 dead zone.
        if (menu_input.isSessionStart)
        {
            if (X.x > 0.1f)
            {
                steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(338.20746f, 29.14762f, 346.5926f), Time.deltaTime * 4.0f);

            }
            else if (X.x < -0.1f)
            {
                steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(337.552f, 331.3382f, 6.961011f), Time.deltaTime * 4.0f);
            }
            else
            {
                steeringWheel.transform.localRotation = Quaternion.Slerp(steeringWheel.transform.rotation, Quaternion.Euler(335, 0, 0), Time.deltaTime * 4.0f);
            }
        }

        foreach (GameObject WheelRot in WheelsRotation)
        {
            // Wheels spin at 180 degrees per second whatever the speed.
            WheelRot.transform.Rotate(new Vector3(180 * Time.deltaTime, 0f, 0f));
        }

        //-------Native save me cancel 
        if (saveMeCancel)
        {
            // The flag is cleared before the coroutine starts, so one cancel request runs it once.
            saveMeCancel = false;
            StartCoroutine(SaveMeCancelNow());
        }
	}

    /// <summary>
    /// UI hook: a value of exactly 1 marks accelerate as held and other values are ignored; release
    /// goes through allbtn_up.
    /// </summary>
    public void acc_btn(float dir)
    {

        if (dir == 1f)
        {
            btn_accdwn = true;
            Debug.Log(btn_accdwn);
        }

    }
    public void break_btn(float brk)
    {
        if (brk == 1f)
        {
            btn_brkdwn = true;
        }
    }

    /// <summary>
    /// Releasing any button sets touch_disabled so Update eases the pedal back to 0, applies one
    /// idle-deceleration step, and clears the horn state.
    /// </summary>
    public void allbtn_up()
    {
        touch_disabled = true;
        btn_accdwn = false;
        btn_brkdwn = false;
        Debug.Log(btn_accdwn);
        default_carspeed();
        horn_bool = false;
        horn_button = false;
    }

    /// <summary>
    /// horn_bool stays true until allbtn_up, and the sound plays on each press.
    /// </summary>
    public void btn_horn()
    {
        Debug.Log("Horn");
        if (!horn_bool)
        {
            horn_bool = true;
        }
        sound_manger.Horn();
    }

    /// <summary>
    /// Turns the body after Update's movement. Above speed 50, yaw is rotateVal*18*tilt; at 50 or
    /// below, yaw is tilt*speed/10 and NoAccelAnimaiion is set. With the rear camera on, yaw eases
    /// back to level.
    /// </summary>
    void LateUpdate()
    {
        if(!RearCamera.activeInHierarchy)
        {
        NoAccelAnimaiion = false;
        if (speed > 50f)
        {
            if (X.x > 0.1f)
            {
                // For example, with rotationAngle 1 (speed above 100), two seconds of tilt make
                // rotateVal 2, so a tilt of 0.5 targets 18 degrees of yaw.
                rotateVal = rotateVal + Time.deltaTime * rotationAngle;
                this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, Quaternion.Euler(0, rotateVal * 18f * X.x, 0), Time.fixedDeltaTime * 10.0f);
            }
            else if (X.x < -0.1f)
            {
                rotateVal = rotateVal + Time.deltaTime * rotationAngle;
                this.gameObject.transform.localRotation = Quaternion.Slerp(this.gameObject.transform.localRotation, Quaternion.Euler(0, rotateVal * 18f * X.x, 0), Time.fixedDeltaTime * 10.0f);
            }
            else
            {
                rotateVal = 0;
                this.gameObject.transform.localRotation = Quaternion.Lerp(this.gameObject.transform.localRotation, Quaternion.Euler(0, 0, 0), Time.fixedDeltaTime * 10.0f);
            }
        }
        else
        {
            NoAccelAnimaiion = true;
            float turnAngle;
            if (speed > 1f)
                {
                    // At speed 30 with tilt 0.5, turnAngle is 3 and the target yaw is 1.5 degrees;
                    // below speed 1 there is no yaw.
                    turnAngle = speed / 10;
                }

            else
                {
                    turnAngle = 0;
                }
        
            if (X.x > 0.1f)
            {
                this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, X.x * turnAngle, 0), Time.fixedDeltaTime * 10.0f);
            }
            else if (X.x < -0.1f)
            {
                this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, X.x * turnAngle, 0), Time.fixedDeltaTime * 10.0f);
            }
            else
            {
                this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), Time.fixedDeltaTime * 10.0f);
            }
        }
        }
        else
        {
            this.gameObject.transform.rotation = Quaternion.Slerp(this.gameObject.transform.rotation, Quaternion.Euler(0, 0, 0), Time.fixedDeltaTime * 15.0f);
        }
    }

    /// <summary>
    /// A fuel pickup with PetrolPickBool set plays the energy burst and moves the pickup particle
    /// to the pickup. Any other trigger stops both particles and clears the flag, but only once the
    /// burst has finished.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "fuel_pickup" && fuelPickUp.PetrolPickBool)
        {
            energyParticle.GetComponent<ParticleSystem>().Play();
            FuelPickParticle.transform.position = other.gameObject.transform.position;
            FuelPickParticle.GetComponent<ParticleSystem>().Play();
        }
        else
        {
            if (!energyParticle.GetComponent<ParticleSystem>().isPlaying)
            {
                energyParticle.GetComponent<ParticleSystem>().Stop();
                FuelPickParticle.GetComponent<ParticleSystem>().Stop();
                fuelPickUp.PetrolPickBool = false;

            }
           
        }
    }

    void OnCollisionEnter(Collision other)
    {
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        // The other object's position in this bus's local space gives the hit direction; for a
        // point at (0.2, 0, 3), fordir is about 0.998 and siddir about 0.066, so the hit counts as
        // frontal.
        collisionPoint = transform.InverseTransformPoint(other.transform.position);
        collisionDirection = collisionPoint.normalized;
        fordir = Vector3.Dot(collisionDirection, Vector3.forward);
        siddir = Vector3.Dot(collisionDirection, Vector3.right);
        if (Mathf.Abs(fordir) > Mathf.Abs(siddir))
        {

            // A damaging hit must be in front, with a grandparent tagged AI or an object named
            // left or right; the grandparent tag is read first, so the hit collider needs two
            // parent levels.
            if (fordir > 0 && (other.collider.gameObject.transform.parent.parent.tag == "AI" || other.gameObject.name == "left" || other.gameObject.name == "right"))
            {
                if (other.collider.gameObject.transform.parent.parent.tag == "AI")
                {
                    // For an AI hit, the renderers are stored for DoBlinks, the accident position
                    // is set to be captured again, and the vehicle's bonuscollider child is
                    // switched off.
                    go = other.gameObject.transform.GetComponentsInChildren<MeshRenderer>();
                    Ai_shadow_ren = other.gameObject.transform.GetComponentInChildren<SpriteRenderer>();
                    othergameobj = other.gameObject;
                    settingacidentlastpos_once = false;
                    accedintDis = 0;
                    tempotherobj = other.collider.gameObject.transform.parent.parent.gameObject;
                    bonus_collider = other.gameObject.transform.FindChild("bonuscollider").gameObject;
                    bonus_collider.SetActive(false);
                }
                sides = true;
                Aigenerator.timebool = true;
                // met goes from 0 to 1 and turns on the smoke, then from 1 to 2 and turns on the
                // second effect child, and stays at 2; cnt rises on every damaging hit.
                if (met < 1)
                {
                    met += 1;
                    partical_effect.SetActive(true);
                    Debug.Log("tfdhgfhgfhgfdhfdhgfd       " + met);

                }
                else if (met < 2)
                {
                    met += 1;
                    partical_effect.transform.GetChild(0).transform.GetChild(1).gameObject.SetActive(true);
                    Debug.Log("kjkdskdsfndfds       " + met);
                }

                cnt += 1;
                CrashCount += 1;
                ObscuredPrefs.SetFloat("TotalCrahCount", CrashCount);
                ObscuredPrefs.Save();
                SetplayerTexture();
                Handheld.Vibrate();
             

                damagemeter.damagemeter_bool = true;
                camera_effects.crack = true;
                // Halving cuts speed 120 to 60.
                speed = speed / 2f;
               crack = true;
                sound_manger.playHitSound();
                sound_manger.BusHit_voiceover();
            }
        }

        // Side contacts only record the object so it blinks; they cause no damage.
        if (Mathf.Abs(siddir) > Mathf.Abs(fordir))
        {
            go = other.gameObject.transform.GetComponentsInChildren<MeshRenderer>();
            Ai_shadow_ren = other.gameObject.transform.GetComponentInChildren<SpriteRenderer>();
            othergameobj = other.gameObject;
            if (siddir > 0)
            {
                sides = true;
            }
            else
            {
                sides = true;
            }
        }
    }

    void OnCollisionExit(Collision other)
    {
        // Velocity is cleared again so the contact's separation impulse does not move the bus.
        rigidbody.velocity = Vector3.zero;
        rigidbody.angularVelocity = Vector3.zero;
        
        if (Mathf.Abs(fordir) > Mathf.Abs(siddir))
        {

            if (fordir > 0 && (other.collider.gameObject.transform.parent.parent.tag == "AI"))
            {
            }
        }
    }

    public void call()
    {
        Debug.Log("HELLO-WORLD");
    }

    //--------------------------Speed Controller Stuff ----------------------------------
    public void acceleration()
    {
        // Marks the session as started. speedtime grows by half of deltaTime, so with the 0.12
        // limit speed rises by 3 every 0.24 s, about 12.5 per second.
        menu_input.isSessionStart = true;
        speedtime += Time.deltaTime / 2f;
        if (speedtime > s_timeLimit)
        {
            speed += 3f;
               speedtime = 0;
        }
        // Forward movement is speed/2 units per second, so speed 100 covers 50 units per second.
        transform.Translate(Vector3.forward / 2f * speed * Time.deltaTime);
    }
    public void carbreaks()
    {
        // Every s_timeLimit seconds speed drops by 70 and is clamped at defaultspeed; with
        // defaultspeed 30, speed 150 goes to 80 on the first step and to 30 on the next.
        Cooldowntime += Time.deltaTime;
        if (Cooldowntime > s_timeLimit)
        {
            speed -= 70f;
            Cooldowntime = 0;
            if (speed < defaultspeed)
            {
                speed = defaultspeed;
            }
        }
        transform.Translate(Vector3.forward / 2f * speed * Time.deltaTime);
    }

    public void default_carspeed()
    {
        // Resetting speedtime restarts acceleration's step timer; coasting shares Cooldowntime
        // with braking and drops speed by 1 per step while it is above defaultspeed.
        speedtime = 0;
        if (speed > defaultspeed)
        {
            Cooldowntime += Time.deltaTime;
            if (Cooldowntime > s_timeLimit)
            {
                speed -= 1f;
                Cooldowntime = 0;
            }
        }
        transform.Translate(Vector3.forward / 2f * speed * Time.deltaTime);
    }

    public void SetplayerTexture()
    {
        // met is clamped to the last texture index. The texture is set on the shared material, so
        // the change reaches every renderer that shares it until OnDisable restores it.
        if (met >= player_materialsTex.Length)
        {
            met = player_materialsTex.Length - 1;
        }
        bus_body.renderer.sharedMaterial.mainTexture = player_materialsTex[met];
    }




    /// <summary>
    /// Turns the hit vehicle's renderers and shadow off and on three times, 0.05 s apart, then
    /// re-enables every child of the hit object and deactivates the object itself, taking it off
    /// the road.
    /// </summary>
    private IEnumerator DoBlinks(float BlinkTime)
    {
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = false;
            Ai_shadow_ren.enabled = false;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = true;
            Ai_shadow_ren.enabled = true;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = false;
            Ai_shadow_ren.enabled = false;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = true;
            Ai_shadow_ren.enabled = true;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = false;
            Ai_shadow_ren.enabled = false;
        }
        yield return new WaitForSeconds(0.05f);
        for (int i = 0; i < go.Length; i++)
        {
            go[i].enabled = true;
            Ai_shadow_ren.enabled = true;
        }
        if (othergameobj != null)
        {
            for (int i = 0; i < othergameobj.transform.childCount; i++)
            {
                othergameobj.gameObject.transform.GetChild(i).gameObject.SetActive(true);
            }
            othergameobj.SetActive(false);
        }
    }

    void OnDisable()
    {
        // The shared material keeps the damage texture after the object is disabled, so the clean
        // texture is restored here.
        bus_body.renderer.sharedMaterial.mainTexture = player_materialsTex[0];
        go = null;
        cnt = 0;
    }

    public void DefaultSet()
    {
    }

    /// <summary>
    /// After 0.5 s, the first save-me (count 1) sets the score to the current distance and later
    /// ones add to it; opening the panel freezes time through Update, and co_bool lets Update
    /// settle the outcome.
    /// </summary>
    IEnumerator SaveMe()
    {
        yield return new WaitForSeconds(0.5F);
        if (saveMeCount > 1.0f)
        {
            disSaveMeNowScore += dis;
        }
        else
        {
            disSaveMeNowScore = dis;
        }
        UI.saveme_obj.SetActive(true);
        saveme_once = true;
        co_bool = true;
    }

    IEnumerator GameOver()
    {
        // The UI is hidden, the bus stops, and the camera switch flag is cleared before the
        // connectivity result is known.
        UI.enabled = false;
        uiCanvas.SetActive(false);
        carbreaks();
        default_carspeed();
        speed = 0;
        
       
        carCamera.switchCamera = false;
        WWW page = new WWW("http://google.com");
        // Yielding the WWW request waits for it to finish; a request error leaves HtmlText empty,
        // so the flag comes out false.
        yield return page;
        HtmlText = page.error == null ? page.text : string.Empty;
        IsinternetAvilable = HtmlText.Contains("schema.org/WebPage") && UnityAdvertisement.Instance.IsReadyRewarded();
        saveMeCount += 1;
        // saveMeCount is static and is raised before this check, so save-me is offered only while
        // the count is at most 1 after the increment and the probe passed.
        if (saveMeCount <= 1.0f && IsinternetAvilable)
        {
            StartCoroutine(SaveMe());

          
        }
        else
        {
            uiCanvas.SetActive(true);
            UI.enabled = true;
            UI.gameover = true;
            isGameOver = true;
            co_bool = true;
            // Stops every coroutine on this script, including any blink sequence still running.
            StopAllCoroutines();
            // The counter is raised, saved, and read back so the field matches the stored value.
            PlayerPrefs.SetInt("adsCounter", adsCounter + 1);
            PlayerPrefs.Save();
            adsCounter = PlayerPrefs.GetInt("adsCounter");
            // ShowIAds runs 0.1 s later through Invoke.
            Invoke("ShowIAds", 0.1f);
            Debug.Log("ShowIAds: " + adsCounter);
            Debug.Log("adsCounter: " + adsCounter);
        }
        
    }
    
    IEnumerator SaveMeCancelNow()
    {
        // Shows the game-over screen after a short delay; for the first save-me, the current
        // distance is taken back off the score.
        yield return new WaitForSeconds(0.01f);
        uiCanvas.SetActive(true);
        UI.enabled = true;
        UI.gameover = true;
        isGameOver = true;
        co_bool = true;
        if (saveMeCount <= 1.0f)
        {
            disSaveMeNowScore -= dis;
        }
        PlayerPrefs.SetInt("adsCounter", adsCounter + 1);
        PlayerPrefs.Save();
        adsCounter = PlayerPrefs.GetInt("adsCounter");
        Invoke("ShowIAds", 0.1f);
        Debug.Log("ShowIAds: " + adsCounter);
        Debug.Log("adsCounter: " + adsCounter);
    }
    //------Checking the internet connection...begins...

    public string GetHtmlFromUri(string resource)
    {
        // Blocking call: on a 2xx status it reads one 80-character block, and any exception
        // returns an empty string.
        string html = string.Empty;
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);

        try
        {
            using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
            {
                bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
                if (isSuccess)
                {
                    using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
                    {
                        //We are limiting the array to 80 so we don't have
                        //to parse the entire html document
                        char[] cs = new char[80];
                        // Slots that ReadBlock leaves unfilled stay '\0' and are still appended,
                        // so a successful read gives 80 characters.
                        reader.ReadBlock(cs, 0, cs.Length);
                        foreach (char ch in cs)
                        {
                            html += ch;
                        }
                    }
                }
            }
        }
        catch
        {
            return string.Empty;
        }
        return html;
    }


    void ShowIAds()
    {
        // An interstitial is shown only if one is ready, and isInters records that it was shown.
        if (UnityAdvertisement.Instance.IsReadyInterstitial())
        {
            isInters = true;
            UnityAdvertisement.Instance.ShowInterstitial();
        } 
    }
}
