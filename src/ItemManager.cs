/*
 * Spawns a collectible point (coin) and power-up pickups on the level's spawner objects during
 * play. Each frame, Update calls SpawnPoints while a game is running. SpawnPoints places a coin
 * first. Once the coin is placed, it hands off to SpawnItemsV4, which places one or two power-ups
 * after enough jumps. Both spawns are spread over several frames: a spawner is picked at random
 * until a free one turns up, it is marked taken on its SpawnerData, and a spawn animation plays
 * while a timer counts down before the object is shown or created.
 */
using UnityEngine;
using System.Collections.Generic;

// spawns the points to collect and the power ups you can use
public class ItemManager : MonoBehaviour
{
	/// <summary>
	/// Live power-up clones in the level; new power-ups spawn only while this is empty.
	/// </summary>
	public List<GameObject> li_SpawnedPowerUps = new List<GameObject>();
	/// <summary>
	/// Power-up prefabs to pick from; with exactly one entry, a single power-up spawns, otherwise
	/// two different ones spawn.
	/// </summary>
	public List<GameObject> li_equippedPowerUps = new List<GameObject>();
	/// <summary>
	/// Clones from two-item spawns; cleared once it holds 4, that is, after two double spawns.
	/// </summary>
	public List<GameObject> li_chosenitems = new List<GameObject>();

	private int difference;
	
	public int streakForShield; // the amount of coins you need to collect to earn a shiled

	private int streakscore; // the amount of coins you have collected in a row

	public float itemspawnCheckCooldown = 12f;

	/// <summary>
	/// True while a coin still has to be placed; power-ups can only be chosen once it is false.
	/// </summary>
	public bool bl_spawnPoints = true;

	public GameObject Shield;
	public GameObject SlowTime;
	public GameObject Speed;
	public GameObject pointObject;
	public GameObject Bomb;

	public GameObject spawnAnimation;
	public GameObject coinSpawnAnimation;

	private GameObject spawnedCoin;

	public bool bl_spawnPowerUp;

	public float timer = 15f;

	public float spawnTimer = 10f;

	private float itemspawnCheckCooldown_time;

	public int lowRandom;
	public int highRandom;

	public bool itemSeletced;

	private int chooseItem;

	public LevelManager lm_script; // nessecary you need the script for all sort of info

	/// <summary>
	/// Spawner index of the previous coin; starting at 0, the first coin can never use spawner 0.
	/// </summary>
	private int lastCoinSpawn;

	public bool spawnerselected;

	private int chooseSpawner;
	private int chooseSpawner2;

	private GameManager gameManagerScript;

	private int chooseItem1;
	private int chooseItem2;

	private int chooseSpawnItem1;
	private int chooseSpawnItem2;

	public GameObject itemSpawnTimer;

	/// <summary>
	/// Reset to zero after each power-up spawn; spawning waits until it reaches jumpAmountLimit.
	/// </summary>
	public int jumpAmount; // jumpamount to spawn item 

	public int jumpAmountLimit; // jumpamount to spawn item

	public bool pointParticleOnce;
	public bool spawnParticleOnce;

	/// <summary>
	/// Seconds between the power-up spawn animation and the clone appearing; reset to 0.5 after
	/// each spawn.
	/// </summary>
	public float particleTimer = 0.5f;
	public float pointParticleTimer = 0.5f;

	public bool foundSpawn;

	public bool foundPointSpawn;

	public int random;

	/// <summary>
	/// Spawner holding the current coin, kept so two-item power-ups avoid it.
	/// </summary>
	private GameObject chosenCoinSpawn;

	void Start()
	{
		lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
		itemSpawnTimer = GameObject.Find("ItemSpawnTimer");

	}

	void Update()
	{

		// Spawning runs only while the game has started, the state string is "InGame" and the
		// player is alive.
		if (lm_script.StartGame == true && gameManagerScript.GameState == "InGame" && lm_script.pc_Dead == false)
		{
			// Unity's == reports a destroyed object as null, so once the first tracked power-up is
			// collected or destroyed the whole list is cleared, which allows the next spawn.
			if (li_SpawnedPowerUps.Count > 0 && li_SpawnedPowerUps[0].gameObject == null)
			{
				li_SpawnedPowerUps.Clear();
			}

			SpawnPoints();
		}
		// Outside play the spawn timer is hidden and selection resets, so the next game starts by
		// placing a coin.
		if (gameManagerScript.GameState != "InGame")
		{
			itemSpawnTimer.GetComponent<Renderer>().enabled = false;
			itemSeletced = false;
			bl_spawnPoints = true;
		}
	}
	
