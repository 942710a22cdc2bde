/*
 * Turns each raise of the static crack flag into one half-second shake, then clears the flag.
 */
using UnityEngine;

public class camera_effects : MonoBehaviour {
	public static bool crack = false;
	CameraShake shake;

	void Start()
	{
		shake = GetComponent<CameraShake>();
	}

	void Update()
	{
		if (crack)
		{
			shake.shakeDuration = 0.5f;
			crack = false;
		}
	}
}
