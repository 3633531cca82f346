using UnityEngine;

public class GoldSkinPower : MonoBehaviour {
    // Use this for initialization
    void Start () {
        // Coin values for this skin: a coin is worth 15, and each increase adds 10.
        LevelManager.coinValue = 15.0f;
        LevelManager._increaseCoinValue = 10.0f;

        transform.GetComponentInParent<PCMovement>().speed = 50.0f;
        transform.GetComponentInParent<PCMovement>().storeSpeed = 50.0f;
        transform.GetComponentInParent<PCMovement>().DashSpeed = 90.0f;
	}	
	// Update is called once per frame
	void Update () {
	}
}