	void SpawnItemsV4()
	{

		if(jumpAmount >= jumpAmountLimit && li_SpawnedPowerUps.Count == 0)
		{

			// Count 4 means two double spawns have happened.
			if(li_chosenitems.Count == 4)
			{
				li_chosenitems.Clear();
			}
			if (li_equippedPowerUps.Count == 1)
			{
				if (bl_spawnPoints == false)
				{
					if (spawnParticleOnce == false)
					{
						chooseSpawnItem1 = chooseitemSpawn1();
						chooseItem = RandItem();
					}
					// A taken spawner is not claimed, so the next frame draws a new index and
					// tries again.
					if (lm_script.pointSpawns[chooseSpawnItem1].GetComponent<SpawnerData>().isTaken == false)
					{
						foundSpawn = true;
						lm_script.pointSpawns[chooseSpawnItem1].GetComponent<SpawnerData>().isTaken = true;
					}
				}
					// With foundSpawn set, the animation plays once, and after 0.5 seconds of
					// frames the prefab is cloned facing 180 degrees on Y and linked to its
					// spawner.
					if(foundSpawn)
					{
						if(spawnParticleOnce == false)
						{
						Instantiate(spawnAnimation, lm_script.pointSpawns[chooseSpawnItem1].transform.position, lm_script.pointSpawns[chooseSpawnItem1].transform.rotation);
						spawnParticleOnce = true;
						}
						particleTimer -= Time.deltaTime;
						if(particleTimer < 0.0f)
						{

						Vector3 euler = new Vector3(0f , 180f , 0);

						GameObject go_itemclone = Instantiate(li_equippedPowerUps[chooseItem].gameObject, lm_script.pointSpawns[chooseSpawnItem1].transform.position, transform.rotation * Quaternion.Euler(0f, 180f, 0f)) as GameObject;
						go_itemclone.transform.eulerAngles = euler;
						go_itemclone.GetComponent<SetBase>().SetSpawn(lm_script.pointSpawns[chooseSpawnItem1]);
						li_SpawnedPowerUps.Add(go_itemclone.gameObject);
						lm_script.pointSpawns[chooseSpawnItem1].GetComponent<SpawnerData>().isTaken = true;
						
						bl_spawnPowerUp = false;
						itemSeletced = false;
						jumpAmount = 0;
						particleTimer = 0.5f;
						foundSpawn = false;
						spawnParticleOnce = false;
						}

					}

			}
			else if (itemSeletced == false || spawnerselected == false)
			{
				
				if (bl_spawnPoints == false)
				{
				if(itemSeletced == false)
					{
						chooseItem1 = RandItem();
						chooseItem2 = RandItem();
					}

					// Equal picks are retried on later frames, so the two power-ups always differ.
					if (chooseItem2 != chooseItem1 && itemSeletced == false )
					{
						foreach (GameObject go_assignedItem in li_chosenitems)
						{
							if (li_equippedPowerUps[chooseItem1].gameObject == go_assignedItem && li_equippedPowerUps[chooseItem2].gameObject == go_assignedItem)
							{
								
								return;
							}
							
						}
						itemSeletced = true;
						
					}

					if (spawnerselected == false)
					{
						chooseSpawnItem1 = chooseitemSpawn1();
						chooseSpawnItem2 = chooseItemSpawn2();

						// The pair is accepted only if both spawners are free, neither holds the
						// coin, and they differ; otherwise new indices are drawn next frame.
						if (lm_script.pointSpawns[chooseSpawnItem1].GetComponent<SpawnerData>().isTaken == false && lm_script.pointSpawns[chooseSpawnItem2].GetComponent<SpawnerData>().isTaken == false && lm_script.pointSpawns[chooseSpawnItem1].gameObject != chosenCoinSpawn.gameObject && lm_script.pointSpawns[chooseSpawnItem2].gameObject != chosenCoinSpawn.gameObject &&  chooseSpawnItem1 != chooseSpawnItem2 && spawnerselected == false)
							{
							
							spawnerselected = true;
							
							
							}
					}

				}

			}
			else
			{

				// Both spawners are claimed and both animations start on the first frame of this
				// phase; the countdown below then creates both clones together.
				if (spawnParticleOnce == false)
					{
					lm_script.pointSpawns[chooseSpawnItem1].GetComponent<SpawnerData>().isTaken = true;
					lm_script.pointSpawns[chooseSpawnItem2].GetComponent<SpawnerData>().isTaken = true;
					Instantiate(spawnAnimation, lm_script.pointSpawns[chooseSpawnItem1].transform.position, lm_script.pointSpawns[chooseSpawnItem1].transform.rotation);
					Instantiate(spawnAnimation, lm_script.pointSpawns[chooseSpawnItem2].transform.position, lm_script.pointSpawns[chooseSpawnItem1].transform.rotation);
					spawnParticleOnce = true;
					}

					particleTimer -= Time.deltaTime;
					if(particleTimer < 0.0f)
					{
					Vector3 euler = new Vector3(0f, 180f, 0);
					GameObject go_itemclone = Instantiate(li_equippedPowerUps[chooseItem1].gameObject, lm_script.pointSpawns[chooseSpawnItem1].transform.position, transform.rotation * Quaternion.Euler(0f, 180f, 0f)) as GameObject;
					go_itemclone.transform.eulerAngles = euler;
					li_SpawnedPowerUps.Add(go_itemclone.gameObject);
					go_itemclone.GetComponent<SetBase>().SetSpawn(lm_script.pointSpawns[chooseSpawnItem1]);
					li_chosenitems.Add(go_itemclone.gameObject);

					go_itemclone = Instantiate(li_equippedPowerUps[chooseItem2].gameObject, lm_script.pointSpawns[chooseSpawnItem2].transform.position, transform.rotation * Quaternion.Euler(0f, 180f, 0f)) as GameObject;
					go_itemclone.transform.eulerAngles = euler;
					li_SpawnedPowerUps.Add(go_itemclone.gameObject);
					go_itemclone.GetComponent<SetBase>().SetSpawn(lm_script.pointSpawns[chooseSpawnItem2]);
					li_chosenitems.Add(go_itemclone.gameObject);

					bl_spawnPowerUp = false;
					itemSeletced = false;
					spawnerselected = false;
					particleTimer = 0.5f;
					spawnParticleOnce = false;
					jumpAmount = 0;
					}

			}
		}
	}

