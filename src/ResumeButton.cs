/*
 * Unpausing gives each ball in li_AllBalls its BallMovement.prePauseVelocity back, clears
 * LevelManager.Pause and hides the active "PauseMenu" object.
 */
using UnityEngine;

public class ResumeButton : MonoBehaviour {
  LevelManager lm_Script;
  // Use this for initialization
  void Start () {
    lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
  }

  void OnMouseDown() {
    foreach(GameObject ball in lm_Script.li_AllBalls) {
      ball.GetComponent<Rigidbody2D>().velocity = ball.GetComponent<BallMovement>().prePauseVelocity;
    }
    lm_Script.Pause = false;
    GameObject.Find("PauseMenu").SetActive(false);
  }
}
