using UnityEngine;

// SetBase - Attach to each power up
// Keeps the base the power up sits on and frees it when the power up goes.

public class SetBase : MonoBehaviour
{
	private GameObject spawnBase;				// Base this power up was spawned on
	private GameManager gameManagerScript;		// Reference to game manager

	void Start()
	{
		gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

	void Update()
	{
		// Power ups are removed as soon as the game leaves the InGame state
		if (gameManagerScript.GameState != "InGame")
		{
			Destroy(gameObject);
		}
	}

	public void SetSpawn(GameObject _base)
	{
		spawnBase = _base;
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		// Taken by the player
		if (other.tag == "Player")
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		if (spawnBase != null)
		{
			spawnBase.GetComponent<SpawnerData>().isTaken = false;
		}
	}
}
