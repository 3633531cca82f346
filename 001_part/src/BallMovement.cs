using UnityEngine;

// BallMovement - Attach to DeathBall
// Sends the ball off in a random direction and keeps it at its speed.

public class BallMovement : MonoBehaviour
{
	public float speed = 15;				// Ball speed
	public Vector3 prePauseVelocity;		// Velocity stored by the pause button
	private Rigidbody2D rb;					// Rigidbody reference
	private LevelManager lm_script;			// Reference to level manager

	void OnEnable()
	{
		rb = GetComponent<Rigidbody2D>();

		float angle = Random.Range(0f, 360f) * Mathf.Deg2Rad;
		rb.velocity = new Vector2(Mathf.Cos(angle), Mathf.Sin(angle)) * speed;
	}

	void Start()
	{
		lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
	}

	void Update()
	{
		// The resume button gives back prePauseVelocity
		if (lm_script.Pause)
		{
			rb.velocity = Vector2.zero;
		}
		else if (rb.velocity != Vector2.zero)
		{
			rb.velocity = rb.velocity.normalized * (lm_script.slowTime ? speed / 2 : speed);
		}
	}

	// Turn back when leaving the play area
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == "Border")
		{
			rb.velocity = -rb.velocity;
		}
	}
}
