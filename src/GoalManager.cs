using UnityEngine;
using System.Collections.Generic;

// GoalManager - Attach to GoalManager
// Keeps the goal list, the current goal and the saved list of goals given.

public class GoalManager : MonoBehaviour
{
	public static int goalID;			// Id of the current goal
	public List<Goal> li_Goals = new List<Goal>()	// All goals, in the order they are given
	{
		new Goal { id = 1, text = "Set a new high score", target = 1, reward = 100 },
		new Goal { id = 2, text = "Take a power-up into a round", target = 1, reward = 150 },
		new Goal { id = 3, text = "Take two power-ups into a round", target = 2, reward = 250 },
		new Goal { id = 8, text = "Score 10 in one round", target = 10, reward = 200 },
		new Goal { id = 9, text = "Have 5 balls in play", target = 5, reward = 300 },
	};
	public List<Goal> li_usedGoals = new List<Goal>();	// Goals given so far, last is the current goal
	private LevelManager lm_script;		// Reference to level manager

	void Start()
	{
		lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();

		// Saved ids are mapped back to the goal list
		string usedGoals = PlayerPrefs.GetString("UsedGoals");
		foreach (string savedID in usedGoals.Split(','))
		{
			foreach (Goal goal in li_Goals)
			{
				if (savedID == "" + goal.id)
				{
					li_usedGoals.Add(goal);
				}
			}
		}

		// New game
		if (li_usedGoals.Count == 0)
		{
			AssignNewGoal();
		}
		else
		{
			goalID = CurrentGoal().id;
		}
	}

	// Gives the goal after the current one, starting over after the last
	public void AssignNewGoal()
	{
		int next = 0;
		if (li_usedGoals.Count > 0)
		{
			next = (li_Goals.IndexOf(CurrentGoal()) + 1) % li_Goals.Count;
		}

		li_usedGoals.Add(li_Goals[next]);
		goalID = li_Goals[next].id;
		SaveGoalLists();
	}

	public void CheckIfGoalComplete(int value)
	{
		if (value >= CurrentGoal().target)
		{
			lm_script.goalComplete = true;
		}
	}

	public string UpdateResultsScreenGoal()
	{
		return CurrentGoal().text;
	}

	public string UpdateResultsScreenGoalReward()
	{
		return "" + CurrentGoal().reward;
	}

	public void SaveGoalLists()
	{
		List<string> ids = new List<string>();
		foreach (Goal goal in li_usedGoals)
		{
			ids.Add("" + goal.id);
		}

		PlayerPrefs.SetString("UsedGoals", string.Join(",", ids.ToArray()));
		PlayerPrefs.Save();
	}

	private Goal CurrentGoal()
	{
		return li_usedGoals[li_usedGoals.Count - 1];
	}
}
