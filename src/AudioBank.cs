/*
 * Finds the LevelManager object by name on every call and, unless its LevelManager.disableAudio is
 * set, either makes clip id the source's looping clip or plays it once with PlayOneShot.
 */
using UnityEngine;

// AudioBank - plays a SoundBank sound on the LevelManager's AudioSource

public static class AudioBank
{
	public static void RecieveSound(int id, bool loop)
	{
		GameObject levelManager = GameObject.Find("LevelManager");

		if (!levelManager.GetComponent<LevelManager>().disableAudio)
		{
			AudioClip clip = levelManager.GetComponent<SoundBank>().li_Sounds[id].audioClip;
			AudioSource source = levelManager.GetComponent<AudioSource>();

			if (loop)
			{
				source.clip = clip;
				source.loop = true;
				source.Play();
			}
			else
			{
				source.PlayOneShot(clip);
			}
		}
	}
}
