/*
 * On start, sets the shared coin values and gives the parent PCMovement speed and stored speed 45
 * and dash speed 85.
 */
using UnityEngine;

public class DiscoSkinPower : MonoBehaviour
{
 
	void Start()
	{
		  LevelManager.coinValue = 10;
	        LevelManager._increaseCoinValue = 5;
	        GetComponentInParent<PCMovement>().speed = 45;
	        GetComponentInParent<PCMovement>().storeSpeed = 45;
	        GetComponentInParent<PCMovement>().DashSpeed = 85;
	}

	void Update ()
	{
	

	}


}
