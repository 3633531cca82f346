using UnityEngine;

/// <summary>
/// Skin component placed on a child of the PC; it relies on PCMovement, CircleCollider2D and
/// Rigidbody2D found through its parents.
/// </summary>
public class GodSkinPower : MonoBehaviour {
    public GameObject resurrectParticle;
    public bool bl_StartResurrect;
    private GameObject spawnToBase;
    public GameObject spawnedParticle;
    public bool sendOnce;
    public GameObject deathParticle;
    public bool debug;

	// Use this for initialization
	void Start () {
        // Coin values for this skin: a coin is worth 10, and each increase adds 5.
        LevelManager.coinValue = 10.0f;
        LevelManager._increaseCoinValue = 5.0f;

        transform.GetComponentInParent<PCMovement>().speed = 60.0f;
        transform.GetComponentInParent<PCMovement>().storeSpeed = 60.0f;
        transform.GetComponentInParent<PCMovement>().DashSpeed = 100.0f;     
	}
	
	// Update is called once per frame
	void Update () {
        // Resurrection waits until the death particle has destroyed itself, so the resurrect
        // effect only starts after the death effect ends.
        if (bl_StartResurrect && deathParticle == null)
        {
            if (spawnedParticle == null)
            {
                //Spawn resurrect particle
                SpawnResParticle();
                //Sound..
                AudioBank.RecieveSound(3, false);
            }
            else
            {
                // Each frame after spawning, the PC stays hidden until the resurrect particle
                // stops playing.
                if (spawnedParticle.GetComponent<ParticleSystem>().isPlaying == false)
                {
                    //Move the PC to the base once the particle has stopped playing
                    Vector3 position = spawnToBase.transform.position;
                    // Keeps the PC's own depth so moving it to the base doesn't change its draw
                    // order.
                    position.z = transform.parent.gameObject.transform.position.z;
                    transform.parent.gameObject.transform.position = position;
                    //Start code resurrect PC
                    bl_StartResurrect = false;
                    GetComponent<SpriteRenderer>().enabled = true;
                    // Finds this object's renderer first, so the child renderer is turned on by
                    // the Overlay loop.
                    GetComponentInChildren<SpriteRenderer>().enabled = true;
                    GetComponentInParent<CircleCollider2D>().enabled = true;

                    foreach (Transform child in transform)
                    {
                        if (child.name == "Overlay")
                        {
                            child.GetComponent<SpriteRenderer>().enabled = true;
                        }
                    }

                    //get PC movement component..
                    PCMovement pc_script = GetComponentInParent<PCMovement>();
                    //Manage PC movement script
                    //Add a total amount resurrect for show in gui resurrect.
                    pc_script.resAmount++;
                    //Enable PC move
                    pc_script.canMove = true;
                    pc_script.moving = false;
                    pc_script.pcTarget = null;
                    //Disable reviving
                    pc_script.bl_reviving = false;
                    //Remove current friction when you send PC to Base.
                    GetComponentInParent<Rigidbody2D>().velocity = Vector2.zero;

                    GetComponentInChildren<SpriteRenderer>().enabled = true;

                    //End resurrect particle
                    Destroy(spawnedParticle.gameObject);
                }
            }
        }
	}

    /// <summary>
    /// Starts sending the PC back to the given base.
    /// </summary>
    public void resurrect(GameObject _Base)
    {
        // sendOnce is never reset here, so this skin sends the PC to a base only once.
        if (sendOnce == false)
        {
            //Set camera shaker
            Handheld.Vibrate();
            Camera.main.gameObject.SendMessage("Shake", SendMessageOptions.DontRequireReceiver);

            //Get PC movement script..
            PCMovement _pcMovement_Script = GetComponentInParent<PCMovement>();
            //PC Revive statu..
            _pcMovement_Script.bl_reviving = true;

            //Spawn particle
            SpawnDeathParticle();
            sendOnce = true;
            GetComponent<SpriteRenderer>().enabled = false;
            GetComponentInChildren<SpriteRenderer>().enabled = false;
            GetComponentInParent<CircleCollider2D>().enabled = false;

            // Must be set before Update spawns the resurrect particle, which is placed at this
            // base.
            spawnToBase = _Base;

            //Manage PC movement script
            _pcMovement_Script.canMove = false;
            _pcMovement_Script.moving = false;
            _pcMovement_Script.pcTarget = null;
            GetComponentInParent<Rigidbody2D>().velocity = Vector2.zero;    
        }
    }

    //Spawn death particle
    public void SpawnDeathParticle()
    {
        //When PC was destroyed, spawn particle..
        PCMovement _pc_movement = GetComponentInParent<PCMovement>();
        deathParticle = Instantiate(_pc_movement.ps_DeathScene, transform.position,
        transform.rotation) as GameObject;

        // Setting this starts the resurrect sequence in Update.
        bl_StartResurrect = true;
    }

    public void SpawnResParticle()
    {
        spawnedParticle = Instantiate(resurrectParticle, spawnToBase.transform.position,
        transform.rotation) as GameObject;
    }

}
