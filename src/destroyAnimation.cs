/*
 * Schedules its own GameObject for destruction two seconds after its first update.
 */
using UnityEngine;

public class destroyAnimation : MonoBehaviour 
{

	void Start () 
    {
	
	}
	
	void Update () 
    {
        Destroy(this.gameObject, 2f);
	}
}
