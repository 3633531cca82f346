using UnityEngine;

public class audioDestroy : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    // With sound effects off, this one-shot sound object removes itself before it plays.
	    if (GameObject.Find("LevelManager").GetComponent<LevelManager>().disableAudio)
	        Destroy(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // The object is destroyed as soon as its clip stops.
	    if(!GetComponent<AudioSource>().isPlaying)
	        Destroy(this.gameObject);
	}
}
