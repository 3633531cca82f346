using UnityEngine;

/// <summary>
/// Collectible point; a player touch adds score, frees its spawn base and removes the point.
/// </summary>
public class PointScript : MonoBehaviour 
{
    public bool sendOnce;
    private LevelManager lm_Script;
    public GameObject particle;
    private GameObject Level_Manager;
    private GameManager gameManagerScript;
    private ItemManager itemManagerScript;
    //Spawn txt.
    public GameObject scoreconfirm;
    public GameObject PC;
    private PCMovement pcMovementScript;
    //Spawner script from base data..
    private SpawnerData spawnDataScript;
    //Spawn txt once...
    private bool spawnOnce;
    //Spawner base..
    private GameObject spawnBase;

	// Use this for initialization
	void Start () 
    {
        //LevelManager
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        //GameManager
        gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
        //Item manager script
        itemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        PC = GameObject.Find("PC");
        pcMovementScript = PC.GetComponent<PCMovement>();
	}

    void Update()
    {
        // Points are removed as soon as the game leaves the InGame state.
        if (gameManagerScript.GameState != "InGame")
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Sets the base this point was spawned on.
    /// </summary>
    public void SetBase(GameObject _base)
    {
        // Must be called before a player touches the point, or freeing the base fails on a null
        // spawner.
        spawnBase = _base;
        //The spawner script
        spawnDataScript = spawnBase.GetComponent<SpawnerData>();
    }

    void OnTriggerStay2D(Collider2D other) 
    {
        if (other.tag == "Player")
        {
            if (sendOnce == false)
            {
               
                    // Stay fires every physics step while touching; this flag makes sure the point
                    // is counted once before Destroy takes effect.
                    sendOnce = true;
                    GameObject scoreText = Instantiate(scoreconfirm, transform.position, transform.rotation) as GameObject;
                    // Only the z rotation is cleared, so the score text stands upright whatever
                    // the point's rotation.
                    Vector3 euler = scoreText.transform.eulerAngles;
                    euler.z = 0.0f;
                    scoreText.transform.eulerAngles = euler;

                    // Shows the coin value in place at the moment of pickup.
                    scoreText.GetComponentInChildren<TextMesh>().text = "+" + LevelManager.coinValue;
                    //Play audio
                    if (lm_Script.disableAudio == false)
                    {
                        lm_Script.SendMessage("Play", SendMessageOptions.DontRequireReceiver);
                    }
                    //Add score
                    lm_Script.streak++;
                    // Score counts points taken; the coin value is applied in UpdateScore.
                    lm_Script.score++;

                    //Remove Point taken from Base, point will be spawned in another time… 
                    //Point can be spawned in the same base if it's is free.
                    spawnDataScript.isTaken = false;

                    //If you get a point, PC can fire now..
                    pcMovementScript.useFireAttack = true; 

                    //If there are no spawned power-ups, add a jump
                    if (itemManagerScript.li_SpawnedPowerUps.Count == 0)
                    {
                        // Jumps are only given when no power-ups are in the scene.
                        itemManagerScript.jumpAmount++;
                    }

                    //Update coin value now...
                    lm_Script.UpdateScore();

                    //Destroy the point..
                    Destroy(gameObject);
                
            }
        }
    }

}
