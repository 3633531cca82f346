using UnityEngine;

public class MoreGames : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Opens the more-games page in the device browser.
    /// </summary>
    void OnMouseDown()
    {
        Application.OpenURL("http://moreapps.normenogames.com");
    }
}
