/*
 * When GameManager.Money is at least cost, a click deducts cost, asks GoalManager for a new goal,
 * saves the goal lists and saves the game; otherwise nothing happens.
 */
using UnityEngine;

public class skipGoalButton : MonoBehaviour
{
    GameManager gameManagerScript;
    GoalManager goalManagerScript;

    public float cost;
	// Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	    goalManagerScript = GameObject.Find("GoalManager").GetComponent<GoalManager>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
            if (GameManager.Money >= cost)
            {
                GameManager.Money -= cost;
                goalManagerScript.AssignNewGoal();
                goalManagerScript.SaveGoalLists();
                gameManagerScript.Save();
            }
  
    }
           
}
