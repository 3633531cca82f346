using UnityEngine;

public class ScrollBoxV2 : MonoBehaviour {

  public Transform target;
  public float speed = 1f;
  public float smooth = 5f;
  private Vector3 touchPos;

  void Start() {
  }

  void Update()  {
  }
    void OnMouseDown() {
    }

    /// <summary>
    /// Runs on every frame the pointer is over the box, not only on a click.
    /// </summary>
    void OnMouseOver() {
      // ray cast code used to make the menu scroll to the location you touch
      RaycastHit hit;

      Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

      // The ray reaches 100 units and needs a 3D collider on this object.
      if (Physics.Raycast(ray, out hit, 100))
      {
        if(hit.collider.gameObject == gameObject)
        {
          // The hit point is converted to the box's local space, so only its x offset moves the
          // box.
          Vector3 clickPos = hit.transform.InverseTransformPoint(hit.point);
          // needed so that the object won't move on other x/y axis
          clickPos.y = 0;
          clickPos.z = 0;

          // Shifting by the negative offset brings the touched point toward the origin; a lerp
          // factor of 1 jumps straight there.
          Vector3 screenDestination = transform.localPosition - clickPos;
          // for no smoothing
          transform.localPosition = Vector3.Lerp(transform.localPosition, screenDestination, 1);
        }
      }
  }
}
