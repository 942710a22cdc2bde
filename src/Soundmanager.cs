/*
 * Plays all game audio from one object that persists across scenes, with only one such object kept
 * alive. Start adds one AudioSource per sound to this GameObject through SoundComponent. Update
 * starts and stops the background, engine and ambient loops by loaded scene name and the static
 * menu_input.gamemusic and gamesounds flags. setOnce makes sure a scene's loops are started only
 * once. The public play methods trigger one-shot effects, and each does nothing while gamesounds
 * is off.
 */
using UnityEngine;

public class Soundmanager : MonoBehaviour 
{
	//Reference Variables
	AudioListener Al;

	//Audio Source Declaration
	public AudioSource Bg_audio, fuel_pickupsound, hitsound, ButtonSound, BusEngine_sound, 
						Repair_pickupSound, DayAmbient_Sound, NightAmbient_Sound, AchievmentSound,
						closeCall_sound , HitVoice_sound, Horn_sound, Bus_selectionSound, BreakSound, SpeedSound;


	//Audio Clip Declaration
	public AudioClip fuel_pickup_clip, hitsound_clip, ButtonClick_sound, BusEngineSoundClip, 
						RepairPickupSoundClip, DayAmbientClip, NightAmbientClip, Ach_clip,
						Horn_clip, BusSelection_Clip, Break_clip;

	/// <summary>
	/// Element 0 of each array is assigned at Start, so each needs at least one clip.
	/// </summary>
	public AudioClip[] bg_clip, Bus_closeClip, PlayeraccidentClip, SpeedClip;


	//Other Variables
	bool setOnce = false;
	public static bool premium ;



	private static Soundmanager Instance = null;
	public static Soundmanager instance
	{
		get
		{
			return Instance;
		}
	}
	
	void Awake()
	{
		// A second copy loaded with a later scene destroys its own GameObject and leaves the first
		// instance in place.
		if (Instance != null && Instance != this) {
			Destroy(this.gameObject);
		}
		else {
			Instance = this;
		}
		
		DontDestroyOnLoad(this.gameObject);

		Al = this.gameObject.GetComponent<AudioListener> ();
		// Keeps the device screen from dimming while the game runs.
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
   }

	// Use this for initialization
	void Start () {

		//************* Audio Source Initialization ******************//

		Bg_audio = SoundComponent (bg_clip[0],0.2f,false,true,true);

		// Arguments are clip, volume, mute, playOnAwake and loop, in that order.
		fuel_pickupsound = SoundComponent (fuel_pickup_clip,1,false,false,false);

		Repair_pickupSound = SoundComponent (RepairPickupSoundClip,1,false,false,false);

		hitsound = SoundComponent (hitsound_clip,1,false,false,false);

		ButtonSound = SoundComponent (ButtonClick_sound,1,false,false,false);

		BusEngine_sound = SoundComponent (BusEngineSoundClip,1,false,true,true);

		DayAmbient_Sound = SoundComponent (DayAmbientClip,0.1f,false,true,true);

		NightAmbient_Sound = SoundComponent (NightAmbientClip,0.1f,false,true,true);

		AchievmentSound = SoundComponent (Ach_clip,0.5f,false,false,false);

		closeCall_sound = SoundComponent (Bus_closeClip [0], 0.5f, false, false, false);

		HitVoice_sound = SoundComponent (PlayeraccidentClip[0], 0.5f, false, false, false);

		Horn_sound = SoundComponent (Horn_clip, 0.5f, false, false, false);

		Bus_selectionSound = SoundComponent (BusSelection_Clip, 0.7f, false, false, false);

		BreakSound = SoundComponent (Break_clip, 0.5f, false, false, false);

		SpeedSound = SoundComponent (SpeedClip[0], 0.5f, false, false, false);
		//************* Audio Source Initialization Ends...******************//

		//******* Calling Un-Editable Function ********//

		Bg_audio.Stop ();
		// The looping sources are stopped right after creation, so they only sound once Update or
		// StartAllMusic plays them.
		BusEngine_sound.Stop ();
		DayAmbient_Sound.Stop ();
		NightAmbient_Sound.Stop ();

		SpeedSound.Stop ();

		//******* Calling Un-Editable Function Ends ********//
	}

