using UnityEngine;

/// <summary>
/// Holds an unassigned GoalManager field and does nothing per frame.
/// </summary>
public class resultsScreenGoalText : MonoBehaviour
{
    GoalManager goalManagerScript;
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
