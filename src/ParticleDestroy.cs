/*
 * Destroys a particle effect's object once its particle system stops playing, and stops its audio
 * at start when the level manager has audio disabled.
 */
using UnityEngine;

public class ParticleDestroy : MonoBehaviour {
    private ParticleSystem ps_particle;
    private AudioSource audio;
    // Use this for initialization
    void Start () {
        // Searches this object first and then its children, so the first system found decides when
        // the whole object is destroyed.
        ps_particle = GetComponentInChildren<ParticleSystem>();
        audio = GetComponent<AudioSource>();

        if (GameObject.Find("LevelManager").GetComponent<LevelManager>().disableAudio)
        {
            if (GetComponent<AudioSource>())
            {
                GetComponent<AudioSource>().Stop();
            }
        }
	}
	// Called once per frame after Update
	void LateUpdate () {
        if (audio == null)
        {
            if (!ps_particle.isPlaying)
            {
                Destroy(gameObject);
            }
        }
        else
        {
            if (!ps_particle.isPlaying)
            {
                Destroy(gameObject);
            }
        }
	}
}
