/*
 * A click toggles this sprite, and LevelManager.bombEquipped follows the sprite's new enabled
 * state, so a visible sprite means the bomb is equipped.
 */
using UnityEngine;

public class bombButton : MonoBehaviour
{
    LevelManager levelManagerScript;
    SpriteRenderer spriteRenderer;
	// Use this for initialization
	void Start ()
	{
	    levelManagerScript = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        spriteRenderer = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}


    void OnMouseDown()
    {
        spriteRenderer.enabled = !spriteRenderer.enabled;

        if (spriteRenderer.enabled)
            levelManagerScript.bombEquipped = true;
        else
            levelManagerScript.bombEquipped = false;
    }
}
