using UnityEngine;
using System;

/**
* Creating a Light Pulse effect with two lines of code!
*/

[Serializable]
public class LightPulse : MonoBehaviour {

	public float speed;

	private Color color;

	/// <summary>
	/// Alpha goes from 0 to 1 as (sin(t*speed)+1)/2. Speed 3 gives a period of 2π/3, about 2.1
	/// seconds.
	/// </summary>
	public LightPulse() 
	{
		speed = 3;
		// The forward axis points from the camera to the object.
		color = new Color(1,1,1,1);
	}

	// All the magic happens within the Update() function!
	public virtual void Update () {

		// Make sure the GameObject (has a Material) is looking at the main Camera...
		transform.rotation = Quaternion.LookRotation (transform.position - Camera.main.transform.position);

		// Multiple playing speed with Time.time -> Clamp the result between 0 and 1
		color.a = ((Mathf.Sin(Time.time * speed))+1)/2;

		// set Material color alpha to pulsing alpha value
		GetComponent<Renderer>().material.color = color;
	}

	public virtual void Main() {}
}
