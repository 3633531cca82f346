/*
 * Slides the object between two anchors, ShopPos1 on the right and ShopPos2 on the left. MoveRight
 * and MoveLeft act only when the object is at the opposite anchor: they set a direction flag and
 * update curPos at once. Update then moves the object each frame until it is within 2 units of the
 * target. Finally it snaps to the anchor's x and z while keeping its own y.
 */
using UnityEngine;

public class ShopMovementV2 : MonoBehaviour
{

    public GameObject posRight;
    public GameObject posLeft;
    bool moveright = false;
    bool moveleft = false;
    GameObject curPos;
    public float speed = 20;
    // Use this for initialization
    void Start()
    {
        posRight = GameObject.Find("ShopPos1");
        posLeft = GameObject.Find("ShopPos2");

        curPos = posRight;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveright)
        {
            // Translate moves along the object's local right axis at speed units per second. For
            // example, speed 20 at 60 fps is about 0.33 units per frame.
            if (Vector3.Distance(transform.position, posRight.transform.position) > 2)
            {
                transform.Translate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                Vector3 pos = posRight.transform.position;
                pos.y = transform.position.y;
                transform.position = pos;
          
                // Clearing both flags ends the slide; curPos was already set when the slide began.
                moveright = false;
                moveleft = false;
            }
        }
        else if(moveleft)
        {
            if (Vector3.Distance(transform.position, posLeft.transform.position) > 2)
            {
                transform.Translate(Vector3.right * -speed * Time.deltaTime);
            }
            else
            {
                Vector3 pos = posLeft.transform.position;
                pos.y = transform.position.y;
                transform.position = pos;

                moveright = false;
                moveleft = false;
            }
        }
    }

    void MoveRight()
    {
        if (curPos == posLeft)
        {
            moveright = true;
            moveleft = false;
            curPos = posRight;
        }

       
    }

    void MoveLeft()
    {
        if (curPos == posRight)
        {
            moveleft = true;
            moveright = false;
            curPos = posLeft;
        }
    }
}
