/*
 * In the Shop state, hides this sprite while the Coins tab is selected and shows it for any other
 * tab. In other states the sprite keeps its last setting.
 */
using UnityEngine;

public class disableArrows : MonoBehaviour
{
    GameManager gameManagerScript;
	// Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}
	
	// Update is called once per frame
	void Update ()
	{
	    if (gameManagerScript.GameState == "Shop")
	    {
	        if (ShopPanelManager.tabSelected == "Coins")
	        {
                GetComponent<SpriteRenderer>().enabled = false;
            }
	        else
	        {
                GetComponent<SpriteRenderer>().enabled = true;
            }
        }
    }
}
