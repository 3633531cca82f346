/*
 * Draws an ellipse with a LineRenderer in local space and, while slow time is on and the game is
 * neither paused nor the PC dead, keeps it under the PC and removes vertices one at a time as a
 * countdown. Start finds the PC and LevelManager, then builds the points through CreatePoints.
 * Otherwise Update hides both the line and the Renderer. The shrink rate depends on bombActive:
 * one vertex every 0.09 s with the bomb, every 0.25 s without.
 */
using UnityEngine;

public class CircleRenderer : MonoBehaviour
{
    public int segments;
    public float xradius;
    public float yradius;

    LineRenderer line;
    int lineVertex;
    /// <summary>
    /// Seconds between vertex removals while the bomb is active; it is reset to this after each
    /// removal.
    /// </summary>
    float bombTimer = 0.09f;
    float slowTimer = 0.25f;
    LevelManager lm_Script;
    GameObject PC;

    void Start()
    {
        PC = GameObject.Find("PC");
        lm_Script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
        line = gameObject.GetComponent<LineRenderer>();
        line.SetVertexCount(segments + 1);
        line.useWorldSpace = false;
        lineVertex = segments;
        CreatePoints();
    }

    void Update()
    {
        if (!lm_Script.pc_Dead)
        {
            if (!lm_Script.Pause)
            {
                if (lm_Script.slowTime)
                {
                    line.enabled = true;
                    UpdatePosition();
                    DecreasePoints();
                }
                else
                {
                    line.enabled = false;
                    this.gameObject.GetComponent<Renderer>().enabled = false;
                }
            }
        }
        else
        {
            line.enabled = false;
            this.gameObject.GetComponent<Renderer>().enabled = false;
        }
    }
    void LateUpdate()
    {
        Vector3 pos = PC.transform.position;
        // Keeps its own height, so only x and z follow the PC.
        pos.y = this.transform.position.y;
        this.transform.position = pos;
    }
    void UpdatePosition()
    {
        Vector3 pos = PC.transform.position;
        pos.y = this.transform.position.y;
        this.transform.position = pos;
    }

    void DecreasePoints()
    {
        //if bomb is on
        if (lm_Script.bombActive)
        {
            bombTimer -= Time.deltaTime;

            // Dropping the count cuts the last point, so the outline shrinks from its end; with 36
            // segments the bomb empties it in about 3.24 s, and slow time alone in 9 s.
            if (bombTimer <= 0 && lineVertex > 0)
            {
                lineVertex--;
                line.SetVertexCount(lineVertex);
                bombTimer = 0.09f;
            }
        }
        else //else slowtime is on
        {
            slowTimer -= Time.deltaTime;

            if (slowTimer <= 0 && lineVertex > 0)
            {
                lineVertex--;
                line.SetVertexCount(lineVertex);
                slowTimer = 0.25f;
            }
        }
    }

    public void CreatePoints ()
    {
        lineVertex = segments;
        line.SetVertexCount(lineVertex);          

        float x;
        float y;
        float z = 0f;
        // Sin feeds x and cos feeds y, so the first point sits 20 degrees clockwise from the top
        // (+y).
        float angle = 20f;

        for (int i = 0; i < (segments + 1); i++)
        {
            // The count set above is segments, so the extra loop pass does nothing and SetPosition
            // stays within indices 0 to segments-1.
            if (i < segments)
            {
                x = Mathf.Sin(Mathf.Deg2Rad * angle) * xradius;
                y = Mathf.Cos(Mathf.Deg2Rad * angle) * yradius;

                line.SetPosition(i, new Vector3(x, y, z));

                // With 18 segments each step adds 20 degrees, closing the ring after 360.
                angle += (360f / segments);
            }
        }
    }
}
