using UnityEngine;

// BombRadiusMove - Attach to BombRadius
// Follows the PC for three seconds and puts away each death ball it touches.

public class BombRadiusMove : MonoBehaviour
{
	private LevelManager lm_script;		// Reference to level manager
	private GameObject PC;				// Reference to the player
	private float timer;				// Time left on the bomb

	void Start()
	{
		lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
		PC = GameObject.Find("PC");
	}

	void OnEnable()
	{
		timer = 3;
	}

	void Update()
	{
		Vector3 position = PC.transform.position;
		position.z = transform.position.z;
		transform.position = position;

		timer -= Time.deltaTime;

		if (timer <= 0)
		{
			lm_script.bombActive = false;
			gameObject.SetActive(false);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.tag == "DeathBall")
		{
			other.gameObject.SetActive(false);
		}
	}
}
