/*
 * Each frame adds blinkStep to blinkProgress and lerps the text colour between startColor and
 * endColor. Once progress leaves 0 to 1 the step's sign flips, so the colour ping-pongs. With step
 * 0.02, one sweep takes about 50 frames.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextFlicker : MonoBehaviour
{

	[Header ("Blink Settings")]
	public float blinkDurationSecs = 0.1f;
	public float blinkStep = 0.02f;

	float blinkProgress;
	public Color startColor;
	public Color endColor;
	private Text blinkingText;

	// Use this for initialization
	void Start ()
	{

		blinkingText = gameObject.GetComponent<Text> ();

	}
	
	// Update is called once per frame
	void Update ()
	{
		if (blinkProgress > 1f || blinkProgress < 0f) {
			blinkStep *= -1f;
		}

		blinkProgress += blinkStep;
		blinkingText.color = Color.Lerp (startColor, endColor, blinkProgress);
	}
}
