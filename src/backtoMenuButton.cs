/*
 * Returns to the main menu: plays the click sound, optionally shows an ad, then saves, reloads,
 * sets GameState to MainMenu and has menuManager load the menus.
 */
using UnityEngine;

public class backtoMenuButton : MonoBehaviour
{
    GameManager gameManagerScript;
    menuManager menuManagerScript;

    public bool trackAds = false;
    public bool notBought = false;

	// Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	    menuManagerScript = GameObject.Find("LevelManager").GetComponent<menuManager>();
	}

    void OnMouseDown()
    {
        AudioBank.RecieveSound(1, false);

        if (trackAds)
        {

                // This shows an ad only while notBought is true and then clears it. toLoadOut does
                // the reverse, so the two buttons take turns showing an ad.
                if (GameManager.notBought)
                {
                    GameObject.Find("Classes").GetComponent<Fuseboxx>().ShowAd("non paying");
                    GameManager.notBought = false;
                }
        }
        

        gameManagerScript.Save();
        gameManagerScript.Load();
        gameManagerScript.GameState = "MainMenu";
        menuManagerScript.LoadMenus();
    }
}
