/*
 * A click calls WipeSaveData on the GameManager found on the LevelManager object.
 */
using UnityEngine;

public class WipeData : MonoBehaviour
{
    GameManager gameManagerScript;

	// Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

    void OnMouseDown()
    {
        gameManagerScript.WipeSaveData();
    }
}
