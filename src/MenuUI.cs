/*
 * Menu-screen buttons that load the "menu" scene and play a click sound; Escape does the same on
 * the "about" scene but plays no sound.
 */
using UnityEngine;

public class MenuUI : MonoBehaviour
{
	
    Soundmanager sound_manager;
	
    void Awake ()
    {
        // An object tagged "soundManager" with a Soundmanager component must exist when this
        // wakes, or the lookup here has nothing to return.
        sound_manager = GameObject.FindGameObjectWithTag ("soundManager").GetComponent<Soundmanager> ();
    }
	
	
	
    public void About_btn ()
    {
        Application.LoadLevel ("menu");
        sound_manager.ButtonSund ();
    }
	
    public void help_back ()
    {
        Application.LoadLevel ("menu");
        sound_manager.ButtonSund ();
    }
	
    // Update is called once per frame
    void Update ()
    {
		if (Application.loadedLevelName == "about") 
		{
			if (Input.GetKeyDown (KeyCode.Escape))
			{
				Application.LoadLevel ("menu");
			}	
		}
    }
}
