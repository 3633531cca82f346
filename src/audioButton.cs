/*
 * Mute toggle whose sprite shows the muted state. Enabling it on a music button stops the main
 * camera's AudioSource and sets its volume to 0. On any other button it sets
 * LevelManager.disableAudio instead. Disabling the toggle undoes this, and music returns at volume
 * 0.2.
 */
using UnityEngine;

public class audioButton : MonoBehaviour
{
    SpriteRenderer sprite;
    LevelManager lm_script;
    public bool isMusic = false;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
        lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    }

    void OnMouseDown()
    {
        sprite.enabled = !sprite.enabled;

        if (sprite.enabled)
        {
            if (isMusic)
            {
                Camera.main.GetComponent<AudioSource>().Stop();
                Camera.main.GetComponent<AudioSource>().volume = 0;
            }
            else
                lm_script.disableAudio = true;
        }
        else
        {
            if (isMusic)
            {
                Camera.main.GetComponent<AudioSource>().Play();
                Camera.main.GetComponent<AudioSource>().volume = 0.2f;
            }
            else
                lm_script.disableAudio = false;
        }
    }
}
