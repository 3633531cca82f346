/*
 * Pause button. GameObject.Find sees only active objects, so Start must find PauseMenu before
 * hiding it. Start also hands PauseMenu to LevelManager for later use.
 */
using UnityEngine;

public class pauseScript : MonoBehaviour
{
    GameObject PauseMenu;
    LevelManager lm_Script;
    GameManager gamemanagerScript;
    // Use this for initialization
    void Start()
    {
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        PauseMenu = GameObject.Find("PauseMenu");
        gamemanagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
        lm_Script.pausemenu = PauseMenu.gameObject;
        PauseMenu.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        // Each ball's current velocity is stored in prePauseVelocity before Pause is set. Every
        // entry in li_AllBalls needs both BallMovement and Rigidbody2D.
        foreach (GameObject go in lm_Script.li_AllBalls)
        {
            go.GetComponent<BallMovement>().prePauseVelocity = go.GetComponent<Rigidbody2D>().velocity;
        }

        lm_Script.Pause = true;
        PauseMenu.SetActive(true);
    }

}
