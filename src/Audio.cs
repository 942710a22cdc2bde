/*
 * Plays background music by putting a random clip from tracks on the attached AudioSource at start
 * and again whenever it stops. The same track can repeat, and tracks needs at least one clip.
 */
using UnityEngine;

public class Audio : MonoBehaviour {
	public AudioClip[] tracks;
	public  AudioSource As;

    private bool  pause;
	// Use this for initialization
	void Awake () {
		As=gameObject.transform.GetComponent<AudioSource>();
	}

	void  Start () { 
        PlaynextTrack();
	}
	
	// Update is called once per frame
	void Update () {
	if(!As.isPlaying){

		PlaynextTrack();

	}
	
	}
		void PlaynextTrack(){

		As.clip=tracks[Random.Range(0,tracks.Length)];

		As.Play();

	}
	
}
