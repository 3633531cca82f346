/*
 * Turns touches into clicks: for each touch that began this frame, it raycasts from the main
 * camera and sends OnMouseDown to the hit object. Only 3D colliders are hit.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour
{
    void Update()
    {
        // mouse/touch
        RaycastHit hit = new RaycastHit();
        for (int i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
            {
                // Construct a ray from the current touch coordinates
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                if (Physics.Raycast(ray, out hit))
                {
                    hit.transform.gameObject.SendMessage("OnMouseDown");
                }
            }
        }
    }
}
