/*
 * Counts a five-second timer down each frame, splits it into minutes and seconds, and clamps both
 * to zero and sets stop once time runs out.
 */
using UnityEngine;

public class Countdown : MonoBehaviour {
	private float minutes;
	private float seconds;
	private float timeLeft = 5.0f;
	public bool stop = true;
	
	// Update is called once per frame
	void Update ()
	{
		timeLeft -= Time.deltaTime;
		
		minutes = Mathf.Floor(timeLeft / 60f);		
		seconds = timeLeft % 60;
		
		if (seconds > 59)
			seconds = 59;

		if (minutes < 0)
		{
			stop = true;
			minutes = 0;
			seconds = 00;
		}
	}
}
