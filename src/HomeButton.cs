/*
 * Clicking sets GameManager.GameState to "LoadOut", resets LevelManager for that screen, then has
 * menuManager reload the menus after both are in place.
 */
using UnityEngine;

public class HomeButton : MonoBehaviour {
  // Use this for initialization
  private GameManager gameManagerScript;
  private LevelManager lm_script;
  private menuManager menuScript;

  void Start () {
    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
    lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    menuScript = GameObject.Find("LevelManager").GetComponent<menuManager>();
  }



  void OnMouseDown() {
    gameManagerScript.GameState = "LoadOut";
    lm_script.Reset("LoadOut");
    menuScript.LoadMenus();
  }
}
