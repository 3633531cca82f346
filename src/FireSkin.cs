/*
 * Start finds FireParent and hides it. Each click flips this object's renderer, and FireParent is
 * shown only while that renderer is enabled.
 */
using UnityEngine;

public class FireSkin : MonoBehaviour {
    public GameObject fireParent;
	// Use this for initialization
	void Start () {
        fireParent = GameObject.Find("FireParent");
        fireParent.SetActive(false);
	}
	
    void OnMouseDown()
    {
        GetComponent<Renderer>().enabled = !GetComponent<Renderer>().enabled;
        if (GetComponent<Renderer>().enabled)
        {
            fireParent.SetActive(true);
        }
        else
        {
            fireParent.SetActive(false);
        }
    }
}
