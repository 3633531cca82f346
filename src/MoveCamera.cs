/*
 * Every frame, the camera object snaps to a fixed position chosen by GameManager.GameState, so
 * each menu screen sits at its own spot in the scene.
 */
using UnityEngine;

public class MoveCamera : MonoBehaviour {
	public AudioClip mainMenuTheme;
	public AudioClip inGameTheme;
	private bool playOnce;
	private GameManager gameManagerScript;

  private Vector3 gamePos = new Vector3(-1.611341f, 1.697464F, -35f);
  private Vector3 loadoutPos = new Vector3(-92.75193f,1.697464f,-73.64581f);
  private Vector3 shopPos = new Vector3(128.3759f,1.697464f,-35f);
  private Vector3 statsPos = new Vector3(-204.5405f,1.697464f,-35f);
  private Vector3 infoPos = new Vector3(-309.1656f,0f,-93.27076f);

	void Start () {
	  gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

	// Update is called once per frame
	void Update () {
	  // The match is on exact state text.
	  switch(gameManagerScript.GameState){
		case "LoadOut":
		  transform.position = loadoutPos;
		  break;
		case "Shop":
		  transform.position = shopPos;
		  break;
		case "Stats":
		  transform.position = statsPos;
		  break;
		case "Credits":
		  transform.position = infoPos;
		  break;
		// Any state not listed, such as "InGame", uses gamePos.
		default:
		  transform.position = gamePos;
		  break;
	  }
	}
}
