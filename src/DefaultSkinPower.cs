/*
 * Applies the default skin's stats on start: sets the shared coin values, gives the PCMovement on
 * this object or a parent speed 40 and dash speed 80, and plays its standard music from the main
 * camera.
 */
using UnityEngine;

public class DefaultSkinPower : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	    LevelManager.coinValue = 10;
        LevelManager._increaseCoinValue = 5;
        GetComponentInParent<PCMovement>().speed = 40;
        GetComponentInParent<PCMovement>().storeSpeed = 40;
        GetComponentInParent<PCMovement>().DashSpeed = 80;

        Camera.main.GetComponent<AudioSource>().clip = GetComponentInParent<PCMovement>().standardMusic;
        Camera.main.GetComponent<MoveCamera>().inGameTheme = GetComponentInParent<PCMovement>().standardMusic;
        Camera.main.GetComponent<AudioSource>().Play();
	}
}
