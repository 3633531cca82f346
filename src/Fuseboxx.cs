using UnityEngine;

// Fuseboxx - Attach to Classes
// Starts the billing and shows Fuse adverts.

public class Fuseboxx : MonoBehaviour
{
	void Start()
	{
		PurchaseManagerAndroid.Init();
	}

	public void ShowAd(string zone)
	{
		if (!GameManager.noAds)
		{
			FuseAPI.ShowAd(zone);
		}
	}
}
