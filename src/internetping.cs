/*
 * Checks for network access at startup: Awake requests a web page, a coroutine waits for it, and
 * the result goes into the static connectionStatus.
 */
using UnityEngine;
using System.Collections;

public class internetping : MonoBehaviour {
    WWW url_Ping;
    public static int AllowCount;
    public static bool AllowFlag = false;
    public static bool connectionStatus;

    public GameObject Noin_text;


    void Awake()
    {
        Noin_text.SetActive(false);
        url_Ping = new WWW("http://www.gamestudio.example/");
        StartCoroutine(waitPing(url_Ping));
        
    }

    IEnumerator waitPing(WWW url_Ping)
    {
        yield return url_Ping;

       
        // Any request error counts as offline and shows Noin_text.
        if (url_Ping.error != null)
        {
            connectionStatus = false;
            Noin_text.SetActive(true);
            Debug.Log("No-Internet");
        }
        else
        {

            connectionStatus = true;
            Debug.Log("GOOGLE+");

        }
    }


}
