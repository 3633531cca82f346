/*
 * A click calls IncreaseMoney on the GameManager found on the LevelManager object.
 */
using UnityEngine;

public class increaseCoins : MonoBehaviour
{
    GameManager gameManagerScript;
	// Use this for initialization
	void Start ()
	{
        gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}	

	void OnMouseDown()
    {
        gameManagerScript.IncreaseMoney();
    }
}
