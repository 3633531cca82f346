/*
 * Starts a round. A click clears LevelManager's death flag, score and round earnings, plays a
 * sound, preloads a "static" ad through FuseAPI, and checks the perk goal when GoalManager.goalID
 * is 2 or 3. A coroutine then waits before switching to "InGame".
 */
using UnityEngine;
using System.Collections;

public class PlayButton : MonoBehaviour {
  LevelManager lm_script;
  private GameObject PlaneMenu;
  private GameObject PC;
  public bool trackAd = false;
  // Use this for initialization
  void Start () {
    lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    PlaneMenu = GameObject.Find("PlaneMenu");
  }

  // Update is called once per frame
  void Update () {
  }

  void OnMouseDown() {
    lm_script.pc_Dead = false;
    lm_script.score = 0;
    lm_script.moneyEarnedInRound = 0;

    AudioBank.RecieveSound(6,false);

    FuseAPI.PreLoadAd("static");

    if(GoalManager.goalID == 2){
      lm_script.CheckGoal(GameObject.Find("LevelManager").GetComponent<GameManager>().perkedUsed);
    }else if(GoalManager.goalID == 3){
      lm_script.CheckGoal(GameObject.Find("LevelManager").GetComponent<GameManager>().perkedUsed);
    }

    if(trackAd){
    }

    // Each click starts its own coroutine, so the state change lands about 0.25 s later.
    StartCoroutine(wait(.25f));
  }

  IEnumerator wait(float waitTime) {
    yield return new WaitForSeconds(waitTime);

    GameObject.Find("LevelManager").GetComponent<GameManager>().GameState = "InGame";
    GameObject.Find("LevelManager").GetComponent<menuManager>().LoadMenus();

    // GameObject.Find only returns active objects, so an object named "PC" must be active at this
    // moment.
    GameObject.Find("PC").GetComponent<PCMovement>().tutorial.SetActive(true);

    lm_script.playGUIAnimation();
  }


}
