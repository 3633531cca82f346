/*
 * Pauses this object's AudioSource while LevelManager reports an active bomb, and plays it again
 * otherwise.
 */
using UnityEngine;

public class MainTrackFade : MonoBehaviour
{
    BombRadiusMove bombScript;
    AudioSource cameraAudioSource;
    LevelManager lm_Script;
	// Use this for initialization
	void Start ()
	{
	    lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	    cameraAudioSource = GetComponent<AudioSource>();
	}
	
	// Update is called once per frame
	void Update () {
	    if (lm_Script.bombActive)
	    {
            cameraAudioSource.Pause();
	    }
	    else
	    {
	        // The isPlaying check stops Play from being called again on every frame while the
	        // track is already running.
	        if(!cameraAudioSource.isPlaying)
                cameraAudioSource.Play();
	    }
	}
}
