using System;

// One goal: what to do, how much of it, and what it pays

[Serializable]
public class Goal
{
	public int id;			// Goal id, checked by the game code
	public string text;		// Text shown on the results screen
	public int target;		// Value to reach
	public float reward;	// Coins paid when complete
}
