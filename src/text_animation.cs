/*
 * Shows a +100 text for one second each time textmesh_enable raises timebool. It adds 100 to i
 * once per showing, then lowers the flag, hides the text and resets the timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class text_animation : MonoBehaviour {
	public int i;
	const int bonus = 100;
	Text bonus_text;
	bool shown;
	float time;

	void Start()
	{
		bonus_text = GetComponent<Text>();
		bonus_text.enabled = false;
	}

	void Update()
	{
		if (textmesh_enable.timebool)
		{
			if (!shown)
			{
				i += bonus;
				bonus_text.text = "+" + bonus;
				bonus_text.enabled = true;
				shown = true;
			}
			time += Time.deltaTime;
			if (time >= 1f)
			{
				textmesh_enable.timebool = false;
			}
		}

		if (!textmesh_enable.timebool && shown)
		{
			bonus_text.enabled = false;
			shown = false;
			time = 0;
		}
	}
}
