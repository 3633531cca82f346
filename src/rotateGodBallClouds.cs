using UnityEngine;

public class rotateGodBallClouds : MonoBehaviour 
{
    public float speed;

	// Use this for initialization
	void Start ()
    {
        
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Spins around local z at speed degrees per second, independent of frame rate.
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
	}
}
