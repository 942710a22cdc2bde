using UnityEngine;

public class LeaderBoard_script : MonoBehaviour
{
	
    // Use this for initialization
    void Start ()
    {
	
    }
	
    // Update is called once per frame
    void Update ()
    {
		if (Application.loadedLevelName == "leaderBoard") 
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				Application.LoadLevel ("menu");
			}	
		}
    }
	
    public void Back_button ()
    {
	
		Application.LoadLevel ("menu");
		}	
	}
