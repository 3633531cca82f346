/*
 * Removes this particle effect object once its ParticleSystem stops playing, or once the
 * GameManager on the LevelManager object reports a GameState other than "InGame"; both checks run
 * every frame.
 */
using UnityEngine;

public class destroyPcParticle : MonoBehaviour 
{
    ParticleSystem particle;
    GameManager gameManagerScript;

	// Use this for initialization
	void Start () {
        particle = GetComponent<ParticleSystem>();
        gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
        
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (particle.isPlaying == false)
        {
            Destroy(this.gameObject);
        }

        if (gameManagerScript.GameState != "InGame")
        {
            Destroy(this.gameObject);
        }
	}
}
