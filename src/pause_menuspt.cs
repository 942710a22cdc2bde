/*
 * Runs the in-game pause flow. Escape, the pause button or losing focus set pause_vis, and Update
 * then calls pause, which shows the gam objects, hides the pause and camera buttons and sets
 * Time.timeScale to 0 unless the save-me panel is up. con_btn or Escape while paused undo this.
 * retry_btn and menu_btn reset environmentloop's static state before loading a scene.
 */
using UnityEngine;

public class pause_menuspt : MonoBehaviour {

	public GameObject[] gam;
	
	public bool menu_vis;
	public bool pause_vis;
	public GameObject pause_screnBtn;
	public GameObject gameovr_screen;
    public GameObject switchCameraBtn;
    public GameObject TransImage;

	Soundmanager sm;
	ui u;
	// Use this for initialization
	void Start () 
	{
		pause_vis = false;

		sm = GameObject.FindGameObjectWithTag ("soundManager").GetComponent<Soundmanager> ();
		u = GameObject.Find ("ui").GetComponent<ui> ();
		if (menu_input.gamesounds) 
		{
			sm.StartAllMusic();
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The first Escape only requests a pause, and menu_vis becomes true later in this same
		// Update through pause, so the unpause block below cannot fire on that press.
		if (Input.GetKeyDown (KeyCode.Escape) && menu_vis == false && !gameovr_screen.activeInHierarchy && !u.saveme_obj.activeInHierarchy)
		{
			
			pause_vis=true;
            TransImage.SetActive(true);
			
		}
		if (Input.GetKeyDown (KeyCode.Escape) && menu_vis == true && !gameovr_screen.activeInHierarchy && !u.saveme_obj.activeInHierarchy)
		{
            TransImage.SetActive(false);
            Debug.Log ("Unpause");
			pause_vis = false;
			for(int i=0;i<gam.Length;i++)
			{
				gam[i].SetActive(false);

			}
			menu_vis = false;
			pause_screnBtn.SetActive(true);
            switchCameraBtn.SetActive(true);
			Time.timeScale = 1;		
		
		}
		if (pause_vis) 
		{
			pause();
		}
	}

	/// <summary>
	/// Losing focus requests a pause and stops music unless the game-over screen is showing; no
	/// click sound plays here.
	/// </summary>
	void OnApplicationFocus (bool hasFocus)
	{
		if(!hasFocus && !gameovr_screen.activeInHierarchy)
		{
			pause_vis = true;

			sm.StopAllMusic ();
			TransImage.SetActive(true);
		}
	}
	public void con_btn()
	{
        TransImage.SetActive(false);
        for(int i=0;i<gam.Length;i++)
		{
			gam[i].SetActive(false);
		}
		menu_vis = false;
		pause_screnBtn.SetActive(true);
        switchCameraBtn.SetActive(true);
		Time.timeScale = 1;
		sm.ButtonSund ();
		if (menu_input.gamesounds) {
			sm.StartAllMusic();
		}
		Debug.Log ("============================================= "+menu_input.gamemusic);
		
		if (menu_input.gamemusic)
		{
			sm.Bg_audio.Play();
		}
		
	}
	
	public void retry_btn()
	{
        TransImage.SetActive(false);
		Time.timeScale =1;
	
		// These static fields persist across scene loads, so they are cleared before reloading.
		environmentloop.once=false;
		environmentloop.parent_gameobj = false;
		environmentloop.prt_obj = null;
		environmentloop.count = 0;

		// Any scene other than "car" reloads as night_car.
		if (Application.loadedLevelName=="car") 
		{
			Application.LoadLevel("car");
			
			sm.ButtonSund();

			
		} 
		else 
		{
			Application.LoadLevel("night_car");
			
			sm.ButtonSund();
			
		}
		
		
	}
	
	public void menu_btn()
	{
		
		
        TransImage.SetActive(false);
		
		Time.timeScale = 1;
		
		environmentloop.once=false;
		environmentloop.parent_gameobj = false;
		environmentloop.prt_obj = null;
		environmentloop.count = 0;
		
		sm.ButtonSund();
		if (menu_input.gamemusic)
		sm.Bg_audio.Play();
		Application.LoadLevel("menu");

	}

	void pause()
	{
		// While the save-me panel is active, the request is dropped, because pause_vis is cleared
		// either way.
		if (u.saveme_obj.activeInHierarchy == false)
		{
			menu_vis=true;
			pause_screnBtn.SetActive(false);
            switchCameraBtn.SetActive(false);
			for(int i=0;i<gam.Length;i++)
			{
				gam[i].SetActive(true);

			}
			
			 Time.timeScale=0;
		}
	
		pause_vis = false;
	}
	 public void pause_btn ()
	{
        TransImage.SetActive(true);
		pause_vis = true;
		sm.StopAllMusic ();
		sm.ButtonSund ();
	}
}
