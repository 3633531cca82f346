/*
 * Switches the scene between menu and gameplay objects. Start caches the menu plane, LevelManager,
 * bases and the objects tagged menuDeathBall; LoadMenus then reads GameManager.GameState and
 * toggles them, so Start must run before LoadMenus.
 */
using UnityEngine;

public class menuManager : MonoBehaviour 
{

    GameManager gameManager;

    GameObject menu;
    GameObject plane;
    GameObject bases;

    LevelManager lm_script;

    GameObject[] menuBalls;

	// Use this for initialization
	void Start () 
    {
        // GameManager must sit on the same GameObject as this component.
        gameManager = this.GetComponent<GameManager>();
        menu = GameObject.Find("PlaneMenu");
        lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        // FindGameObjectsWithTag returns only active objects, so balls inactive at Start are never
        // toggled later.
        menuBalls = GameObject.FindGameObjectsWithTag("menuDeathBall");
        bases = lm_script.Bases.gameObject;
        
	}
	
	// Update is called once per frame
	void Update () 
    {
	}

   public void LoadMenus()
    {
        if (gameManager.GameState == "MainMenu")
        {            
            menu.SetActive(true);
            bases.SetActive(false);

            
            lm_script.PC.SetActive(false);
            lm_script.Bases.SetActive(false);
            lm_script.border.SetActive(false);


                // Marks every active PointSpawner as not taken.
                GameObject[] spawnpoints = GameObject.FindGameObjectsWithTag("PointSpawner");
                for (int i = 0; i < spawnpoints.Length; i++)
                {
                    spawnpoints[i].gameObject.GetComponent<SpawnerData>().isTaken = false;
                }

            for (int i = 0; i < menuBalls.Length; i++)
            {
                menuBalls[i].SetActive(true);
            }

        }

        else if (gameManager.GameState != "MainMenu")
        {
            // Any GameState other than MainMenu counts as gameplay: bases, PC and border are
            // shown, menu balls hidden, and LevelManager.StartGame is set.
            bases.SetActive(true);
            menu.SetActive(false);

            lm_script.PC.SetActive(true);
            lm_script.Bases.SetActive(true);
            lm_script.border.SetActive(true);

            for (int i = 0; i < menuBalls.Length; i++)
            {
                menuBalls[i].SetActive(false);
            }

            lm_script.StartGame = true;
        }       

    }

}
