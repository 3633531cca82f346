using UnityEngine;

public class ShowLeaderboard : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnMouseDown()
    {
        AudioBank.RecieveSound(1, false);

        // When not logged on, Init runs first and the leaderboard is requested straight after it
        // in the same tap.
        if (LeaderBoardManager.LoggedOn)
        {
            LeaderBoardManager.ShowLeaderboard();
        }
        else
        {
            LeaderBoardManager.Init();
            LeaderBoardManager.ShowLeaderboard();
        }
    }
}
