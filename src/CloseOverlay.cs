using UnityEngine;

public class CloseOverlay : MonoBehaviour {
  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// Hides the parent, which is the popup this button sits in.
  /// </summary>
  void OnMouseDown() {
    AudioBank.RecieveSound(1,false);
    transform.parent.gameObject.SetActive(false);
  }
}
