/*
 * Swaps the material on the first MeshRenderer of any object tagged "menuDeathBall" as it enters
 * or leaves this 2D trigger, using enterMaterial on enter and exitMaterial on exit.
 */
using UnityEngine;

public class colorChangeOnMenu : MonoBehaviour 
{
    public Material enterMaterial;
    public Material exitMaterial;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D (Collider2D other)
    {
        if (other.gameObject.tag == "menuDeathBall")
        {
            // GetComponentInChildren checks the object itself before its children.
            other.gameObject.GetComponentInChildren<MeshRenderer>().material = enterMaterial;
        }

    }

    void OnTriggerExit2D (Collider2D other)
    {
        if (other.gameObject.tag == "menuDeathBall")
        {
            other.gameObject.GetComponentInChildren<MeshRenderer>().material = exitMaterial;
        }
    }

}
