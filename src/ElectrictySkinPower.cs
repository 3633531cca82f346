using UnityEngine;

public class ElectrictySkinPower : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{

	    // Fastest skin shown: 60 speed and 100 dash.
	    LevelManager.coinValue = 10;
        LevelManager._increaseCoinValue = 5;
	    GetComponentInParent<PCMovement>().speed = 60;
        GetComponentInParent<PCMovement>().storeSpeed = 60;
        GetComponentInParent<PCMovement>().DashSpeed = 100;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
