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

	// Turn back into the play area across the side that was left
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.gameObject.name == "Border")
		{
			Vector2 away = transform.position - other.transform.position;
			Vector2 half = other.GetComponent<BoxCollider2D>().size / 2;
			Vector2 velocity = rb.velocity;

			if (Mathf.Abs(away.x) > half.x)
			{
				velocity.x = -Mathf.Sign(away.x) * Mathf.Abs(velocity.x);
			}
			if (Mathf.Abs(away.y) > half.y)
			{
				velocity.y = -Mathf.Sign(away.y) * Mathf.Abs(velocity.y);
			}
			rb.velocity = velocity;
		}
	}
}
