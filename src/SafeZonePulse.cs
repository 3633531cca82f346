/*
 * Grows this object in x and z by fixed steps while fading its alpha, one step per sizeCooldown,
 * until it reaches MaxSize, then hides it and restores its start scale and colour. runOnce latches
 * whenever any start condition fails, so the pulse stays off until StartLoop clears it. SetLoop
 * moves the object onto a target while keeping its own z. Timing uses realtimeSinceStartup, which
 * Time.timeScale does not affect.
 */
using UnityEngine;

public class SafeZonePulse : MonoBehaviour 
{
    float startScale;

    public float MaxSize;
    public float sizeCooldown;
    public float scaleIncrease;
    private float sizecooldownTime;
    private bool runOnce;

    GameObject targetBase;
    Vector3 startScaleV3;
    Vector3 targetScale;
    LevelManager lm_script;
    Color startColor;

	// Use this for initialization
	void Start () 
    {
        startColor = GetComponent<Renderer>().material.color;
        
        targetScale = new Vector3(MaxSize,0, MaxSize);
        startScaleV3 = transform.localScale;

        startScale = gameObject.transform.localScale.x;
        
        runOnce = false;

        lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}

	// Update is called once per frame
	void Update () 
    {
        Vector3 scale = transform.localScale;
        Color color = gameObject.GetComponent<Renderer>().material.color;

        
        // Any failing condition, including a pause mid-pulse, falls into the else branch and sets
        // runOnce, ending the pulse.
        if (gameObject.transform.localScale.x < MaxSize && runOnce == false && lm_script.StartGame == true && lm_script.Pause == false)
        {
            gameObject.GetComponent<Renderer>().enabled = true;
            if (sizecooldownTime < Time.realtimeSinceStartup && runOnce == false)
            {
                scale.x += scaleIncrease;
                scale.z += scaleIncrease;// sets the scale

                transform.localScale = scale;
                // From an alpha of 1, six steps reach 0.1.
                color.a -= 0.15f;
                sizecooldownTime = Time.realtimeSinceStartup + sizeCooldown;

                gameObject.GetComponent<Renderer>().material.color = color;
            }


            
            
        }
        else
        {
            runOnce = true;
             gameObject.GetComponent<Renderer>().enabled = false;
             GetComponent<Renderer>().material.color = startColor;
             scale.x = startScale;
             scale.z = startScale;
             transform.localScale = scale;
        }
	}

    void SetLoop(GameObject _target)
    {
        targetBase = _target;

        Vector3 pos = targetBase.transform.position;
        // Takes the target's x and y but keeps this object's depth.
        pos.z = this.transform.position.z;
        this.transform.position = pos;
    }

    void StartLoop()
    {
        // Clearing the latch lets Update grow the object again from its restored start scale.
        runOnce = false;
    }

}
