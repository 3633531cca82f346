/*
 * Schedules its own GameObject for destruction time seconds after its first update.
 */
using UnityEngine;

public class destroyItemParticle : MonoBehaviour 
{
    public float time = 1.06f;

    void Start()
    {

    }

    void Update()
    {
        Destroy(this.gameObject, time);
    }
}
