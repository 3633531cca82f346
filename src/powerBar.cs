/*
 * Draws a bomb gauge with IMGUI, scaled to the screen, and drives its fill. While the game is
 * started and unpaused with a bomb equipped, Update first checks for overflow and then drains the
 * bar. IncreaseBar adds 0.30. When barDisplay passes 1, checkBar empties the bar, sets bombActive
 * and signals the "TextMesh" object to show the bomb label. showgold overlays the gold texture
 * until a coroutine clears it after 0.3 s.
 */
using UnityEngine;
using System.Collections;

public class powerBar : MonoBehaviour {

    public float barDisplay; //between 0 and 1
    public Vector2 pos;
    public Vector2 size;
    public Texture2D emptyTex;
    public Texture2D fullTex;
    public Texture2D gaugeGold;


    /// <summary>
    /// Seconds between drain steps.
    /// </summary>
    private float notMoveTimer = 0.5f;
    LevelManager lm_Script;
    PCMovement pm_script;
    float originalWidth = 1280;  // define here the original resolution
    float originalHeight = 720; // you can modify them as you want     
    float cooldown = 0.1f;
    Vector3 scale;

    public bool showgold;
    private Color guageAlpha;
    public float FadeTime = 2.0f;
    private bool alphaFinished;
    private float cooldownTime;
    private float FadeMax;


    // Use this for initialization
    void Start()
    {
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        pm_script = GameObject.Find("PC").GetComponent<PCMovement>();

    }

    void OnGUI()
    {
        if(lm_Script.StartGame == true && lm_Script.bombEquipped)
        {          
        // On a 1920x1080 screen both factors are 1.5, so pos and size are given in 1280x720 layout
        // units.
        scale.x = Screen.width / originalWidth; // calculate hor scale
        scale.y = Screen.height / originalHeight; // this in the vert scale
        scale.z = 1;
        Matrix4x4 svMat = GUI.matrix; // save current matrix
        // substitute matrix - only scale is altered from standard
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);

        GUI.BeginGroup(new Rect(pos.x, pos.y, size.x, size.y));
        GUI.DrawTexture(new Rect(0, 0, size.x, size.y), emptyTex);
        //increases bar fill-in
          GUI.BeginGroup(new Rect(0, 0, size.x * barDisplay , size.y));
          GUI.DrawTexture(new Rect(0, 0, size.x, size.y), fullTex);
          if (showgold == true)
          {
              GUI.DrawTexture(new Rect(0, 0, size.x, size.y), gaugeGold);
              // OnGUI can run several times per frame, so several coroutines may start while
              // showgold is true; each one clears it after 0.3 s.
              StartCoroutine(waitTime(0.3f));
          }
      
        GUI.EndGroup();
        GUI.EndGroup();
        GUI.matrix = svMat; // restore matrix

        }
    }
    // Update is called once per frame
    void Update()
    {
        if (lm_Script.StartGame == true && lm_Script.Pause == false && lm_Script.bombEquipped)
        {
            checkBar();
            DecreaseBar();
        }
    }

    void DecreaseBar()
    {
        notMoveTimer -= Time.deltaTime;
        // Drains 0.035 every 0.5 s, so a full bar empties in 29 steps, about 14.5 s. The last step
        // can leave it slightly below zero, such as 0.03 becoming -0.005.
        if (notMoveTimer < 0 && barDisplay > 0)
        {
            barDisplay = barDisplay - 0.035f;
            notMoveTimer = 0.5f;
        }
    }

    IEnumerator waitTime(float wait)
    {
        yield return new WaitForSeconds(wait);
        showgold = false;
    }
    public void IncreaseBar ()
    {
        barDisplay = barDisplay + 0.30f;
    }

    void checkBar()
    {
        // Strictly above 1: four IncreaseBar calls from empty give 1.2 and trigger the bomb, while
        // three give at most 0.9.
        if (barDisplay >1)
        {
            barDisplay = 0.0f;
            lm_Script.bombActive = true;
            // BombOn goes first so the label's sprite is set before Play starts its growth;
            // DontRequireReceiver lets a missing handler pass silently.
            GameObject.Find("TextMesh").SendMessage("BombOn", SendMessageOptions.DontRequireReceiver);
            GameObject.Find("TextMesh").SendMessage("Play", SendMessageOptions.DontRequireReceiver);
        }
    }

}
