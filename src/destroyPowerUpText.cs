using UnityEngine;

public class destroyPowerUpText : MonoBehaviour 
{
    Animation textAnimation;

	// Use this for initialization
	void Start () {
        textAnimation = GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () {
	    // The text object lives only as long as its Animation is playing.
	    if (textAnimation.isPlaying == false)
        {
            Destroy(this.gameObject);
        }
	}
}
