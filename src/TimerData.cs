/*
 * Holds one power-bar slot. SpawnBar records a power name, instantiates powerBar here and marks
 * the slot taken. Update counts down three seconds and then calls RemoveBar, which destroys the
 * bar and resets the slot. Any state other than InGame clears the slot every frame.
 */
using System;
using UnityEngine;

public class TimerData : MonoBehaviour
{
    // Use this for initialization
    public bool bl_taken = false;
    public string power;
    public GameObject powerBar;
    public GameObject spawnedBar;
    GameManager gameManagerScript;
    /// <summary>
    /// Seconds left before the bar is removed; RemoveBar and SpawnBar both reset it to 3.
    /// </summary>
    float timer = 3;

    void Start()
    {
        gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (gameManagerScript.GameState != "InGame")
        {
            RemoveBar();
        }
        else
        {
            if (bl_taken)
            {
                timer -= Time.deltaTime;
                if (timer <= 0)
                {
                    RemoveBar();
                }
            }
        }
    }

    public void RemoveBar()
    {
        if (spawnedBar != null)
            {
                Destroy(spawnedBar.gameObject);
            }

        

        power = string.Empty;
        bl_taken = false;
        timer = 3;
    }

    void SpawnBar(string _power)
    {
        power  = _power;

        // Any earlier bar is destroyed first, so the slot holds at most one bar and a new power
        // restarts the three seconds.
        if (spawnedBar != null)
        {
            Destroy(spawnedBar.gameObject);
        }

        spawnedBar = Instantiate(powerBar, transform.position, transform.rotation) as GameObject;

        bl_taken = true;
        timer = 3;
    }
}
