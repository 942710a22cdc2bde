/*
 * Shows today's top ten scores. Start opens the request. Update starts waitForBoard every frame,
 * and each run waits for the same request, then parses the JSON list. Parsing keeps the first ten
 * entries and masks phone numbers, then sets Display_ so the next Update copies the values into
 * the Text arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;


public class ToDayScore : MonoBehaviour 
{
	public Text[] UserName;
	public Text[] PhoneNo;
	public Text[] Score;

	private string[] userName= new string[10];
	private string[] phNo= new string[10];
	private string[] score= new string[10];

	WWW urlTodayDay;
	Dictionary<string,object> entry;
	bool Display_ = false;
	char[] phArray;
	// Use this for initialization
	void Start () 
	{
		urlTodayDay = new WWW ("http://zenmelio.example/advanced/frontend/web/index.php?r=webservice/todaytopscore&gamecode=sb");
	}

	public IEnumerator waitForBoard(WWW urlTodayDay)
	{
		yield return urlTodayDay;
		if (urlTodayDay.error != null) 
		{
			print("No Internet");
			Debug.Log(urlTodayDay.error);
		} 
		else 
		{
			List<object> entries = MiniJSON.Json.Deserialize(urlTodayDay.text) as List<object>;
			int Rank = 0;
			entry = null;

			// Entries past the tenth are skipped by the Rank check.
			foreach(object item in entries)
			{
				
				if(Rank<10)
				{
					entry = item as Dictionary<string, object>;

					userName[Rank] = entry["username"].ToString();
					phNo[Rank] = entry["mobilenumber"].ToString();
					score[Rank] = entry["score"].ToString();
					
					phArray = phNo[Rank].ToCharArray();
					
					for (int i=0;i< phArray.Length;i++)
					{
						// Keeps the first two and last two characters, so "12345678" becomes
						// "12xxxx78".
						if(i==0 || i== 1 || i== phArray.Length-2 || i== phArray.Length-1)
						{
							phArray[i]= phArray[i];
						}
						else
						{
							phArray[i] = 'x';
						}
					}

					
					phNo[Rank] = new string(phArray);
					
					Rank++;
					
				}
				
			}
			
			Display_ = true;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		StartCoroutine (waitForBoard (urlTodayDay));

		if (Display_) 
		{
			// Writes all ten rows, so each Text array needs at least ten elements.
			for (int i=0; i<10; i++) 
			{
				UserName[i].text = userName[i];
				PhoneNo[i].text = phNo[i];
				Score[i].text = score[i];
			}

			Display_ = false;
		}

	}
}
