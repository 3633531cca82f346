using UnityEngine;

/// <summary>
/// Keeps the "PlaneMenu" object active for as long as GameState is "MainMenu"; it never deactivates
/// it.
/// </summary>
public class turnonMenu : MonoBehaviour {
  // Use this for initialization
  private GameManager gameManagerScript;
  /// <summary>
  /// The lookups run once, so "LevelManager" and "PlaneMenu" must already exist and be active when
  /// this starts.
  /// </summary>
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




/// <summary>
/// Tapping this object sends the game to the loadout screen.
/// </summary>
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
    // GameState is set before LoadMenus runs, so the menu manager sees the new screen.
    gameManagerScript.GameState = "LoadOut";
    lm_script.Reset("LoadOut");
    menuScript.LoadMenus();
  }
}
