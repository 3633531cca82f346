using UnityEngine;

public class reloadApp : MonoBehaviour
{
    LevelManager lm_script;

    /// <summary>
    /// Clicking or tapping this collider resets through LevelManager with "LoadOut".
    /// </summary>
    void OnMouseDown()
    {
        GameObject.Find("LevelManager").GetComponent<LevelManager>().Reset("LoadOut");
    }


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
}
