using UnityEngine;

/// <summary>
/// Turns this object to face the scene object named pointTarget.
/// </summary>
public class PointParticle : MonoBehaviour {
    private GameObject target;
    // Use this for initialization
    void Start () {
        target = GameObject.Find("pointTarget");    
	}
	// Update is called once per frame
	void Update () {
        // Throws every frame if pointTarget wasn't found in Start.
        transform.LookAt(target.transform);
	}
}
