using UnityEngine;

// SpawnerData - Attach to each base

public class SpawnerData : MonoBehaviour
{
	public bool isTaken;	// Flag - a coin or power up sits on this base
}
