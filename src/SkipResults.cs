/*
 * A click optionally shows a static ad, sets LevelManager.flashGreen when the money has not yet
 * been added, and then passes buttonName to LevelManager.SkipResults.
 */
using UnityEngine;

public class SkipResults : MonoBehaviour
{
    LevelManager lm_script;
    public string buttonName;
    public bool trackAd = false;

	// Use this for initialization
	void Start ()
	{
	    lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}

    void OnMouseDown()
    {
        if (trackAd)
        {
            GameObject.Find("Classes").GetComponent<Fuseboxx>().ShowAd("static");
        }
        if (!LevelManager.MoneyAdded)
        {
            LevelManager.flashGreen = true;
        }
        
        lm_script.SkipResults(this.buttonName);
    }
}
