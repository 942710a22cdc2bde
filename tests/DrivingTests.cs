/*
 * Plays the day and night bus scenes frame by frame with scripted axis, button and tilt input. The
 * tests check choosing and boarding the bus, speed limits, steering and road walls, fuel boxes and
 * fuel use, and traffic spawning, slowing, lane changes and overtakes. They also cover crashes,
 * repairs and road stretches recycled ahead. Drive gives each test a fresh run and returns the
 * player's controller. CarAhead and OntoBus then place a standing car or a pickup relative to the
 * bus, and CarAhead needs Drive to have run first for its template.
 */
using System;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : GameTest
{
	/// <summary>
	/// The x positions of the four lanes; traffic and pickups are checked to sit on one of them.
	/// </summary>
	static readonly float[] Lanes = { -6, -2, 2, 6 };
	/// <summary>
	/// Traffic car template taken from the car scene by Drive and copied by CarAhead.
	/// </summary>
	static GameObject trafficCar;

	// A new run in the car scene, without traffic unless asked, so that a long drive stays clean.
	static playercontroller Drive(bool traffic = false)
	{
		Fresh();
		Open("car");
		// Taken before the generators are switched off, since GameObject.Find does not find
		// inactive objects.
		trafficCar = Find<Aigenerator>("Aigenerator").carList[0];
		if (!traffic)
		{
			GameObject.Find("Aigenerator").SetActive(false);
			GameObject.Find("NewAIGenerator").SetActive(false);
		}
		return Find<playercontroller>("Player");
	}

	// A standing traffic car dz ahead in the bus's lane.
	static GameObject CarAhead(playercontroller pc, float dz)
	{
		GameObject car = UnityEngine.Object.Instantiate(trafficCar);
		car.GetComponent<AIMovement>().enabled = false;
		car.transform.position = pc.transform.position + new Vector3(0, 0, dz);
		return car;
	}

	/// <summary>
	/// Places the box 2.5 up and 3 ahead of the bus, overlapping it so that the next frames count a
	/// pickup.
	/// </summary>
	static void OntoBus(GameObject box, playercontroller pc) { box.transform.position = pc.transform.position + new Vector3(0, 2.5f, 3); }

	[Fact]
	public void ChosenBus_is_the_player_boarding_until_first_acceleration_and_rides_counted()
	{
		Fresh();
		shop_script.active_bus = 2;
		Open("car");
		activate_player buses = Find<activate_player>("Bus_Lvl_001");
		// active_bus picks index 2 of the six buses, and only that one is switched on and made the
		// player.
		Assert.Same(buses.buses[2], buses.player);
		Assert.Equal(new[] { false, false, true, false, false, false }, buses.buses.Select(b => b.activeSelf));
		GameObject boarding = GameObject.Find("boardingText");
		Host.Frames(50);
		Assert.True(boarding.activeSelf);
		Assert.True(boarding.GetComponent<Text>().color.a > 0);
		// After fifty frames without input the bus is still at z 0, with the boarding text
		// showing.
		Assert.Equal(0f, GameObject.Find("Player").transform.position.z);
		Host.Axis("Vertical", 1);
		Host.Frames(2);
		Assert.True(menu_input.isSessionStart);
		Assert.False(boarding.activeSelf);
		Assert.Equal(1f, ObscuredPrefs.GetFloat("TotalRideCount"));
		Assert.Equal(0f, ObscuredPrefs.GetFloat("NightModeCount"));
		// No Fresh is called between the scenes, so the night run adds to the same counters:
		// TotalRideCount goes to 2 and NightModeCount to 1.
		Host.Load("night_car");
		Host.Frames(1);
		Assert.Equal(2f, ObscuredPrefs.GetFloat("TotalRideCount"));
		Assert.Equal(1f, ObscuredPrefs.GetFloat("NightModeCount"));
		// FindChild is used because GameObject.Find does not return an inactive object.
		Assert.False(GameObject.Find("Canvas").transform.FindChild("boardingText").gameObject.activeSelf);
	}

	[Fact]
	public void Speed_buttons_and_axis_accelerate_and_brake_back_to_default_with_topspeed_banner()
	{
		playercontroller pc = Drive();
		GameObject banner = pc.topspeed_mesh;
		Host.Call("Player", "acc_btn", "1");
		Host.Frames(700);
		// Held for 700 frames, the speed stops at 150 with the top speed banner on.
		Assert.Equal(150f, pc.speed);
		Assert.True(banner.activeSelf);
		Assert.True(pc.transform.position.z > 300);
		Host.Call("Player", "allbtn_up", null);
		Host.Call("Player", "break_btn", "1");
		Host.Frames(60);
		// Sixty frames of braking bring it to 30, and releasing the axis later settles on the same
		// 30.
		Assert.Equal(30f, pc.speed);
		Host.Frames(200);
		Assert.False(banner.activeSelf);
		Host.Call("Player", "allbtn_up", null);
		Host.Axis("Vertical", 1);
		Host.Frames(100);
		Assert.True(pc.speed > 40);
		Host.Axis("Vertical", 0);
		Host.Frames(300);
		Assert.Equal(30f, pc.speed);
	}

	[Fact]
	public void Steering_axis_moves_and_turns_the_bus_and_wheel_and_tilt_steers_with_rear_camera()
	{
		playercontroller pc = Drive();
		Transform bus = pc.transform, wheel = GameObject.Find("steeringWheel").transform;
		Quaternion straight = wheel.localRotation;
		// At speed but before the first acceleration: no steering yet.
		pc.speed = 30;
		Host.Axis("Horizontal", 1);
		Host.Frames(20);
		// x is still 2 after 20 frames of full steering, and the wheel has not turned.
		Assert.Equal(2f, bus.position.x);
		Assert.Equal(straight, wheel.localRotation);
		// One frame of acceleration is enough; steering then works with the axis released.
		Host.Axis("Vertical", 1);
		Host.Frames(1);
		Host.Axis("Vertical", 0);
		Host.Frames(20);
		Assert.True(bus.position.x > 2.3f);
		Assert.InRange(bus.rotation.eulerAngles.y, 0.001f, 1f);
		Assert.NotEqual(straight, wheel.localRotation);
		Host.Axis("Horizontal", 0);
		Host.Call("ui", "switchCamera_Bn", null);
		Host.Tilt(-1);
		float x = bus.position.x;
		Host.Frames(20);
		Assert.True(pc.RearCamera.activeSelf);
		// A tilt of -1 shows as -5 in sideways_tltingale and steers the bus left.
		Assert.Equal(-5f, pc.sideways_tltingale);
		Assert.True(bus.position.x < x - 0.3f);

		// Held against a side at speed, the walls keep the bus on the road.
		foreach (int side in new[] { 1, -1 })
		{
			pc = Drive();
			Host.Axis("Vertical", 1);
			Host.Axis("Horizontal", side);
			// Checked every frame, so a single frame past a wall fails the test, not only the end
			// position.
			for (int i = 0; i < 600; i++)
			{
				Host.Frames(1);
				Assert.InRange(pc.transform.position.x, -13f, 13f);
			}
			// Both sides end 11.75 from the centre.
			Assert.Equal(11.75f, Math.Abs(pc.transform.position.x), 1);
		}
	}

	[Fact]
	public void Fuel_box_ahead_picked_up_adds_fuel_saves_the_count_and_comes_again()
	{
		playercontroller pc = Drive();
		Image bar = Find<Image>("fuel_bar");
		GameObject box = Find<fuelBox_generator>("fuelBox_generator").fbox[0];
		Assert.Equal(500f, box.transform.position.z);
		Assert.Contains(box.transform.position.x, Lanes);
		// Steered around, the bus at a wall and the box in the farthest lane: the cube behind the bus
		// takes the box away, and it comes again ahead.
		pc.transform.position = new Vector3(-11.75f, pc.transform.position.y, pc.transform.position.z);
		// 12 behind the bus and in the lane farthest from it, so the bus never touches the box.
		box.transform.position = new Vector3(6, 2.5f, pc.transform.position.z - 12);
		Host.Frames(1);
		Assert.True(box.activeSelf);
		// Recycled 250 to 575 ahead, with no pickup counted.
		Assert.InRange(box.transform.position.z, 250, 575);
		Assert.Equal(0f, ObscuredPrefs.GetFloat("TotalFuelPickup"));
		bar.fillAmount = 0.5f;
		OntoBus(box, pc);
		Host.Frames(2);
		// From a half-full bar, one box adds about 0.13 to 0.14.
		Assert.InRange(bar.fillAmount, 0.63f, 0.641f);
		Assert.Equal(1f, ObscuredPrefs.GetFloat("TotalFuelPickup"));
		Assert.True(pc.energyParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(pc.FuelPickParticle.GetComponent<ParticleSystem>().isPlaying);
		Assert.True(box.activeSelf);
		Assert.InRange(box.transform.position.z, 250, 575);
		bar.fillAmount = 0.95f;
		OntoBus(box, pc);
		Vector3 at = box.transform.position;
		Host.Frames(2);
		// Image clamps fillAmount to 0..1, so a full bar reads 1 whatever the box adds above 0.05.
		Assert.Equal(1f, bar.fillAmount);
		Assert.Equal(2f, ObscuredPrefs.GetFloat("TotalFuelPickup"));
		Assert.True(pc.FuelPickParticle.GetComponent<ParticleSystem>().isPlaying);
		// The pickup effect plays where the box was, read before the frames ran.
		Assert.Equal(at, pc.FuelPickParticle.transform.position);
	}

	[Fact]
	public void Fuel_use_follows_the_speed_band()
	{
		playercontroller pc = Drive();
		foreach ((float speed, float use) in new[] { (40f, 0.1f), (80f, 0.18f), (130f, 0.23f) })
		{
			pc.speed = speed;
			Host.Frames(1);
			// Read after one frame at each speed; fulecoms is a static on fuel.
			Assert.Equal(use, fuel.fulecoms);
		}
		Image bar = Find<Image>("fuel_bar");
		// 170 frames hold ten of fuel's use periods.
		pc.speed = 30;
		float start = bar.fillAmount;
		Host.Frames(170);
		float low = start - bar.fillAmount;
		pc.speed = 150;
		// Held so that the speed stays at 150 rather than falling back toward 30 during the 170
		// frames.
		Host.Axis("Vertical", 1);
		start = bar.fillAmount;
		Host.Frames(170);
		Assert.InRange((start - bar.fillAmount) / low, 2.2f, 2.4f);
	}

	[Fact]
	public void Fuel_low_text_blinks_and_empty_fuel_ends_the_run()
	{
		playercontroller pc = Drive();
		// Some distance driven: the game-over panel reads the best distance saved.
		pc.speed = 30;
		Image bar = Find<Image>("fuel_bar");
		GameObject low = Find<fuel>("fuel").fuel_text;
		Assert.False(low.activeSelf);
		bar.fillAmount = 0.25f;
		Host.Frames(1);
		Assert.True(low.activeSelf);
		// At a quarter full the warning shows with its renderer off, and 26 frames later the
		// renderer is on: it blinks.
		Assert.False(low.GetComponent<MeshRenderer>().enabled);
		Host.Frames(26);
		Assert.True(low.GetComponent<MeshRenderer>().enabled);
		Assert.False(playercontroller.isGameOver);
		bar.fillAmount = 0;
		// An empty bar ends the run within five frames and shows the game-over panel.
		Host.Frames(5);
		Assert.True(playercontroller.isGameOver);
		Assert.True(ui.button);
		Assert.True(pc.UI.back_ground.activeSelf);
	}

	[Fact]
	public void Traffic_spawned_ahead_in_four_lanes_moves_and_is_recycled()
	{
		Drive(traffic: true);
		Host.Frames(60);
		Aigenerator ai = Find<Aigenerator>("Aigenerator");
		NewAIGenerator standing = Find<NewAIGenerator>("NewAIGenerator");
		GameObject[] cars = ai.ailist.Concat(standing.clonegameObj).ToArray();
		// Five cars in all come from the moving and the standing generators after 60 frames.
		Assert.Equal(5, cars.Length);
		Assert.All(cars, c => Assert.True(c.activeSelf && Lanes.Contains(c.transform.position.x) && c.transform.position.z > 100));
		float z = cars[0].transform.position.z;
		Host.Frames(10);
		Assert.True(cars[0].transform.position.z > z);
		cars[0].SetActive(false);
		cars[3].SetActive(false);
		// With timebool set and 300 frames run, the two switched-off cars are back in lanes, 150
		// or more ahead.
		Aigenerator.timebool = true;
		Host.Frames(300);
		Assert.All(new[] { cars[0], cars[3] }, c => Assert.True(c.activeSelf && Lanes.Contains(c.transform.position.x) && c.transform.position.z >= 150));
	}

	[Fact]
	public void Traffic_slows_behind_another_changes_lane_and_counts_overtakes()
	{
		// Two cars of the standing traffic, placed by hand.
		Drive(traffic: true);
		GameObject.Find("Aigenerator").SetActive(false);
		NewAIGenerator standing = Find<NewAIGenerator>("NewAIGenerator");
		standing.enabled = false;
		GameObject back = standing.clonegameObj[0], front = standing.clonegameObj[1];
		back.transform.position = new Vector3(-6, 0, 100);
		front.transform.position = new Vector3(-6, 0, 107);
		back.SetActive(true);
		front.SetActive(true);
		Host.Frames(2);
		front.GetComponent<AIMovement>().AIspeed = 17;
		float speed = back.GetComponent<AIMovement>().AIspeed;
		Host.Frames(1);
		// Seven behind a car set to 17, the back car drops at least 1 below both its own speed and
		// 17, but not under 14.
		Assert.InRange(back.GetComponent<AIMovement>().AIspeed, 14f, Math.Min(speed, 17) - 1);
		front.transform.position = new Vector3(-6, 0, 200);
		back.transform.position = new Vector3(2, 0, 100);
		// With time set to 100, the front car moves one lane over to x -2 in about 30 frames and
		// ends exactly on it; the back car at x 2 stays put.
		front.GetComponent<lerp_sidewards>().time = 100;
		Host.Frames(10);
		Assert.True(front.GetComponent<lerp_sidewards>().sideways);
		Assert.InRange(front.transform.position.x, -5.9f, -2f);
		Host.Frames(20);
		Assert.False(front.GetComponent<lerp_sidewards>().sideways);
		Assert.Equal(-2f, front.transform.position.x);
		Assert.Equal(2f, back.transform.position.x);
		// Passing z -12 and then -40 behind the bus counts one overtake, saves CountVehicle and
		// switches the car off.
		back.transform.position = new Vector3(-6, 0, -12);
		Host.Frames(1);
		back.transform.position = new Vector3(-6, 0, -40);
		Host.Frames(1);
		Assert.False(back.activeSelf);
		Assert.Equal(1, Find<environmentloop>("backcollider").VehicleOvertook);
		Assert.Equal(1f, ObscuredPrefs.GetFloat("CountVehicle"));
	}

	[Fact]
	public void Crash_front_hit_damages_the_bus_and_the_second_ends_the_run()
	{
		playercontroller pc = Drive();
		// Some distance driven: the game-over panel reads the best distance saved.
		pc.speed = 30;
		Image damage = Find<Image>("damage_bar");
		GameObject car = CarAhead(pc, 12);
		Host.Frames(60);
		// One hit from a car 12 ahead at speed 30 sets met and cnt to 1 and drops the damage bar
		// to about 0.75. It also shows a half-visible glass crack and the second body texture,
		// vibrates, plays the hit sounds, saves one crash and removes the car.
		Assert.Equal(1, pc.met);
		Assert.Equal(0, Find<text_animation>("txtmesh").i);
		GameObject fire = pc.partical_effect.transform.GetChild(0).GetChild(1).gameObject;
		Assert.True(pc.partical_effect.activeSelf);
		Assert.False(fire.activeSelf);
		Assert.Equal(1, pc.cnt);
		Assert.InRange(damage.fillAmount, 0.74f, 0.75f);
		Assert.Equal(0.5f, pc.glass_crack.color.a);
		Assert.Same(pc.player_materialsTex[1], pc.bus_body.renderer.sharedMaterial.mainTexture);
		Assert.True(Logged("Handheld.Vibrate"));
		Assert.True(Soundmanager.instance.hitsound.isPlaying);
		Assert.True(Soundmanager.instance.HitVoice_sound.isPlaying);
		Assert.Equal(1f, ObscuredPrefs.GetFloat("TotalCrahCount"));
		Assert.False(car.activeSelf);
		Assert.False(playercontroller.isGameOver);
		// The second hit takes the bar to about 0.25, shows the fire child and ends the run.
		CarAhead(pc, 12);
		Host.Frames(100);
		Assert.Equal(2f, ObscuredPrefs.GetFloat("TotalCrahCount"));
		Assert.Equal(2, pc.met);
		Assert.True(fire.activeSelf);
		Assert.InRange(damage.fillAmount, 0.24f, 0.25f);
		Assert.Equal(0.75f, pc.glass_crack.color.a);
		Assert.Same(pc.player_materialsTex[2], pc.bus_body.renderer.sharedMaterial.mainTexture);
		Assert.True(playercontroller.isGameOver);
		Assert.True(ui.button);
		Assert.True(pc.UI.back_ground.activeSelf);
	}

	[Fact]
	public void Repair_box_comes_at_half_damage_and_undoes_a_crash()
	{
		playercontroller pc = Drive();
		repair_boxgenerator repair = Find<repair_boxgenerator>("repair_boxgenerator");
		Image damage = Find<Image>("damage_bar");
		CarAhead(pc, 7);
		Host.Frames(40);
		// One hit leaves the bar above half, so no repair box is made yet.
		Assert.Empty(repair.Repairbox_list);
		// As a further hit would leave it.
		damage.fillAmount = 0.5f;
		Host.Frames(1);
		// At half damage exactly one box is made, in a lane 250 to 575 ahead.
		GameObject box = Assert.Single(repair.Repairbox_list);
		Assert.True(box.activeSelf && Lanes.Contains(box.transform.position.x));
		Assert.InRange(box.transform.position.z, 250, 575);
		OntoBus(box, pc);
		Host.Frames(2);
		// The pickup undoes the hit at once: met, cnt, texture and glass return to their start,
		// and the bar then refills to 1 within 60 frames.
		Assert.Equal(0, pc.met);
		Assert.Equal(0, pc.cnt);
		Assert.Same(pc.player_materialsTex[0], pc.bus_body.renderer.sharedMaterial.mainTexture);
		Assert.Equal(0f, pc.glass_crack.color.a);
		Host.Frames(60);
		Assert.Equal(1f, damage.fillAmount);
		Assert.False(box.activeSelf);
	}

	[Fact]
	public void Road_stretches_recycled_ahead_and_the_road_bends()
	{
		playercontroller pc = Drive();
		// A seed whose first pick bends the road.
		UnityEngine.Random.seed = 1;
		EnvironmentGenerate road = Find<EnvironmentGenerate>("EnvironmentGenerator");
		GameObject start = GameObject.Find("road_start");
		Assert.Equal(new[] { 300f }, road.CurrentPrefab.Where(s => s.activeSelf).Select(s => s.transform.position.z));
		// A road piece under the bus at every frame.
		Transform[] pieces = road.CurrentPrefab.Append(start).SelectMany(s => Enumerable.Range(0, s.transform.childCount).Select(s.transform.GetChild)).ToArray();
		void Ride(int frames)
		{
			for (int i = 0; i < frames; i++)
			{
				Host.Frames(1);
				Assert.Contains(pieces, p => p.gameObject.activeInHierarchy && Math.Abs(p.position.z - pc.transform.position.z) <= 25);
			}
		}
		pc.speed = 150;
		Host.Axis("Vertical", 1);
		Ride(70);
		Assert.True(start.activeSelf);
		// After 70 frames at 150, a second stretch is active at 600, ahead of the one at 300,
		// while road_start is still on.
		Assert.Equal(new[] { 300f, 600f }, road.CurrentPrefab.Where(s => s.activeSelf).Select(s => s.transform.position.z).OrderBy(z => z));
		Ride(150);
		Assert.False(start.activeSelf);
		// Later road_start is switched off and kept in fineshedprefab.
		Assert.Contains(start, road.fineshedprefab);
		Vector4 bend = Find<EnvironmentBender>("EnvironmentGenerator").environmentAlphaMaterials[0].GetVector("_QOffset");
		// The bend shows in the _QOffset vector of the first alpha material, with x between 3.8
		// and 4 in size either way.
		Assert.InRange(Math.Abs(bend.x), 3.8f, 4f);
		Ride(1200);
		// With the stretches recycled, 1200 more frames carry the bus past z 2000 with road under
		// it in every frame.
		Assert.True(pc.transform.position.z > 2000);
	}
}