	void SpawnPoints()
	{
		// No object named "Points(Clone)" means the coin was collected, so a new one is requested.
		if(GameObject.Find("Points(Clone)") == false)
		{
			bl_spawnPoints = true;

		}
		if(bl_spawnPoints == true)
		{
					if(foundPointSpawn == false)
					{
						chooseSpawner2 = randPointSpawn();
						random = chooseSpawner2;
					} 
					// Indices equal to the last coin spawner are skipped, so a coin never
					// reappears where the previous one was.
					if(lastCoinSpawn != random)
					{



						if (!lm_script.pointSpawns[chooseSpawner2].GetComponent<SpawnerData>().isTaken && foundPointSpawn == false)
						{
							lm_script.pointSpawns[chooseSpawner2].GetComponent<SpawnerData>().isTaken = true;
							Instantiate(coinSpawnAnimation, lm_script.pointSpawns[chooseSpawner2].transform.position, lm_script.pointSpawns[chooseSpawner2].transform.rotation);
						
							foundPointSpawn = true;
						
							
							chosenCoinSpawn = lm_script.pointSpawns[chooseSpawner2].gameObject;
							GameObject go_point;
							Vector3 euler = new Vector3(0f, 0f, 180f);
							// The coin is placed one unit along the spawner's local forward axis
							// and stays hidden until the animation timer runs out.
							go_point = Instantiate(pointObject, lm_script.pointSpawns[chooseSpawner2].transform.TransformPoint(Vector3.forward), transform.rotation) as GameObject;
							go_point.transform.eulerAngles = euler;
							go_point.GetComponent<PointScript>().SetBase(lm_script.pointSpawns[chooseSpawner2].gameObject);


							go_point.GetComponentInChildren<SpriteRenderer>().enabled = false;
							spawnedCoin = go_point.gameObject;
						
						
						}
						if (foundPointSpawn == true)
						{
							// Runs on later frames too: after the timer ends, the coin is shown,
							// coin placing stops and the spawner is remembered.
							pointParticleTimer -= Time.deltaTime;
							if (pointParticleTimer < 0.0f)
							{
								if(spawnedCoin.gameObject != null)
								{
								spawnedCoin.GetComponentInChildren<SpriteRenderer>().enabled = true;
								}
								bl_spawnPoints = false;
								pointParticleTimer = 0.4f;
								foundPointSpawn = false;

								lastCoinSpawn = random;
							}
						}
					}

		}
		// Power-ups are considered only when some are equipped and none are in the level.
		if(li_equippedPowerUps.Count > 0 && li_SpawnedPowerUps.Count == 0)
		{
			SpawnItemsV4();
		}
		
	}

	int percentage()
	{
		// Returns 1 to 99, since the int overload excludes the upper bound.
		return Random.Range(1, 100);
	}
	int rand()
	{
		return Random.Range(0, 5);
	}
	int chooseitemSpawn1()
	{
		return Random.Range(0, 5);
	}

	int chooseItemSpawn2()
	{
		return Random.Range(0, 5);
	}

	int randPointSpawn()
	{
		// Returns 0 to 4, so pointSpawns needs at least five entries; the two spawner pickers
		// above have the same range.
		return Random.Range(0, 5);
	}

	int RandItem()
	{
		// Returns a valid index into li_equippedPowerUps; with one entry it is always 0.
		return Random.Range(0, li_equippedPowerUps.Count);
	}
	int Rand()
	{
		// Returns lowRandom up to highRandom minus one.
		return Random.Range(lowRandom, highRandom);
	}

	
}