	// Update is called once per frame
	void Update () 
	{
		//******* Checking if the music is on for the first time for optmization *******//
		if (!menu_input.gamemusic) 
		{
			Bg_audio.Stop();
			// Clearing setOnce lets the scene's loops start again as soon as music is switched
			// back on.
			setOnce = false;
		}
		// car, night_car and menu enter only while setOnce is false, so once per music-on period.
		// shop has no setOnce check and enters every frame while music is on. That keeps the
		// engine stopped there, and Bg_audio restarts only when it is not already playing.
		if ((Application.loadedLevelName == "car" && setOnce == false && menu_input.gamemusic) || 
		    (Application.loadedLevelName == "night_car" && setOnce == false && menu_input.gamemusic) || 
		    (Application.loadedLevelName == "menu" && setOnce == false && menu_input.gamemusic) ||
		    (Application.loadedLevelName == "shop" && menu_input.gamemusic)) {

			if(!Bg_audio.isPlaying)//Artist Audio
			{
				Bg_audio.clip = bg_clip[0];
				Bg_audio.Play();
			}
			else
			{
			}

			if (Application.loadedLevelName == "car") {
				
				if(menu_input.gamesounds)
				{
					DayAmbient_Sound.Play();
					BusEngine_sound.Play();
				}
				
			} else if (Application.loadedLevelName == "night_car") {
				if(menu_input.gamesounds)
				{
					NightAmbient_Sound.Play();
					BusEngine_sound.Play();
				}
			} else {
				// menu and shop have no engine loop, so it is stopped there.
				BusEngine_sound.Stop();
			}
			setOnce = true;
		} else if ((Application.loadedLevelName != "car") && 
		           (Application.loadedLevelName != "night_car") && 
		           (Application.loadedLevelName != "menu")&&
		           (Application.loadedLevelName != "shop")) {

			// Any other scene silences background and both ambients and clears setOnce, so
			// returning to a listed scene starts them again.
			Bg_audio.Stop ();

			DayAmbient_Sound.Stop ();
			NightAmbient_Sound.Stop ();
			setOnce = false;
		}
	}

	public void fuelplayPickUpSound()
	{
		if (menu_input.gamesounds) 
		{
			fuel_pickupsound.Play();
		}
	}

	public void RepairToolPickup()
	{
		if (menu_input.gamesounds) 
		{
			Repair_pickupSound.Play();
		}
	}

	public void playHitSound()
	{
		if (menu_input.gamesounds) 
		{
			hitsound.Play();
		}
	}

	public void ButtonSund()
	{
		if (menu_input.gamesounds) 
		{
			ButtonSound.Play();
		}
	}

	public void AchievmentSoundMag()
	{
		if (menu_input.gamesounds) 
		{
			AchievmentSound.Play();
		}
	}

	public void BusCloseSound()
	{
		if (menu_input.gamesounds) 
		{
			// Integer Random.Range excludes the upper bound, so every index from 0 to Length-1 can
			// be picked.
			closeCall_sound.clip=Bus_closeClip[Random.Range(0, Bus_closeClip.Length)];
			closeCall_sound.Play();
		}
	}

	public void BusHit_voiceover()
	{
		if (menu_input.gamesounds) 
		{
			HitVoice_sound.clip=PlayeraccidentClip[Random.Range(0, PlayeraccidentClip.Length)];
			HitVoice_sound.Play();
		}
	}

	public void Horn()
	{
		if (menu_input.gamesounds) 
		{
			Horn_sound.Play ();
		}
	}

	public void BusSelectionSound()
	{
		if (menu_input.gamesounds) 
		{
			Bus_selectionSound.Play();
		}
	}

	public void BreakSoundF()
	{
		if (menu_input.gamesounds) 
		{
			BreakSound.Play();
		}
	}

	public void SpeedSoundF(int clipNo)
	{
		if (menu_input.gamesounds) 
		{
			// clipNo must be a valid index into SpeedClip.
			SpeedSound.clip=SpeedClip[clipNo];
			SpeedSound.Play();
		}
	}


	/// <summary>
	/// Each call adds a new AudioSource component to this GameObject and returns it for the caller
	/// to store.
	/// </summary>
	AudioSource SoundComponent(AudioClip soundClip, float volume, bool mute, bool playonawake, bool loop)
	{
		AudioSource newSource = this.gameObject.AddComponent<AudioSource>();
		newSource.clip = soundClip;
		newSource.volume = volume;
		newSource.mute = mute;
		newSource.playOnAwake = playonawake;
		newSource.loop = loop;

		return newSource;
	}

	public void StopAllMusic()
	{
		Bg_audio.Stop ();
		BusEngine_sound.Stop ();
	}

	public void StartAllMusic()
	{
		if (menu_input.gamemusic) 
		{
			Bg_audio.Play ();
		}
		// The engine plays even when music is off, because only Bg_audio checks gamemusic.
		BusEngine_sound.Play ();
	}

}
