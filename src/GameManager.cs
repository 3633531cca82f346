using UnityEngine;
using System.IO;

// GameManager - Attach to LevelManager
// Holds the game state, the wallet and the saved totals.

public class GameManager : MonoBehaviour
{
	public string GameState = "MainMenu";	// Current screen: MainMenu, LoadOut, Shop, Stats, Credits, InGame, Results
	public static float Money;				// Player wallet
	public float totalCoins;				// Coins earned over all rounds
	public int perkedUsed;					// Power ups taken into the round
	public float highScore;					// Best score
	public int totalPoints;					// Points taken over all rounds

	public static int gamesPlayed;			// Rounds played this session
	public static bool notBought;			// Ad turn flag for players who have not bought
	public static bool noAds;				// Adverts bought off
	public static string coinsSmallCost;	// Store price - small coin pack
	public static string coinsMediumCost;	// Store price - medium coin pack
	public static string coinsLargeCost;	// Store price - large coin pack
	public static string advertsOffCost;	// Store price - adverts off

	void Awake()
	{
		Load();
	}

	public void Save()
	{
		PlayerPrefs.SetFloat("Coins", Money);
		PlayerPrefs.SetFloat("HighScore", highScore);
		PlayerPrefs.SetFloat("TotalCoins", totalCoins);
		PlayerPrefs.SetInt("TotalPoints", totalPoints);
		PlayerPrefs.SetInt("NoAds", noAds ? 1 : 0);
		PlayerPrefs.Save();
	}

	public void Load()
	{
		Money = PlayerPrefs.GetFloat("Coins");
		highScore = PlayerPrefs.GetFloat("HighScore");
		totalCoins = PlayerPrefs.GetFloat("TotalCoins");
		totalPoints = PlayerPrefs.GetInt("TotalPoints");
		noAds = PlayerPrefs.GetInt("NoAds") == 1;
	}

	// Clears the saved prefs and every skin save file, then starts from a new game's values
	public void WipeSaveData()
	{
		PlayerPrefs.DeleteAll();

		foreach (string file in Directory.GetFiles(Application.persistentDataPath, "*.xml"))
		{
			File.Delete(file);
		}

		Money = 0;
		highScore = 0;
		totalCoins = 0;
		totalPoints = 0;
		noAds = false;
	}

	public void IncreaseMoney()
	{
		Money += 1000;
		Save();
	}
}
