/*
 * Collects a player name and phone number through on-screen keyboards and hands them to
 * SubmitScore. InputPlayer_name or PhoneNum_name opens one keyboard and sets the flag that makes
 * Update poll only that keyboard. When that keyboard reports done, its text, cut to 10 characters,
 * goes into SubmitScore's static fields and the matching label. Update also calls sc.submitDetails
 * once when both labels are filled, shows the decrypted game-over score, and hides the warning
 * object after 0.75 seconds. Submit checks the same lengths before loading the leaderboard scene,
 * and otherwise shows the warning.
 */
using UnityEngine;

using UnityEngine.UI;


public class touch_script : MonoBehaviour {

	private bool keyboardInput;
	private bool numberkeyboardInput;

	private TouchScreenKeyboard keyboard_UserName;
	private TouchScreenKeyboard keyboard_PhoneNo;

	public Text player_txt;
	public Text phone_txt;
	public Text player_score;

	public SubmitScore sc;

	public GameObject EnterValid_gameObj;
	/// <summary>
	/// Seconds the warning object has been visible; Update resets this to 0 when it hides the
	/// warning.
	/// </summary>
	private float Times;
	/// <summary>
	/// Stops Update from calling submitDetails on every frame once the form is filled; Submit
	/// clears it again.
	/// </summary>
	public bool once;


	void Start()
	{
		keyboardInput = false;
		numberkeyboardInput = false;

		EnterValid_gameObj.SetActive(false);
	}

	void Update () {
		// A name of at least 1 character and a phone label of at least 10, such as "Sam" and a
		// 10-digit number, trigger one submitDetails call.
		if (player_txt.text.Length >= 1 && phone_txt.text.Length >= 10 && !once)
		{
			sc.submitDetails ();
			once = true;
		}

		if (EnterValid_gameObj.activeInHierarchy) {
			Times = Times + Time.deltaTime;
			if (Times > 0.75f) {
				EnterValid_gameObj.SetActive (false);
				Times = 0;
			}
		}


		// Runs every frame, so the score label always matches distance_display.gameover_score.
		player_score.text = TripleDESEncryptor.Decrypt(distance_display.gameover_score,true);

		if (keyboardInput && !numberkeyboardInput)
		{
			if (keyboard_UserName.done)
			{
				if (keyboard_UserName.text.Length == 0)
				{
					SubmitScore.player_Name = string.Empty;
				}
				else if (keyboard_UserName.text.Length > 10)
				{
					SubmitScore.player_Name = keyboard_UserName.text.Substring(0, 10);
				}
				else
				{
					SubmitScore.player_Name = keyboard_UserName.text;
				}

				player_txt.text = SubmitScore.player_Name;
				
				keyboardInput = false;
			}	
			
		}

		if (numberkeyboardInput && !keyboardInput) {
			// Caps the text while it is still being typed, so 12 typed digits become the first 10.
			if (keyboard_PhoneNo.text.Length >= 10) {
				keyboard_PhoneNo.text = keyboard_PhoneNo.text.Substring (0, 10);
			}

			if (keyboard_PhoneNo.done) {
				if (keyboard_PhoneNo.text.Length == 0) {
					SubmitScore.player_PhoneNo = string.Empty;
				} else if (keyboard_PhoneNo.text.Length > 10) {
					SubmitScore.player_PhoneNo = keyboard_PhoneNo.text.Substring (0, 10);
				} else {
					SubmitScore.player_PhoneNo = keyboard_PhoneNo.text;
				}

				phone_txt.text = SubmitScore.player_PhoneNo;

				numberkeyboardInput = false;
			}
		}	
	}
	
	/// <summary>
	/// Clears the phone flag, so the phone keyboard stops being polled while the name keyboard is
	/// open.
	/// </summary>
	public void InputPlayer_name()
	{		
		keyboard_UserName = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.Default);
		keyboardInput = true;
		numberkeyboardInput = false;
	}
	
	public void PhoneNum_name()
	{
		keyboard_PhoneNo = TouchScreenKeyboard.Open(string.Empty, TouchScreenKeyboardType.NamePhonePad);	
		numberkeyboardInput = true;
		keyboardInput = false;
	}

	public void Submit () {

		// Same length rule as the automatic submit in Update; on success it clears both labels and
		// once so the form starts empty.
		if (player_txt.text.Length >= 1 && phone_txt.text.Length >= 10) {
			SubmitScore.player_Name = player_txt.text;
			SubmitScore.player_PhoneNo = phone_txt.text;			
			Application.LoadLevel ("leaderBoard");
			player_txt.text = string.Empty;
			phone_txt.text = string.Empty;
			once = false;
		}
		else
		{
			Debug.Log("PleaseEnter");
			EnterValid_gameObj.SetActive (true);
		}
	}
}
