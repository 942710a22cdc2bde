using UnityEngine;

public class Constants : MonoBehaviour {

    public static readonly string playerCash_SpeedBusRacer = "playerCash_SpeedBusRacer";
    public static readonly string playerHighScore = "PlayerHighScore_SpeedBusRacer";
    public static readonly string playerBestDistance = "PlayerBestDistance_SpeedBusRacer";

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
