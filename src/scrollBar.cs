/*
 * Swipe scroll for a shop bar. While the pointer is over the object, OnMouseOver reads all
 * touches. A Began touch records its start time and position. A Moved touch then counts as a swipe
 * if it is mostly horizontal, more than 10 pixels from the start and under 3 seconds old. Each
 * qualifying Moved touch shifts the local x by 2.3 in the swipe's direction.
 */
using UnityEngine;

public class scrollBar : MonoBehaviour
{
    Vector3 lastmousePos;
    GameManager gameManagerScript;
    Vector3 touchPos;

     private Vector2 fingerStartPos = Vector2.zero; 
		private float fingerStartTime = 0.0f;
    /// <summary>
    /// Thresholds for a swipe: distance is in screen pixels and time is in seconds.
    /// </summary>
    private float minSwipeDist = 10.0f;
    private float maxSwipeTime = 3f;
    private bool isSwipe = false;

    bool swipeFinished = true;
    float timer = 0.5f;

    // Use this for initialization
	void Start ()
	{
	    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
	}

	// Update is called once per frame
	void Update () {
	
        if(gameManagerScript.GameState == "Shop")
        {
        }

    }

    void OnMouseDown()
    {
        swipeFinished = false;
    }
    void OnMouseExit()
    {
        timer = 0.5f;
        this.lastmousePos = touchPos;
        swipeFinished = true;
    }

    void OnMouseOver()
    {
        if (Input.touchCount > 0)
        {
            foreach (Touch touch in Input.touches)
            {
                switch (touch.phase)
                {
                    case TouchPhase.Began:
                        /* this is a new touch */
                        isSwipe = true;
                        fingerStartTime = Time.time;
                        fingerStartPos = touch.position;
                        break;
                        
                    case TouchPhase.Canceled:
                        /* The touch is being canceled */
                        isSwipe = false;
                        break;

                    case TouchPhase.Moved:
                        // Both values are measured from the Began touch. isSwipe stays true after
                        // a shift, so every later Moved frame of the same touch shifts again.
                        float gestureTime = Time.time - fingerStartTime;
                        float gestureDist = (touch.position - fingerStartPos).magnitude;

                        if (isSwipe && gestureTime < maxSwipeTime && gestureDist > minSwipeDist)
                        {
                            Vector2 direction = touch.position - fingerStartPos;
                            Vector2 swipeType = Vector2.zero;

                            // Vertical swipes, and swipes whose x and y are equal in size, leave
                            // swipeType at zero and move nothing. For example, direction (30, 10)
                            // gives (1, 0), a right swipe.
                            if (Mathf.Abs(direction.x) > Mathf.Abs(direction.y))
                            {
                                //The swipe is predominantly horizontal.
                                swipeType = Vector2.right * Mathf.Sign(direction.x);
                            }

                            if (swipeType.x != 0.0f)
                            {
                                Vector3 position = transform.localPosition;
                                if (swipeType.x > 0)
                                {
                                    // RIGHT swipe
                                    position.x += swipeType.x + 1.3f;
                                    transform.localPosition = position;
                                }
                                else
                                {
                                    // LEFT swipe
                                    position.x += swipeType.x - 1.3f;
                                    transform.localPosition = position;
                                }
                            }
                        }
                        break;
                }
            }
        }
    }
}
