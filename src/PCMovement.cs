using UnityEngine;

// PCMovement - Attach to PC
// Flies the player to the tapped base, takes power ups and handles death balls.

public class PCMovement : MonoBehaviour
{
	public GameObject pcTarget;				// Base the PC flies to
	public GameObject tutorial;				// Tutorial shown at the start of a round
	public GameObject ps_DeathScene;		// Death particle of the current skin
	public float speed;						// Current flight speed
	public float storeSpeed;				// Normal flight speed
	public float DashSpeed;					// Flight speed with the Speed power up
	public bool canMove;					// Flag - PC takes taps
	public bool moving;						// Flag - PC is flying
	public bool bl_reviving;				// Flag - PC is being sent back by the God skin
	public bool useFireAttack;				// Flag - set when a point is taken
	public int resAmount;					// Times the PC was sent back
	public string skinChosen;				// Name of the current skin
	public AudioClip standardMusic;			// In game music
	public AudioClip discoMusic;			// In game music for the Disco skin

	private Rigidbody2D rb;					// Rigidbody reference
	private LevelManager lm_script;			// Reference to level manager
	private GameManager gameManagerScript;	// Reference to game manager
	private GameObject shield;				// Shield child
	private GameObject currentSkin;			// Skin object under the PC
	private bool dashFlight;				// Flag - current flight started at DashSpeed

	// References are taken here because LevelManager.Start calls ResetPCPos before this Start
	void Awake()
	{
		rb = GetComponent<Rigidbody2D>();
		lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();

		foreach (Transform child in transform)
		{
			if (child.name == "Shield")
			{
				shield = child.gameObject;
			}
		}
	}

	void Update()
	{
		// Tap - fly to the nearest base
		if (gameManagerScript.GameState == "InGame" && !lm_script.Pause && canMove && !lm_script.pc_Dead)
		{
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				Vector2 touchPos = Input.GetTouch(0).position;
				Vector2 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(touchPos.x, touchPos.y, -Camera.main.transform.position.z));

				float nearest = Mathf.Infinity;
				foreach (GameObject pointSpawn in lm_script.pointSpawns)
				{
					float distance = Vector2.Distance(worldPoint, pointSpawn.transform.position);
					if (distance < nearest)
					{
						nearest = distance;
						pcTarget = pointSpawn;
					}
				}

				GameObject.Find("InputPosition").transform.position = pcTarget.transform.position;
				tutorial.SetActive(false);
				moving = true;
				dashFlight = speed == DashSpeed;
			}
		}

		if (lm_script.Pause)
		{
			rb.velocity = Vector2.zero;
		}
		else if (moving && pcTarget != null)
		{
			Vector2 toTarget = pcTarget.transform.position - transform.position;

			// Land
			if (toTarget.magnitude <= speed * Time.deltaTime)
			{
				Vector3 position = pcTarget.transform.position;
				position.z = transform.position.z;
				transform.position = position;

				rb.velocity = Vector2.zero;
				moving = false;

				GameObject.Find("SafeZonePulse").SendMessage("SetLoop", pcTarget);
				GameObject.Find("SafeZonePulse").SendMessage("StartLoop");

				// A dash ends the Speed power up
				if (dashFlight)
				{
					speed = storeSpeed;
					lm_script.dashLight.GetComponent<SpriteRenderer>().enabled = false;
					dashFlight = false;
				}
			}
			else
			{
				rb.velocity = toTarget.normalized * speed;
			}
		}
	}

	public void ResetPCPos()
	{
		rb.velocity = Vector2.zero;
		moving = false;
		canMove = true;
		speed = storeSpeed;
		bl_reviving = false;
	}

	// Replaces the skin under the PC, the skin's power sets the speeds and coin values
	public void SetSkin(string name, GameObject sprite, GameObject deathParticle)
	{
		skinChosen = name;
		ps_DeathScene = deathParticle;

		if (currentSkin != null)
		{
			Destroy(currentSkin);
		}

		currentSkin = Instantiate(sprite, transform.position, transform.rotation) as GameObject;
		currentSkin.transform.parent = transform;

		LevelManager.ResetGameMusic();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "DeathBall" && !bl_reviving)
		{
			GodSkinPower god = GetComponentInChildren<GodSkinPower>();

			if (lm_script.turnShieldOn)
			{
				// Shield spent on this ball
				lm_script.turnShieldOn = false;
				shield.GetComponent<SpriteRenderer>().enabled = false;
				lm_script.shieldLight.GetComponent<SpriteRenderer>().enabled = false;
				other.gameObject.SetActive(false);
			}
			else if (god != null && !god.sendOnce)
			{
				god.resurrect(lm_script.pcStartBase);
			}
			else
			{
				// Death - LevelManager's reset sets the PC active again
				Instantiate(ps_DeathScene, transform.position, transform.rotation);
				rb.velocity = Vector2.zero;
				moving = false;
				lm_script.pc_Dead = true;
				gameManagerScript.GameState = "Results";
				gameObject.SetActive(false);
			}
		}
		else if (other.tag == "Shield")
		{
			lm_script.turnShieldOn = true;
			shield.GetComponent<SpriteRenderer>().enabled = true;
			TakePowerUp(lm_script.shieldLight, "ShieldOn", other.tag);
		}
		else if (other.tag == "SlowTime")
		{
			lm_script.slowTime = true;
			TakePowerUp(lm_script.clockLight, "SlowTime", other.tag);
		}
		else if (other.tag == "Speed")
		{
			speed = DashSpeed;
			TakePowerUp(lm_script.dashLight, "SpeedUp", other.tag);
		}
		else if (other.tag == "Bomb")
		{
			lm_script.bombActive = true;
			TakePowerUp(GameObject.Find("Bomblight"), "BombOn", other.tag);
		}
	}

	// Lights the power up's icon, shows its label and its timer bar
	private void TakePowerUp(GameObject light, string label, string power)
	{
		light.GetComponent<SpriteRenderer>().enabled = true;
		GameObject.Find("TextMesh").SendMessage(label);
		GameObject.Find("TextMesh").SendMessage("Play");
		GameObject.Find("TimerData").SendMessage("SpawnBar", power);
	}
}
