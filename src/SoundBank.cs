using UnityEngine;
using System.Collections.Generic;

// SoundBank - Attach to LevelManager
// The game's sound effects, played by id through AudioBank.

public class SoundBank : MonoBehaviour
{
	[System.Serializable]
	public class Sound
	{
		public string name;				// Sound name
		public AudioClip audioClip;		// Sound clip
	}

	public List<Sound> li_Sounds = new List<Sound>();	// Sounds, index is the sound id
}
