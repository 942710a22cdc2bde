/*
 * Keeps the player's cash in the static Totalcash. Start loads it from an ObscuredPrefs string
 * whose key and value are both TripleDES-encrypted, using 100 when no value is stored. Update
 * shows the current total in cash_t.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class playerCash_script : MonoBehaviour {

	public static int Totalcash;
	public static int ThisGameCash;
	public Text cash_t;
	// Use this for initialization
	void Awake()
	{
		ThisGameCash = 0;
	}
	void Start () 
	{
		string cashKey = TripleDESEncryptor.Encrypt ("Cash", true);
				
		if (ObscuredPrefs.GetString (cashKey) == null || ObscuredPrefs.GetString (cashKey) == string.Empty)
		{
			Totalcash = 100;
		}
		else 
		{
			// int.Parse throws if the decrypted text is not a whole number.
			Totalcash = int.Parse(TripleDESEncryptor.Decrypt( ObscuredPrefs.GetString(cashKey), true ));
		}

		// ThisGameCash records the total at load; Awake cleared it to 0 before this.
		ThisGameCash = Totalcash;
	}
	
	// Update is called once per frame
	void Update () 
	{
		cash_t.text = "" + Totalcash;
	}

	void onDisable()
	{
	}
}
