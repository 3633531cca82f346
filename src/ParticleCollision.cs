/*
 * Caches the LevelManager component of the scene object named LevelManager when the behaviour
 * starts.
 */
using UnityEngine;

public class ParticleCollision : MonoBehaviour {
    private LevelManager lm_Script;
    // Use this for initialization
    void Start () {
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }	
}
