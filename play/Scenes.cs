// The scenes' builders: each makes only the objects, names, tags, field values and hierarchy that
// its scripts look up, with blank placeholders for art and sound. Buttons are reached by the name
// of the object whose script handles them (the `call` command).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	/// <summary>
	/// Each scene name gets a build index and a builder. car and night_car share Car, so both are
	/// built with the same objects, and the ad sample scene gets -1.
	/// </summary>
	public static void Register()
	{
		Host.Scene("company_logo", 0, CompanyLogo);
		Host.Scene("game_screen", 1, GameScreen);
		Host.Scene("menu", 2, Menu);
		Host.Scene("about", 3, () => Info("about", "A bus race on an endless highway."));
		Host.Scene("help", 4, () => Info("help", "Accelerate, steer between lanes, pick up fuel and repair boxes."));
		Host.Scene("car", 5, Car);
		Host.Scene("night_car", 6, Car);
		Host.Scene("submit_screen", 7, SubmitScreen);
		Host.Scene("leaderBoard", 8, LeaderBoard);
		Host.Scene("Achievments", 9, Achievments);
		Host.Scene("shop", 12, Shop);
		Host.Scene("AndroidVMAXUnitySampleApp", -1, () => new GameObject("AndroidVMAXUnitySampleApp").AddComponent<AndroidVMAXUnitySampleApp>());
	}

	/// <summary>
	/// A child is moved to its parent's origin, so a later At call sets its offset from that
	/// parent. The tag is set only when one is given.
	/// </summary>
	static GameObject Obj(string name, GameObject parent = null, string tag = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.SetParent(parent.transform);
			go.transform.localPosition = Vector3.zero;
		}
		if (tag != null) go.tag = tag;
		return go;
	}

	/// <summary>
	/// The position is local, so for a root object it is also the world position. Returning the
	/// object lets this wrap an Obj call, as in At(Obj(...), x, y, z).
	/// </summary>
	static GameObject At(GameObject go, float x, float y, float z)
	{
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>
	/// Most buttons in these builders are such labelled objects, reached by name and carrying no
	/// Button component.
	/// </summary>
	static Text Label(string name, GameObject parent, string text)
	{
		Text t = Obj(name, parent).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image Img(string name, GameObject parent)
	{
		return Obj(name, parent).AddComponent<Image>();
	}

	/// <summary>
	/// Every placeholder clip is made with the value 1. Only the music and the title tracks pass
	/// other values.
	/// </summary>
	static AudioClip Clip(string name) { return new AudioClip(name, 1f); }

	/// <summary>
	/// A trigger box only reports overlaps to scripts such as the pickups. A solid one, like the
	/// walls and the body colliders, also blocks.
	/// </summary>
	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider b = go.AddComponent<BoxCollider>();
		b.size = size;
		b.isTrigger = trigger;
		return b;
	}

	static MeshRenderer Mesh(GameObject go, Vector3 size, Material material)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer>();
		r.size = size;
		r.sharedMaterial = material;
		return r;
	}

	/// <summary>
	/// Tagged MainCamera, so scripts that look up the main camera by tag find this one.
	/// </summary>
	static GameObject MainCamera()
	{
		GameObject cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		return cam;
	}

	// menu is true on every screen but the menu, whose music and sound toggles it drives.
	static menu_input MenuInput(bool menu)
	{
		menu_input mi = Obj("menu_input").AddComponent<menu_input>();
		mi.soundManger_enable = true;
		mi.menu = menu;
		return mi;
	}

	/// <summary>
	/// Program loads this scene first. This is the only builder that makes the object tagged
	/// soundManager, which repair_pickup and textmesh_enable look up in the car scenes, where no
	/// such object is built.
	/// </summary>
	static void CompanyLogo()
	{
		GameObject go = Obj("Soundmanager", null, "soundManager");
		go.AddComponent<AudioListener>();
		Soundmanager sm = go.AddComponent<Soundmanager>();
		sm.fuel_pickup_clip = Clip("fuel_pickup");
		sm.hitsound_clip = Clip("hit");
		sm.ButtonClick_sound = Clip("button");
		sm.BusEngineSoundClip = Clip("engine");
		sm.RepairPickupSoundClip = Clip("repair_pickup");
		sm.DayAmbientClip = Clip("day_ambient");
		sm.NightAmbientClip = Clip("night_ambient");
		sm.Ach_clip = Clip("achievement");
		sm.Horn_clip = Clip("horn");
		sm.BusSelection_Clip = Clip("bus_selection");
		sm.Break_clip = Clip("break");
		sm.bg_clip = new[] { new AudioClip("music", 90f) };
		sm.Bus_closeClip = new[] { Clip("close_call1"), Clip("close_call2") };
		sm.PlayeraccidentClip = new[] { Clip("accident1"), Clip("accident2") };
		sm.SpeedClip = new[] { Clip("speed1"), Clip("speed2") };
		MenuInput(true);
		Obj("DetectRoot").AddComponent<DetectRoot>();
		Obj("Constants").AddComponent<Constants>();
		Label("logo", null, "company logo");
	}

	static void GameScreen()
	{
		MenuInput(true);
		Label("title", null, "Bus Racer");
		GameObject music = Obj("Audio");
		music.AddComponent<AudioSource>();
		music.AddComponent<Audio>().tracks = new[] { new AudioClip("title_track1", 2f), new AudioClip("title_track2", 3f) };
	}

	static void Menu()
	{
		GameObject cam = MainCamera();
		cam.AddComponent<AR>();
		cam.AddComponent<ControllingCameraAspectScript>();
		menu_input mi = MenuInput(false);
		GameObject ui = Obj("menu_ui");
		Label("start", ui, "Start").gameObject.AddComponent<ButtonScaleAnim>();
		mi.st_in = Obj("st_in", ui);
		mi.st_out = Obj("st_out", ui);
		mi.M_in = Label("M_in", ui, "Music: off").gameObject;
		mi.M_out = Label("M_out", ui, "Music: on").gameObject;
		mi.S_in = Label("S_in", ui, "Sound: off").gameObject;
		mi.S_out = Label("S_out", ui, "Sound: on").gameObject;
		mi.ShareBtn = Label("ShareBtn", ui, "Share").gameObject;
		mi.about = Label("about_btn", ui, "About").gameObject;
		mi.SettingBar = Obj("SettingBar", ui);
		mi.SettingBarPosUp = At(Obj("SettingBarPosUp", ui), 0, 100, 0);
		mi.SettingBarPosDown = At(Obj("SettingBarPosDown", ui), 0, -100, 0);
		// Both markers are children of menu_ui, which stays at the origin. So the bar starts at
		// the up marker's world position, y 100, and the down marker is at y -100.
		mi.SettingBar.transform.position = mi.SettingBarPosUp.transform.position;
	}

	/// <summary>
	/// about and help both come here, differing only in the title label's name and text.
	/// </summary>
	static void Info(string title, string text)
	{
		MenuInput(true);
		Obj("MenuUI").AddComponent<MenuUI>();
		Label(title, null, text);
	}

	static void Achievments()
	{
		MenuInput(true);
		Obj("General");
		Obj("EarnedCanvas");
		Achievement_manager am = Obj("Achievement_manager").AddComponent<Achievement_manager>();
		// Both prefabs are made by AchievementRow, so they have the same children in the same
		// order.
		am.AchievementPrefab = Host.Prefab(AchievementRow("AchievementRow"));
		am.VisualAchievment = Host.Prefab(AchievementRow("VisualAchievment"));
		// Ach_ingame gets the very prefab given to the manager.
		Obj("Ach_ingame").AddComponent<Ach_ingame>().VisualAchievment = am.VisualAchievment;
	}

	// A row: title, description, cash, then the progress bar's frame and fill, in that order.
	static GameObject AchievementRow(string name)
	{
		// Unlike Obj, this creates the row with a RectTransform, and the row has no parent.
		GameObject row = new GameObject(name, typeof(RectTransform));
		Label("title", row, "");
		Label("description", row, "");
		Label("cash", row, "");
		Img("progress_frame", row);
		Img("progress", row);
		return row;
	}

	static void Shop()
	{
		MainCamera();
		movement mv = Obj("movement").AddComponent<movement>();
		for (int i = 1; i <= 6; i++)
			At(Obj("Bus" + i, mv.gameObject), 20 * (i - 1), 0, 0);
		mv.Buy_btn = Label("Buy_btn", null, "Buy").gameObject;
		mv.Lock_btn = Label("Lock_btn", null, "Locked").gameObject;
		mv.select_btn = Label("select_btn", null, "Select").gameObject;
		mv.nocash_txt = Label("nocash_txt", null, "Not enough cash").gameObject;
		Obj("playerCash_script").AddComponent<playerCash_script>().cash_t = Label("cash", null, "");
	}

	static void SubmitScreen()
	{
		MenuInput(true);
		GameObject go = Obj("SubmitScore");
		SubmitScore sc = go.AddComponent<SubmitScore>();
		internetping ping = go.AddComponent<internetping>();
		ping.Noin_text = Label("no_internet_check", null, "No internet connection").gameObject;
		sc.gameOverParent = Obj("gameOverParent");
		sc.userNameParent = Obj("userNameParent");
		sc.finalLeaderboardPArent = Obj("finalLeaderboard");
		sc.noInternetObj = Label("noInternet", null, "No internet").gameObject;
		// Both input boxes are children of userNameParent, so turning that parent off hides them
		// too.
		sc.nameInputbox = Obj("nameInputbox", sc.userNameParent);
		sc.phoneInputbox = Obj("phoneInputbox", sc.userNameParent);
		sc.notext = Label("notext", null, "Enter your name").gameObject;
		sc.TQ = Label("TQ", null, "Thank you").gameObject;
		touch_script ts = Obj("touch_script").AddComponent<touch_script>();
		ts.sc = sc;
		ts.player_txt = Label("player_name", sc.nameInputbox, "");
		ts.phone_txt = Label("player_phone", sc.phoneInputbox, "");
		ts.player_score = Label("player_score", null, "");
		ts.EnterValid_gameObj = Label("EnterValid", null, "Enter valid details").gameObject;
	}

	static void LeaderBoard()
	{
		ToDayScore board = Obj("ToDayScore").AddComponent<ToDayScore>();
		// The three arrays are index-matched: row rankN holds its UserName, PhoneNo and Score at
		// index N-1, so rank3 is index 2.
		board.UserName = new Text[10];
		board.PhoneNo = new Text[10];
		board.Score = new Text[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject row = Obj("rank" + (i + 1), board.gameObject);
			board.UserName[i] = Label("name" + (i + 1), row, "");
			board.PhoneNo[i] = Label("phone" + (i + 1), row, "");
			board.Score[i] = Label("score" + (i + 1), row, "");
		}
		Obj("LeaderBoard_script").AddComponent<LeaderBoard_script>();
	}
}
