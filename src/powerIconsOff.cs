using UnityEngine;

/// <summary>
/// Only caches the LevelManager and GameManager scripts; nothing uses them yet.
/// </summary>
public class powerIconsOff : MonoBehaviour
{
    LevelManager lm_Script;
    GameManager gamemanagerScript;
    // Use this for initialization
    void Start()
    {
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        gamemanagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
