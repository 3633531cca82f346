/*
 * During play, spawns a fireball at the PC's position with a random z rotation whenever
 * LevelManager's score differs from checkScore, the last score reacted to.
 */
using UnityEngine;

public class FireSkinPower : MonoBehaviour
{
    public GameObject fireBall;
    GameObject PC;
    Vector3 spawnRot;

    LevelManager lm_Script;
    GameManager gameManagerScript;
    float checkScore;
	// Use this for initialization
	void Start ()
	{
	    PC = GameObject.Find("PC");
	    lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
        checkScore = 0;
	}
	
	// Update is called once per frame
	void Update () {
        if (gameManagerScript.GameState == "InGame")
        {
            // Several score changes between frames still yield a single fireball. Because
            // checkScore starts at 0, a nonzero score on the first InGame frame spawns one at
            // once.
            if (checkScore != lm_Script.score)
            {
                FireBalls();
            }
        }
	
	}

    void FireBalls()
    {
        var spawn = Instantiate(fireBall, PC.transform.position, PC.transform.rotation) as GameObject;

        spawnRot = spawn.transform.rotation.eulerAngles;
        spawnRot.z = RandRotation();
        spawn.transform.eulerAngles = spawnRot;

        checkScore = lm_Script.score;
    }

    float RandRotation()
    {
        // The integer overload excludes the upper bound, so this returns whole degrees from 0 to
        // 359.
        return Random.Range(0, 360);
    }

}
