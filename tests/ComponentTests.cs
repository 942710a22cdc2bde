/*
 * Puts single components on bare objects built in code, or opens a scene, then steps frames. It
 * covers the ad sample screen and its plugin calls, the two encryptors and cash saved through
 * them, and small UI and camera animations. It also covers mouse dragging, a rigidbody's spin, car
 * wheels, a road raycast and label, and the menu camera's fit to different screen shapes.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : GameTest
{
	/// <summary>
	/// Makes a new object at the given position with one component of type T; the caller sets the
	/// component's other fields.
	/// </summary>
	static T Add<T>(string name, float x = 0, float y = 0, float z = 0) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, y, z);
		return go.AddComponent<T>();
	}

	[Fact]
	public void AdTestScreen_loads_caches_shows_pauses_and_quits()
	{
		AndroidVMAXUnitySampleApp.BILLBOARD_ZONE = "board1";
		AndroidVMAXUnitySampleApp.BANNER_ZONE = "banner1";
		Host.Load("AndroidVMAXUnitySampleApp");
		Host.Frames(1);
		Host.Gui("Load Ad");
		Host.Frames(1);
		Assert.True(Logged("VservPlugin: loadAd zone board1 type 1"));
		Assert.True(Logged("adViewDidLoadAd"));
		Host.Gui("Banner");
		Host.Frames(1);
		// Changed after Banner is pressed, yet the later showAd line names banner2, so the zone is
		// read when the ad is shown.
		AndroidVMAXUnitySampleApp.BANNER_ZONE = "banner2";
		Host.Frames(1);
		Host.Gui("Cache Ad + Show Ad");
		Host.Frames(1);
		Assert.True(Logged("banner ad cached called"));
		Assert.True(Logged("VservPlugin: showAd zone banner2 type 0 position 8 refresh False timeout 50"));
		// Losing and then regaining focus pause and resume the ad refresh.
		Host.Focus(false);
		Host.Focus(true);
		Assert.True(Logged("VservPlugin: pauseRefresh"));
		Assert.True(Logged("VservPlugin: resumeRefresh"));
		new RewardVideo("coins").setPrePopupEnabled(true);
		new Offerwall("gems");
		Assert.True(Logged("AndroidJavaObject com.vmax.unity.plugin.android.RewardVideoPlugin.setPrePopupEnabled(True)"));
		Assert.True(Logged("AndroidJavaObject com.vmax.unity.plugin.android.OfferwallPlugin(gems)"));
		Host.Key(KeyCode.Escape);
		Host.Frames(1);
		Assert.True(Host.Quit);
	}

	[Fact]
	public void Encryptors_round_trip_and_saved_cash_reads_back()
	{
		// Equal output for equal input: this encryption is deterministic.
		Assert.Equal(DataEncryptor.Encrypt("cash 42"), DataEncryptor.Encrypt("cash 42"));
		Assert.Equal("cash 42", DataEncryptor.Decrypt(DataEncryptor.Encrypt("cash 42")));
		Assert.Equal("3000", TripleDESEncryptor.Decrypt(TripleDESEncryptor.Encrypt("3000", true), true));
		// Both key and value are encrypted, so the saved cash sits under the encrypted form of
		// "Cash".
		ObscuredPrefs.SetString(TripleDESEncryptor.Encrypt("Cash", true), TripleDESEncryptor.Encrypt("3000", true));
		Open("shop");
		Find<movement>("movement").i = 2;
		Host.Frames(1);
		Host.Call("movement", "Buy_Btn", null);
		// Reloads saved data from the file before the shop loads again, so the 500 shown comes
		// from what the purchase wrote out.
		PlayerPrefs.Reload();
		Host.Load("shop");
		Host.Frames(1);
		Assert.Equal("500", Text("cash"));
	}

	[Fact]
	public void TextFlicker_ButtonScaleAnim_CameraButtonHighlight_CameraShake_Countdown()
	{
		Text text = Add<Text>("flicker");
		TextFlicker flicker = text.gameObject.AddComponent<TextFlicker>();
		flicker.startColor = Color.black;
		flicker.endColor = Color.white;
		Transform button = Add<ButtonScaleAnim>("button").transform;
		Transform highlight = Add<CameraButtonHighlight>("highlight").transform;
		CameraShake shake = Add<CameraShake>("shake", 1, 2, 3);
		shake.shakeDuration = 0.1f;
		Countdown countdown = Add<Countdown>("countdown");
		countdown.stop = false;
		Host.Frames(1);
		Assert.NotEqual(new Vector3(1, 2, 3), shake.transform.position);
		Host.Frames(9);
		Assert.Equal(0.2f, text.color.r, 2);
		Assert.Equal(0.99f, button.localScale.x, 3);
		Assert.InRange(highlight.localScale.x, 0.94f, 0.951f);
		Assert.Equal(new Vector3(1, 2, 3), shake.transform.position);
		Assert.False(countdown.stop);
		// Taken before the tutorial flag is set; after it the highlight stops pulsing and keeps
		// this scale.
		float pulse = highlight.localScale.x;
		ObscuredPrefs.SetInt("speed_bus_camera_tut", 1);
		Host.Frames(50);
		Assert.InRange(text.color.r, 0.75f, 0.9f);
		Assert.Equal(0.96f, button.localScale.x, 2);
		Assert.Equal(pulse, highlight.localScale.x);
		// The countdown is stopped after 255 frames in all, where after 10 it was not.
		Host.Frames(195);
		Assert.True(countdown.stop);
	}

	[Fact]
	public void DragTransform_follows_the_mouse_while_held()
	{
		Screen.width = 1280;
		Screen.height = 720;
		Add<Camera>("camera").tag = "MainCamera";
		Transform box = Add<BoxCollider>("box", 0, 0, 10).transform;
		box.gameObject.AddComponent<DragTransform>();
		Host.Mouse(640, 360, true);
		Host.Frames(1);
		Host.Mouse(740, 360, true);
		Host.Frames(1);
		// A 100-pixel drag to the right, with the box 10 units in front of the camera, moves it to
		// x 1.604.
		Assert.Equal(1.604f, box.position.x, 3);
		Host.Mouse(740, 360, false);
		Host.Frames(1);
		Host.Mouse(540, 360, false);
		Host.Frames(1);
		// Once released, the box ignores the mouse: it stays at depth 10 and does not follow it
		// back left.
		Assert.Equal(10, box.position.z, 3);
		Assert.True(box.position.x > 1);
	}

	[Fact]
	public void AddingRotation_newplayercontroller_RayCaster_txt_script()
	{
		Rigidbody body = Add<Rigidbody>("body");
		body.gameObject.AddComponent<AddingRotation>();
		newplayercontroller car = Add<newplayercontroller>("car");
		GameObject[] wheels = { new GameObject("fl"), new GameObject("fr"), new GameObject("bl"), new GameObject("br") };
		car.front_left = wheels[0]; car.front_right = wheels[1]; car.back_left = wheels[2]; car.back_right = wheels[3];
		car.maxspeed = 10;
		car.acceleration = 0.5f;
		GameObject ground = new GameObject("ground");
		BoxCollider tile = Add<BoxCollider>("tile");
		tile.size = new Vector3(10, 1, 10);
		tile.transform.SetParent(ground.transform);
		tile.tag = "road";
		RayCaster ray = Add<RayCaster>("ray", 0, 5, 0);
		ray.statobj = ray.gameObject;
		GameObject player = new GameObject("player");
		player.tag = "Player";
		player.transform.position = new Vector3(0, 0, 100);
		Transform label = Add<txt_script>("label").transform;
		Host.Axis("Horizontal", 1);
		Host.Axis("Vertical", 1);
		Host.Frames(2);
		float spin = body.angularVelocity.y;
		Host.Frames(2);
		Assert.True(spin > 0 && body.angularVelocity.y > spin);
		foreach (GameObject wheel in wheels)
			Assert.True(wheel.transform.position.z > 0);
		// The ray starts 5 above the road tile, and currentobj is expected to be the tile's
		// parent, ground, not the tile itself.
		Assert.Same(ground, ray.currentobj);
		Assert.Equal(new Vector3(0.22f, -7.43f, 168), label.position);
		car.turning = 1;
		Host.Frames(4);
		float turned = wheels[0].transform.eulerAngles.y;
		Time.timeScale = 0.5f;
		Host.Frames(8);
		// Four frames at time scale 1, then eight at 0.5, count as eight full frames, so the
		// wheel's angle doubles.
		Assert.Equal(2 * turned, wheels[0].transform.eulerAngles.y, 3);
	}

	[Fact]
	public void Menu_camera_aspect_letterbox_and_pillarbox()
	{
		Screen.width = 1024;
		Screen.height = 768;
		Open("menu");
		Assert.Equal(1.6f, Camera.main.aspect);
		Assert.Equal(0.75f, Camera.main.rect.height, 3);
		Assert.Equal(0.125f, Camera.main.rect.y, 3);
		Screen.width = 1440;
		Screen.height = 720;
		Host.Load("menu");
		Host.Frames(1);
		// A 2:1 screen against a 16:9 view gives width 1.778 / 2 = 0.889 and side bars of (1 −
		// 0.889) / 2 = 0.056. The 4:3 case above gives height 1.333 / 1.778 = 0.75 and y 0.125 the
		// same way.
		Assert.Equal(0.889f, Camera.main.rect.width, 3);
		Assert.Equal(0.056f, Camera.main.rect.x, 3);
		Screen.width = 1280;
		Screen.height = 720;
	}
}
