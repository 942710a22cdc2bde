/*
 * Runs the menu-side scenes. Start restores the music and sound toggles from ObscuredPrefs into
 * the static gamemusic and gamesounds flags and their on/off button pairs, which other scripts
 * such as pause_menuspt read. Update handles Escape per scene, advances the timed splash scenes
 * and eases the settings bar toward one of two anchors. The public button handlers load scenes,
 * open store pages or an Android share sheet, and play a click through the Soundmanager looked up
 * in Awake.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;


public class menu_input : MonoBehaviour
{
	/// <summary>
	/// Seconds accumulated since the last splash check; Update compares it with time_lmt, which
	/// Start sets to 1.75.
	/// </summary>
	float time;
	float time_lmt;
	
	public GameObject st_in;
	public GameObject st_out;
	public GameObject M_in;
	public GameObject M_out;
	public GameObject S_in;
	public GameObject S_out;
	public GameObject ShareBtn;
	public GameObject about;
	public bool on;

	/// <summary>
	/// so_on and m_on are true while that channel is off, which matches a stored value of 2;
	/// gamesounds and gamemusic hold the opposite.
	/// </summary>
	public bool so_on;
	public bool m_on;

	/// <summary>
	/// When set, Start only reads the Sound preference and leaves every toggle button untouched.
	/// </summary>
	public bool menu;
	public bool anim;

	/// <summary>
	/// Awake looks up sound_manager only when this is set, and nearly every button handler calls
	/// sound_manager.ButtonSund, so those handlers require it.
	/// </summary>
	public bool soundManger_enable;

	bool settingPopupShow;
	bool settingPopupHide;
	public GameObject SettingBar;
	public GameObject SettingBarPosUp;
	public GameObject SettingBarPosDown;

	float[] pos;
	float moveY, SoundY, SharebtnY, aboutY;

	/// <summary>
	/// These static flags are shared by every instance and survive scene loads; Awake resets both
	/// to true.
	/// </summary>
	public static bool gamemusic;
	public static bool gamesounds;
	Soundmanager sound_manager;
	/// <summary>
	/// Counts Escape presses in the menu scene; it is not reset elsewhere in this class, so it
	/// keeps counting for this component's lifetime.
	/// </summary>
	int i;

	
	public string gameLink;

    public static bool isSessionStart;
	
	void Awake ()
	{
		// This overwrites any Inspector value; Share_btn appends it to the share text.
		gameLink = "https://play.google.com/store/apps/details?id=com.bralaza.speedbusrace";

		if (soundManger_enable) 
			sound_manager = GameObject.FindGameObjectWithTag ("soundManager").GetComponent<Soundmanager> ();

		// These defaults stay in effect whenever Start finds a stored value other than 1 or 2.
		gamemusic = true;
		gamesounds = true;

		pos = new float[6];
		
		anim = false;
		i=0;
				
		
    }
	void Start()
	{
		time_lmt = 1.75f;
		
		// Stored value 1 means on and 2 means off. Anything else, such as 0 for a key never
		// written, shows the "on" button.
		if (!menu) 
		{
			if (ObscuredPrefs.GetInt ("Music") == 1) 
			{
				m_on = false;
				gamemusic = true;
				M_in.gameObject.SetActive (false);
				M_out.gameObject.SetActive (true);
			} 
			else if (ObscuredPrefs.GetInt ("Music") == 2) 
			{
				m_on = true;
				gamemusic = false;
				M_in.gameObject.SetActive (true);
				M_out.gameObject.SetActive (false);
			} 
			else 
			{
				// Music's fallback keeps m_on as it is and does not write the preference, unlike
				// Sound's fallback below.
				M_in.gameObject.SetActive (false);
				M_out.gameObject.SetActive (true);
			}
		
			if (ObscuredPrefs.GetInt ("Sound") == 1) 
			{
				so_on = false;
				gamesounds = true;
				S_in.gameObject.SetActive (false);
				S_out.gameObject.SetActive (true);
				
			} 
			else if (ObscuredPrefs.GetInt ("Sound") == 2) 
			{
				so_on = true;
				gamesounds = false;
				S_in.gameObject.SetActive (true);
				S_out.gameObject.SetActive (false);
			} 
			else 
			{
				// A missing or unknown Sound value is written back as 1, so later reads take the
				// first branch.
				so_on = false;
				gamesounds = true;
				S_in.gameObject.SetActive (false);
				S_out.gameObject.SetActive (true);
				ObscuredPrefs.SetInt ("Sound", 1);
			}
		} 
		else
		{
			// In menu mode only the two known values change state; any other value keeps Awake's
			// defaults.
			if (ObscuredPrefs.GetInt ("Sound") == 1) {
				so_on = false;
				gamesounds = true;
				
			} else if (ObscuredPrefs.GetInt ("Sound") == 2) {
				so_on = true;
				gamesounds = false;
			}
		}
		// This is a substring match, so any scene whose name contains company_logo clears the
		// flag.
		if (Application.loadedLevelName.Contains("company_logo")) {
			isSessionStart = false;		
		}

		// Each time this Start runs, it clears playercontroller's static save-me state.
		playercontroller.saveMeNow = false;
		playercontroller.saveMeCount = 0;

    }
	void Update()
	{
		if (Application.loadedLevelName == "about") 
		{
			if (Input.GetKeyDown (KeyCode.Escape))
				Application.LoadLevel ("menu");
		}
		 
		// In the menu scene, the first Escape only logs, and every later press quits.
		if (Application.loadedLevelName == "menu" && Input.GetKeyDown(KeyCode.Escape))
		{
			i ++;
			if(i==1)
			{
				Debug.Log ("ADS");
			}
			else if(i>1)
			{
				Application.Quit();
				Debug.Log("Quit");
			}
				
		}
		else if (Application.loadedLevelName == "about" && Input.GetKeyDown (KeyCode.Escape)) 
		   Application.LoadLevel ("menu");

		else if (Application.loadedLevelName == "Achievments" && Input.GetKeyDown (KeyCode.Escape)) 
		   Application.LoadLevel ("menu");

		else if (Application.loadedLevelName == "help" && Input.GetKeyDown (KeyCode.Escape)) 
		   Application.LoadLevel ("menu");

		else if (Application.loadedLevelName == "submit_screen" && Input.GetKeyDown (KeyCode.Escape)) 
		   Application.LoadLevel ("menu");

		
		// Splash chain: once more than 1.75 s have passed, company_logo loads game_screen, and
		// game_screen loads menu. In other scenes the timer still wraps to 0 with no effect.
		time += Time.deltaTime;
		
		if (time > time_lmt) 
		{
			time = 0;
			
			
			if (Application.loadedLevelName == "company_logo") 
			{
				Application.LoadLevel ("game_screen");
			} 
			else if (Application.loadedLevelName == "game_screen") 
			{
				Application.LoadLevel ("menu");
			}
			
		}

				// Lerp with a factor of 8*deltaTime closes that fraction of the remaining gap each
				// frame. At 60 fps that is about 0.133, so roughly 13% of the distance is covered
				// per frame, easing in without landing exactly on the anchor.
				if(settingPopupShow)
				{
					SettingBar.transform.position = Vector3.Lerp(SettingBar.transform.position, SettingBarPosDown.transform.position,8*Time.deltaTime);
				}

				if (settingPopupHide)
				{

					SettingBar.transform.position = Vector3.Lerp(SettingBar.transform.position, SettingBarPosUp.transform.position,8*Time.deltaTime);
				}

	}

	/// <summary>
	/// Navigation handlers start the scene load first and play the click afterwards, in the same
	/// call.
	/// </summary>
	public void start_btn ()
	{
		Application.LoadLevel ("car");
		
		sound_manager.ButtonSund ();

	}
	public void Exit_btn ()
	{
		Application.Quit();
		sound_manager.ButtonSund ();
	}
	public void About_back ()
	{
		Application.LoadLevel ("menu");
		sound_manager.ButtonSund ();
	}
	public void About_btn ()
	{
		Application.LoadLevel ("about");
		sound_manager.ButtonSund ();
	}
	public void help_back ()
	{
		Application.LoadLevel ("menu");
		sound_manager.ButtonSund ();
	}
	public void help_btn ()
	{
		
		Application.LoadLevel ("help");
		sound_manager.ButtonSund ();
	}
	public void More_games ()
	{
		sound_manager.ButtonSund ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=BralaZa%20Private%20Limited&hl=en");
	}
	public void Rate_us ()
	{
		sound_manager.ButtonSund ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.bralaza.speedbusrace");

	}
	/// <summary>
	/// Builds an Android ACTION_SEND intent of type text/plain with a subject and a body ending in
	/// gameLink, then starts it from the Unity player's current activity. AndroidJavaClass works
	/// only on Android.
	/// </summary>
	public void Share_btn ()
	{
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_SUBJECT"), "SpeedBusracer");
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "I Played amazing Speed Bus Racer game! Want to experience real Highway Bus Race.. Then you can Download from below link for FREE.\n"+gameLink);
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		currentActivity.Call ("startActivity", intentObject);
		sound_manager.ButtonSund ();
	}

	public void submit_btn ()
	{
		Application.LoadLevel("leaderBoard");
		sound_manager.ButtonSund ();
	}

	public void IAP_btn ()
	{
		// This loads by build index 12, not by scene name, so it depends on the build settings
		// order.
		Application.LoadLevel (12);
		sound_manager.ButtonSund ();

	}
	public void Settings_btn()
	{
		sound_manager.ButtonSund ();
		
		anim = !anim;
	}
	/// <summary>
	/// A press toggles only when m_on agrees with which button is visible. Off stores 2 and on
	/// stores 1, matching what Start reads. If state and buttons disagree, only the click plays.
	/// </summary>
	public void Music_btn ()
	{
		

		if (m_on == false && M_out.gameObject.activeInHierarchy == true)
		{
			m_on = true;
			gamemusic =false;
			M_in.gameObject.SetActive(true);
			M_out.gameObject.SetActive(false);
			
			ObscuredPrefs.SetInt ("Music", 2);
		} 
		else if (m_on == true && M_in.gameObject.activeInHierarchy == true)
		{
			m_on = false;
			gamemusic =true;
			M_in.gameObject.SetActive(false);
			M_out.gameObject.SetActive(true);
			
			ObscuredPrefs.SetInt ("Music", 1);
		}

		sound_manager.ButtonSund ();
		
		
		
	}
	public void Sound_btn ()
	{
		// Logs the flag and both button states before deciding, to show whether they agree.
		Debug.Log ( "so_on :: "+so_on+"  s_out active ::: "+S_out.gameObject.activeInHierarchy+" s_in Active ::: "+S_in.gameObject.activeInHierarchy );

		// This mirrors Music_btn: 2 is stored for off and 1 for on.
		if (so_on == false && S_out.gameObject.activeInHierarchy == true)
		{
			so_on = true;
			gamesounds =false;
			S_in.gameObject.SetActive(true);
			S_out.gameObject.SetActive(false);
			
			ObscuredPrefs.SetInt ("Sound", 2);
		} 
		else if (so_on == true && S_in.gameObject.activeInHierarchy == true)
		{
			so_on = false;
			gamesounds =true;
			S_in.gameObject.SetActive(false);
			S_out.gameObject.SetActive(true);
			
			ObscuredPrefs.SetInt ("Sound", 1);
		}

		sound_manager.ButtonSund ();
		
	}

	/// <summary>
	/// Places each of the six buttons at a world y equal to minus its rect's top edge, keeping x
	/// and z. For example, a rect with yMax 50 ends up at y -50.
	/// </summary>
	public void DefaultPos()
	{
		M_in.GetComponent <RectTransform> ().position = new Vector3 (M_in.GetComponent <RectTransform> ().position.x, -M_in.GetComponent <RectTransform> ().rect.yMax, M_in.GetComponent <RectTransform> ().position.z);
		M_out.GetComponent <RectTransform> ().position = new Vector3 ( M_out.GetComponent <RectTransform> ().position.x, -M_out.GetComponent <RectTransform> ().rect.yMax,  M_out.GetComponent <RectTransform> ().position.z);
		S_in.GetComponent <RectTransform> ().position = new Vector3 (S_in.GetComponent <RectTransform> ().position.x, -S_in.GetComponent <RectTransform> ().rect.yMax, S_in.GetComponent <RectTransform> ().position.z);
		S_out.GetComponent <RectTransform> ().position = new Vector3 (S_out.GetComponent <RectTransform> ().position.x, -S_out.GetComponent <RectTransform> ().rect.yMax, S_out.GetComponent <RectTransform> ().position.z);
		ShareBtn.GetComponent <RectTransform> ().position = new Vector3 (ShareBtn.GetComponent <RectTransform> ().position.x, -ShareBtn.GetComponent <RectTransform> ().rect.yMax, ShareBtn.GetComponent <RectTransform> ().position.z);
		about.GetComponent <RectTransform> ().position = new Vector3 (about.GetComponent <RectTransform> ().position.x, -about.GetComponent <RectTransform> ().rect.yMax, about.GetComponent <RectTransform> ().position.z);
	}

	public void Achievments()
	{
		Application.LoadLevel ("Achievments");
		sound_manager.ButtonSund ();
	}

	/// <summary>
	/// SettingPopShow and SettingPopHide always leave exactly one flag true, so Update's two lerps
	/// never pull the bar in opposite directions.
	/// </summary>
	public void SettingPopShow()
	{
		settingPopupHide = false;
		settingPopupShow = true;

	}

	public void SettingPopHide()
	{
		settingPopupHide = true;
		settingPopupShow = false;

	}
}
