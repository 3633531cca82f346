using UnityEngine;

// SpawnerData - Attach to each base

public class SpawnerData : MonoBehaviour
{
	public bool isTaken;	// Flag - a coin or power up sits on this base

	// The bases are put away at the end of each round and come back free
	void OnDisable()
	{
		isTaken = false;
	}
}
