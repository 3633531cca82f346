using UnityEngine;

/// <summary>
/// Draws a fill bar with immediate-mode GUI, laid out for 1280x720 and scaled to the real screen.
/// </summary>
public class PowerBarV2 : MonoBehaviour 
{
    public float barDisplay; //between 0 and 1
    
    public Vector2 pos;
    public Vector2 size;
    public Texture2D fullTex;

    float originalWidth = 1280;  // define here the original resolution
    float originalHeight = 720; // you can modify them as you want     
    Vector3 scale;

    void Start()
    {

    }

    void Update()
    {

    }

   void DecreaseBar()
   {

   }

    void OnGUI()
    {
       // A 1920x1080 screen gives a scale of 1.5 on both axes.
       scale.x = Screen.width / originalWidth; // calculate hor scale
       scale.y = Screen.height / originalHeight; // this in the vert scale
       scale.z = 1;
       Matrix4x4 svMat = GUI.matrix; // save current matrix
       // substitute matrix - only scale is altered from standard
       GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);     
      
       // draw the filled-in part:
       GUI.BeginGroup(new Rect(pos.x, pos.y, size.x * barDisplay , size.y));
       // The group is only size.x * barDisplay wide, so this full-width texture is clipped; 0.4
       // shows 40%.
       GUI.DrawTexture(new Rect(0, 0, size.x, size.y), fullTex);
       GUI.EndGroup();
       GUI.matrix = svMat; // restore matrix
    }
}
