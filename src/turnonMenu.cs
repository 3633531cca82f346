/*
 * Each frame while GameManager's GameState is "MainMenu", turns on the PlaneMenu object found in
 * Start; nothing here turns it off again.
 */
using UnityEngine;

public class turnonMenu : MonoBehaviour {
  // Use this for initialization
  private GameManager gameManagerScript;
  void Start () {
    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
    lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    menu = GameObject.Find("PlaneMenu");
  }

  // Update is called once per frame
  private GameObject menu;
  private GameObject plane;
  private LevelManager lm_script;
  void Update () {
  	if(gameManagerScript.GameState == "MainMenu"){
      menu.SetActive(true);
    }
  }
}
