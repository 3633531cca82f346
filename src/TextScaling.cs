/*
 * Shows a power-up label sprite that grows from its start scale in steps until it reaches
 * maxScale, then hides and snaps back. Play starts one growth by clearing playOnce. SlowTime,
 * SpeedUp, BombOn and ShieldOn choose which sprite appears. powerBar sends BombOn and then Play as
 * messages.
 */
using UnityEngine;

public class TextScaling : MonoBehaviour 
{
    public float enlargeCooldown;
    private float enlargeCooldownTime;
    public float scaleIncrease;
    public float maxScale;

    public Sprite Shield;
    public Sprite SlowDown;
    public Sprite Speed;
    public Sprite Bomb;

    Vector3 StartScale;
    /// <summary>
    /// True means idle: Update keeps the sprite hidden at StartScale every frame until Play clears
    /// it.
    /// </summary>
    private bool playOnce = true;
    LevelManager lm_script;
    PCMovement pc_Script;
    
    
	// Use this for initialization
	void Start ()
    {
        StartScale = transform.localScale;
        lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        pc_Script = GameObject.Find("PC").GetComponent<PCMovement>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (playOnce == false)
        {
            gameObject.GetComponent<SpriteRenderer>().enabled = true;
            if (transform.localScale.x < maxScale)
            {
                // With a start scale of 1, a step of 0.1, a max of 2 and a cooldown of 0.05 s, it
                // takes 10 steps, or about 0.5 s.
                if (enlargeCooldownTime < Time.realtimeSinceStartup)
                {
                    Vector3 scale = transform.localScale;

                    scale.x += scaleIncrease;
                    scale.z += scaleIncrease;
                    scale.y += scaleIncrease;

                    transform.localScale = scale;
                    enlargeCooldownTime = enlargeCooldown + Time.realtimeSinceStartup;
                }
            }
            else
            {
                // On the next frame the else branch resets the scale and hides the sprite.
                playOnce = true;
            }
        }
        else
        {
            transform.localScale = StartScale;
            gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }

	}

    void Play()
    {
        playOnce = false;
    }

    void SlowTime()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = SlowDown;
    }
    void SpeedUp()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Speed;
    }
    void BombOn()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Bomb;
    }
    void ShieldOn()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Shield;
    }
}
