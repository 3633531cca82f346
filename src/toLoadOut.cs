/*
 * Goes to the loadout screen. A click plays the click sound and optionally shows an ad. It can
 * also settle results early through SkipResults. It then resets LevelManager for LoadOut and sets
 * GameState to LoadOut.
 */
using UnityEngine;

public class toLoadOut : MonoBehaviour
{
    GameManager gameManagerScript;

    public string buttonName;
    public bool addresultsEarly = false;
    public bool trackAds = false;
	// Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        AudioBank.RecieveSound(1, false);

        if (trackAds)
        {
    
            // An ad is shown only when notBought is false, and the flag is then set.
            // backtoMenuButton shows the next ad and clears the flag again.
            if (!GameManager.notBought)
            {
                    GameObject.Find("Classes").GetComponent<Fuseboxx>().ShowAd("non paying");
                    GameManager.notBought = true;
            }
        }


        if (addresultsEarly)
        {
            GameObject.Find("LevelManager").GetComponent<LevelManager>().SkipResults(this.buttonName);

        }
        GameObject.Find("LevelManager").GetComponent<LevelManager>().Reset("LoadOut");
        gameManagerScript.GameState = "LoadOut";
    }
	
    void SaveCoinsAtSkip()
    {
    }
}
