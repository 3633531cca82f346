using UnityEngine;

public class fireParticleDirection : MonoBehaviour 
{

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Points local x along the parent's Rigidbody2D velocity, so the parent must have one.
        transform.right = transform.parent.GetComponent<Rigidbody2D>().velocity;
	}
}
