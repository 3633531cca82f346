using UnityEngine;
using System;

/**
Bounce scene on runtime
*/

[Serializable]

public class BallBounceJava : MonoBehaviour
{
    public Vector3 velocity;
    public float speed;

    public virtual void Awake()
    {
        // Global direction vector + ( speed * time * delta )
        velocity = transform.forward;
        // Overrides any speed set in the inspector.
        speed = 20;
    }

    public virtual void Update()
    {
        // Translate the ball
        transform.position = transform.position + velocity * Time.deltaTime * speed;
    }

    // Bounce!
    public virtual void OnCollisionEnter(Collision info)
    {
        // A contact whose surface the ball already moves away from leaves it, so two contacts
        // with the same normal reflect once.
        foreach (var contact in info.contacts)
        {
            var normalizedNormal = Vector3.Normalize(contact.normal);
            if (Vector3.Dot(velocity, normalizedNormal) >= 0)
                continue;
            // Reflects velocity about the unit normal; with the negation below this gives v -
            // 2(v·n)n. Example: v=(1,-1,0), n=(0,1,0) becomes (1,1,0).
            velocity = ( (2 * Vector3.Dot(velocity, normalizedNormal)) 
                * normalizedNormal) - velocity;

            // invert velocity
            velocity = velocity * -1;
        }
    }

    public virtual void Main() {}
}
