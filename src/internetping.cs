using UnityEngine;
using System.Collections;

public class internetping : MonoBehaviour {
    WWW url_Submission;
    public static int AllowCount;
    public static bool AllowFlag = false;
    public static bool connectionStatus;

    public GameObject Noin_text;


    void Awake()
    {
        Noin_text.SetActive(false);
        url_Submission = new WWW("http://www.gamestudio.example/");
        StartCoroutine(waitSubmission(url_Submission));
        
    }

    IEnumerator waitSubmission(WWW url_Submission)
    {
        yield return url_Submission;

       
        if (url_Submission.error != null)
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
