// The car and night_car scenes: the player bus, the HUD canvas, the game-over ui, pause menu,
// cameras, road pieces, traffic, fuel and repair boxes. Lanes are at x -6, -2, 2 and 6; road
// pieces are 50 long, walled at x -14 and 14; colliders are boxes: the bus 2.5 x 3 x 10, a traffic
// car 2 x 2 x 5.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	const int IgnoreRaycast = 2;

	static void Car()
	{
		Material road = new Material("road"), scenery = new Material("scenery");

		// The bus: Player (rigidbody, controller) > Bus_Lvl_001 > body_collider, and the shop's buses.
		GameObject player = At(Obj("Player", null, "Player"), 2, 0, 0);
		player.AddComponent<Rigidbody>();
		playercontroller pc = player.AddComponent<playercontroller>();
		player.AddComponent<player_Tilteffect>();
		GameObject bus = Obj("Bus_Lvl_001", player);
		pc.mr = Mesh(bus, new Vector3(2.5f, 3, 10), new Material("bus"));
		pc.bus_body = bus;
		Box(At(Obj("body_collider", bus), 0, 1.5f, 0), new Vector3(2.5f, 3, 10), false);
		activate_player buses = bus.AddComponent<activate_player>();
		buses.buses = new GameObject[6];
		for (int i = 0; i < 6; i++)
			buses.buses[i] = Obj("Bus" + (i + 1), bus);
		pc.player_activate = buses;
		pc.player_materialsTex = new[] { new Texture("bus_clean"), new Texture("bus_dented"), new Texture("bus_wrecked") };
		pc.defaultspeed = 30;
		pc.TopSpeed = 150;
		pc.sideways_tiltingspeed = new float[] { 10, 20, 30 };
		Obj("steeringWheel", player, "steeringWheel");
		for (int i = 0; i < 4; i++)
			pc.WheelsRotation.Add(Obj("wheel" + i, player));
		player.AddComponent<Bus5RearviewMirrorScript>().rearviewMirror = Obj("rearviewMirror", player);
		pc.energyParticle = Particles("energyParticle", player);
		pc.FuelPickParticle = Particles("FuelPickParticle", player);
		pc.partical_effect = Obj("partical_effect", player);
		GameObject smoke = Obj("smoke", pc.partical_effect);
		Obj("smoke_light", smoke);
		GameObject fire = Obj("fire", smoke);
		fire.AddComponent<ParticleDestroy>();
		fire.SetActive(false);
		// Behind the bus and low: meets road triggers and traffic, not the boxes above the road.
		GameObject back = At(Obj("backcollider", player), 0, 0.5f, -12);
		back.layer = IgnoreRaycast;
		Box(back, new Vector3(30, 1, 2), true);
		environmentloop loop = back.AddComponent<environmentloop>();
		back.AddComponent<lpcollision>();
		// Behind the bus at the boxes' height: hides a fuel box driven past, so that another comes.
		GameObject cube = At(Obj("cube", player, "cube"), 0, 2.5f, -12);
		cube.layer = IgnoreRaycast;
		Box(cube, new Vector3(40, 1, 2), true);

		GameObject speedLines = Particles("SpeedLines", null);
		pc.BusSpeedParticle = speedLines;
		Obj("AllParticleScript").AddComponent<AllParticleScript>().SpeedLines = speedLines;

		// Cameras: the follow camera shakes on a crash; the rear camera is shown by the switch button.
		GameObject cam = At(MainCamera(), 0, 5, -6.4f);
		cam.AddComponent<carCamera>();
		cam.AddComponent<CameraShake>();
		cam.AddComponent<camera_effects>();
		GameObject rear = At(Obj("RearCamera", player, "rearViewCamera"), 0, 4, 10);
		rear.AddComponent<Camera>();
		pc.RearCamera = rear;
		Obj("ParticleCamera").AddComponent<ParticleCamerFallow>();

		// The HUD, hidden by the controller while the game-over or save-me panel decides.
		GameObject canvas = Obj("Canvas");
		fuel fl = Obj("fuel", canvas, "fuel").AddComponent<fuel>();
		fl.fuelimg = Img("fuel_bar", canvas);
		fl.btton = Obj("fuel_button", canvas).AddComponent<Button>();
		GameObject lowFuel = Obj("fuel_txt", canvas, "fuel_txt");
		lowFuel.AddComponent<MeshRenderer>();
		lowFuel.AddComponent<Text>().text = "LOW FUEL";
		damagemeter dm = Obj("damagemeter", canvas).AddComponent<damagemeter>();
		dm.damageimg = Img("damage_bar", canvas);
		repair_boxgenerator repair = Obj("repair_boxgenerator").AddComponent<repair_boxgenerator>();
		repair.R_Box = Host.Prefab(Pickup("RepairBox", null));
		repair.R_Box.AddComponent<repair_pickup>();
		dm.repairbox_generator = repair;
		distance_display distance = Label("distance", canvas, "").gameObject.AddComponent<distance_display>();
		distance.distance_img = distance.GetComponent<Text>();
		distance_display score = Label("score", canvas, "").gameObject.AddComponent<distance_display>();
		score.distance_img = score.GetComponent<Text>();
		score.score = true;
		Label("travelled", canvas, "");
		Obj("playerCash_script", canvas).AddComponent<playerCash_script>().cash_t = Label("cash", canvas, "");
		pc.glass_crack = Img("glass_crack", canvas);
		pc.topspeed_mesh = Label("topspeed", canvas, "TOP SPEED").gameObject;
		pc.topspeed_mesh.GetComponent<RectTransform>().offsetMin = new Vector2(-160, 0);
		GameObject pauseBtn = Label("pause_btn", canvas, "Pause").gameObject;
		GameObject switchBtn = Label("switchCamera_btn", canvas, "Rear camera").gameObject;
		switchBtn.AddComponent<CameraButtonHighlight>();
		Label("accelerate_btn", canvas, "Accelerate");
		Label("brake_btn", canvas, "Brake");
		Label("horn_btn", canvas, "Horn");

		GameObject bonus = Label("txtmesh", null, "").gameObject;
		bonus.tag = "txtmesh";
		bonus.AddComponent<text_animation>();
		bonus.AddComponent<txt_script>();

		// The game-over and save-me panels, outside the HUD canvas.
		ui u = Obj("ui").AddComponent<ui>();
		u.TransBGImage = Img("TransBGImage", u.gameObject).gameObject;
		u.TransBGImage.SetActive(false);
		u.im = Img("fade", u.gameObject);
		u.back_ground = Label("gameover", u.gameObject, "Game over").gameObject;
		u.Btn = Panel("playagain_btn", u.gameObject, "Play again");
		u.menu = Panel("menu_btn", u.gameObject, "Menu");
		u.shop_btn = Panel("shop_btn", u.gameObject, "Shop");
		u.submitButton = Label("submit_btn", u.back_ground, "Submit").gameObject;
		u.submit_img = Obj("submit_img", u.gameObject);
		u.score = Obj("score_panel", u.gameObject);
		u.dis = Obj("distance_panel", u.gameObject);
		u.scoreDisplay_box = Obj("scoreDisplay_box", u.gameObject);
		u.yourscore = Obj("yourscore", u.gameObject);
		u.Highscore_img = Label("Highscore_img", u.gameObject, "New high score!").gameObject;
		u.bstDisGameobj = Obj("bestDistance_panel", u.gameObject);
		u.cash_num = Obj("cash_num", u.gameObject);
		u.dis_travelled = Label("dis_travelled", u.back_ground, "");
		u.score_txt = Label("high_score", u.back_ground, "");
		u.Big_scoretxt = Label("your_score", u.back_ground, "");
		u.cash_txt = Label("game_cash", u.back_ground, "");
		u.bestDistxt = Label("best_distance", u.back_ground, "");
		u.saveme_obj = Label("saveme", u.gameObject, "Save me? Watch an ad to go on").gameObject;
		u.save_cashtxt = Label("saveme_cash", u.saveme_obj, "");
		Label("yes_btn", u.saveme_obj, "Yes").gameObject.AddComponent<ButtonScaleAnim>();
		Label("no_btn", u.saveme_obj, "No");
		u.boardingText = Label("boardingText", canvas, "Boarding... accelerate to start").gameObject;
		TextFlicker flicker = u.boardingText.AddComponent<TextFlicker>();
		flicker.startColor = Color.white;
		flicker.endColor = Color.red;
		u.switchCamera_btn = switchBtn;
		u.dt = distance;
		u.sc = score;
		pc.UI = u;

		pause_menuspt pause = Obj("pause").AddComponent<pause_menuspt>();
		pause.gam = new[] { Label("pause_menu", null, "Paused: continue, retry or menu").gameObject };
		pause.gam[0].SetActive(false);
		pause.pause_screnBtn = pauseBtn;
		pause.gameovr_screen = u.back_ground;
		pause.switchCameraBtn = switchBtn;
		pause.TransImage = u.TransBGImage;
		pc.pause = pause;

		// The road: a first stretch under the bus, then pooled stretches placed ahead by EnvironmentGenerate.
		GameObject generator = Obj("EnvironmentGenerator");
		GameObject first = Stretch("road_start", generator, road);
		EnvironmentGenerate eg = generator.AddComponent<EnvironmentGenerate>();
		eg.defaultgameobject = first.transform.GetChild(first.transform.childCount - 1).gameObject;
		eg.EnvironmentPrefab.Add(Host.Prefab(Stretch("road_a", null, road)));
		eg.EnvironmentPrefab.Add(Host.Prefab(Stretch("road_b", null, road)));
		eg.aipool_number = 2;
		loop.eg = eg;
		EnvironmentBender bender = generator.AddComponent<EnvironmentBender>();
		bender.environmentAlphaMaterials = new[] { road };
		bender.environmentMaterials = new[] { scenery };

		// Traffic and pickups.
		GameObject car = Host.Prefab(TrafficCar());
		Aigenerator ai = Obj("Aigenerator").AddComponent<Aigenerator>();
		ai.carList.Add(car);
		ai.road_renderergamobj = first.transform.GetChild(0).gameObject;
		ai.cameratransform = cam.transform;
		NewAIGenerator standing = Obj("NewAIGenerator").AddComponent<NewAIGenerator>();
		standing.AI_GameObj = new[] { car };
		standing.eachObjReq = 2;
		fuelBox_generator fuelBoxes = Obj("fuelBox_generator").AddComponent<fuelBox_generator>();
		fuelBoxes.F_Box = Host.Prefab(Pickup("FuelBox", "fuel_pickup"));
		fuelBoxes.F_Box.AddComponent<fuelPickUp>();
	}

	static GameObject Particles(string name, GameObject parent)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<ParticleSystem>();
		return go;
	}

	static GameObject Panel(string name, GameObject parent, string text)
	{
		GameObject go = Obj(name, parent);
		go.AddComponent<Image>();
		Label("label", go, text);
		return go;
	}

	// A box above the road, out of the rays' way, that the bus's body_collider drives into.
	static GameObject Pickup(string name, string tag)
	{
		GameObject box = At(Obj(name, null, tag), 0, 2.5f, 0);
		box.layer = IgnoreRaycast;
		Mesh(box, Vector3.one, null);
		Box(box, new Vector3(2, 1, 2), true);
		return box;
	}

	// Six pieces 50 long, as many as environmentloop counts before it retires a stretch; each piece >
	// ground > groundcollision, the trigger environmentloop counts, and the solid walls left and right,
	// out of the side rays' reach.
	static GameObject Stretch(string name, GameObject parent, Material road)
	{
		GameObject stretch = Obj(name, parent);
		for (int i = 0; i < 6; i++)
		{
			GameObject piece = At(Obj("piece" + i, stretch), 0, 0, 50 * i);
			Mesh(piece, new Vector3(30, 0.1f, 50), road);
			GameObject trigger = Obj("groundcollision", Obj("ground", piece), "groundcollision");
			trigger.layer = IgnoreRaycast;
			Box(trigger, new Vector3(30, 2, 50), true);
			foreach (string side in new[] { "left", "right" })
			{
				GameObject wall = At(Obj(side, piece), side == "left" ? -14 : 14, 1.5f, 0);
				wall.layer = IgnoreRaycast;
				Box(wall, new Vector3(2, 3, 50), false);
			}
		}
		return stretch;
	}

	// A traffic car tagged AI: body > collider two levels down, the close-call bonuscollider (shorter
	// than the body, so that only passing beside the car reaches it), a shadow.
	static GameObject TrafficCar()
	{
		GameObject car = Obj("AIcar", null, "AI");
		car.AddComponent<Rigidbody>();
		car.AddComponent<AIMovement>();
		car.AddComponent<lerp_sidewards>().LM = 1;
		GameObject body = At(Obj("body", car), 0, 1, 0);
		Mesh(body, new Vector3(2, 2, 5), null);
		Box(Obj("collider", body), new Vector3(2, 2, 5), false);
		GameObject bonus = At(Obj("bonuscollider", car), 0, 1, 0);
		bonus.layer = IgnoreRaycast;
		Box(bonus, new Vector3(8, 2, 4), true);
		bonus.AddComponent<textmesh_enable>();
		Obj("shadow", car).AddComponent<SpriteRenderer>();
		return car;
	}
}
