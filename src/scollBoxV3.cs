/*
 * Runs a swipe-driven carousel. Horizontal swipes over this object's collider step curPoint
 * through movePoints, and Update slides the object along its own x axis toward that point. Once
 * within one unit it snaps x to the point. OnMouseOver reads touches only while no slide is
 * running. A swipe counts only if it takes under maxSwipeTime seconds, covers more than
 * minSwipeDist pixels and is more horizontal than vertical. lastPos records the point last
 * reached.
 */
using UnityEngine;

public class scollBoxV3 : MonoBehaviour 
{
  public GameObject[] movePoints;
  Vector2 fingerStartPos = Vector2.zero;
  
  bool isSwipe=false;
  float minSwipeDist = 10.0f;
  float maxSwipeTime = 3.0f;
  
  public int moveSpeed;
  
  /// <summary>
  /// Index of the target in movePoints; Start copies it into lastPos.
  /// </summary>
  public int curPoint = 1;
  public int lastPos;
  
  bool Move=false; 
  bool moveRight = false;
  bool moveLeft = false;
  float fingerStartTime = 0.0f;
  
  void Start()
  {
    
    lastPos = curPoint;
  }
  
  
  void Update()
  {
    
    
    if(Move == true)
    {
      ScrollMove();
    }

  }
  

  void ScrollMove()
  {
    Vector3 endPos =  movePoints[curPoint].transform.localPosition;
    float distance = Vector3.Distance(transform.localPosition, endPos);
    if(moveRight)
    {
      // A right slide advances only while the target index is above the last reached point.
      if(curPoint > lastPos)
      {
        if(distance < 1)
        {
            Move = false;
            moveLeft = false;
            moveRight = false;
            // Only x comes from the target point; y and z keep their current values.
            endPos.y = transform.localPosition.y;
            endPos.z = transform.localPosition.z;
            transform.localPosition = endPos;
            lastPos = curPoint;
        }
        
        else if(distance >= 1)
        {
            // Slides at 50 units per second along local x, never past the point.
            transform.Translate(Mathf.Min(50 * Time.deltaTime, distance), 0, 0);
        }
        
      }
    }
    else if(moveLeft)
    {
      if(distance < 1)
        {
            Move = false;
            moveLeft = false;
            moveRight = false;
            endPos.y = transform.localPosition.y;
            endPos.z = transform.localPosition.z;
            transform.localPosition = endPos;
            lastPos = curPoint;
        }
        
        else if(distance >= 1)
        {
            // Negative x moves left, capped at the remaining distance so one frame cannot
            // overshoot.
            transform.Translate(-Mathf.Min(50 * Time.deltaTime, distance), 0, 0);
        }
    }

  }

void OnMouseOver()
{

    // Swipes are ignored while a slide is running.
    if (Input.touchCount > 0 && Move != true)
    {    
    foreach(Touch touch in Input.touches)
    {
      switch (touch.phase)
      {
        case TouchPhase.Began:
          isSwipe = true;
          fingerStartTime = Time.time;
          fingerStartPos = touch.position;
          break;
        
        case TouchPhase.Canceled:
          isSwipe = false;
          break;
        
        case TouchPhase.Moved:
    
          // A touch from (100,200) to (130,205) within 3 s covers about 30.4 pixels, more than 10,
          // and counts as a right swipe.
          float gestureTime = Time.time - fingerStartTime;
          float gestureDist = (touch.position - fingerStartPos).magnitude;
    
          if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
          {
            Vector2 direction = touch.position - fingerStartPos;
            Vector2 swipeType = Vector2.zero;
    
            // Swipes that are mostly vertical leave swipeType at zero and are ignored.
            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                swipeType = Vector2.right * Mathf.Sign(direction.x);
    
            if (swipeType.x != 0.0f)
            {
              Vector3 startPos = transform.localPosition;
              
              if (swipeType.x > 0.0f)
              {
                 // These bounds keep curPoint between 0 and movePoints.Length-1.
                 if (curPoint < (movePoints.Length-1))
                 {
                   curPoint++;
                   Move = true;
                   moveRight = true;
                   moveLeft = false;
                 }
              }
              else
              {
                if (curPoint > 0)
                {
                  curPoint--;
                  Move = true;
                  moveLeft = true;
                  moveRight = false;
                }
              }
            }
          }
          break;
        }
      }
    }
}
}
