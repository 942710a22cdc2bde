/*
 * Runs the score submission screen after a game. Start decrypts the final score from
 * distance_display.gameover_score, then re-encrypts it for sending. Update mirrors static flags
 * onto the no-internet, no-text and name-entry objects every frame. submitDetails sends the player
 * name, phone number and both score forms, then shows the leaderboard. Without a connection it
 * clears the entry flags and hides the inputs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Security.Cryptography;

public class SubmitScore : MonoBehaviour {

	public GameObject gameOverParent, userNameParent, finalLeaderboardPArent, noInternetObj;

	public static bool	ENTER_PLAYERNAME = false,	
						notextin  		 = false,
						boolinternet 	 = false,
						submitbool;

	private static WWW url_Submission;
	internetping checkingInternetObj;

	public static bool		SUBMIT_SCORE;
	public static string 	player_Name , 
							player_PhoneNo;

	public GameObject 	nameInputbox ,
						phoneInputbox,
						notext,
						TQ;

	public string UserName;
	public string Password;

	touch_script ts;
	int playerScore;
	string encryptedPlayerScore;
	// Use this for initialization
	void Start () 
	{
		ENTER_PLAYERNAME = false;
		submitbool = true;
		player_Name = string.Empty;
		player_PhoneNo = string.Empty;
		checkingInternetObj = transform.GetComponent<internetping>();

		notext.SetActive (false);
		noInternetObj.SetActive (false);
		boolinternet = true;

		// int.Parse throws if the decrypted text is not an integer.
		playerScore = int.Parse (TripleDESEncryptor.Decrypt (distance_display.gameover_score, true));
		encryptedPlayerScore = TripleDESEncryptor.Encrypt (playerScore.ToString (), true);
		// An unescaped '+' in a query string is read as a space, so every '+' is percent-encoded.
		encryptedPlayerScore = encryptedPlayerScore.Replace ("+", "%2B");

	}
	
	// Update is called once per frame
	void Update () {
		if (boolinternet) 
		{
			noInternetObj.SetActive (false);
		}
		else
		{
			noInternetObj.SetActive (true);
		}

		if (notextin) 
		{
			notext.SetActive (true);
		} 
		else 
		{
			notext.SetActive (false);
		}

		if (submitbool) 
		{
			userNameParent.SetActive (true);
		} 
		else 
		{
			userNameParent.SetActive(false);
		}
	}

	public void submitDetails()
	{
		Debug.Log ("SUBMITED TO SERVER");
		// Only carrier data or local network counts as online; NotReachable goes to the else
		// branch.
		if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork ||
				Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork) 
				{
						Debug.Log ("Player Name:" + player_Name);
						Debug.Log (internetping.connectionStatus);
						Debug.Log("Phone No:"+player_PhoneNo);
						WWWForm form = new WWWForm ();
						form.AddField ("user", UserName);
						form.AddField ("password", Password);
						Hashtable headers = form.headers;
						byte[] rawData = form.data;
						string authorization = UserName + ":" + Password;
						// Basic authentication: Base64 of the ASCII text "user:password", set on
						// the form's own header table.
						headers ["Authorization"] = "Basic " + System.Convert.ToBase64String (
				System.Text.Encoding.ASCII.GetBytes (authorization));
						// Passing form data makes this a POST, with the score details carried in
						// the query string.
						url_Submission = new WWW ("http://zenmelio.example/advanced/frontend/web/index.php?r=webservice/submittodayscore&username=" + player_Name + "&mobilenumber=" + player_PhoneNo + "&gamecode=sb&score=" + playerScore + "&encryptedscore=" + encryptedPlayerScore + "&carrier=", rawData, headers);
						Debug.Log ("Submission URL " + url_Submission);
						StartCoroutine (WaitForRequest (url_Submission));
			// The UI switches at once, without waiting for the server reply.
			TQ.SetActive (false);
			finalLeaderboardPArent.SetActive (true);
		} 
		else 
		{
			ENTER_PLAYERNAME = false;
			SUBMIT_SCORE = false;
			boolinternet = false;
			nameInputbox.SetActive(false);
			phoneInputbox.SetActive(false);
		}

	}





	IEnumerator WaitForRequest(WWW www)
	{
		// Resumes after the request finishes; the result is only logged.
		yield return www;
			
		if (www.error == null) 
		{
			Debug.Log ("WWW OK:" + www.data);
		} 
		else 
		{
			Debug.Log ("WWW Error:" + www.error);
		}
	}
}
