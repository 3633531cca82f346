using UnityEngine;

public class ShowOverlay : MonoBehaviour {
  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// Opens the popup through the BuySkin on this object's parent.
  /// </summary>
  void OnMouseDown() {
    AudioBank.RecieveSound(1,false);
    transform.parent.gameObject.GetComponent<BuySkin>().PopUp.SetActive(true);
  }
}
