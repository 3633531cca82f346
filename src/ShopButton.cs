/*
 * A click plays sound 1, preloads an ad and sets the GameManager's state to setState, the target
 * state assigned to this button.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
    public GameManager gamemanagerScript;
    public string setState;

	// Use this for initialization
	void Start ()
	{
	    gamemanagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

    void OnMouseDown()
    {
        AudioBank.RecieveSound(1, false);
        FuseAPI.PreLoadAd("non paying");

        gamemanagerScript.GameState = this.setState;
    }
}
