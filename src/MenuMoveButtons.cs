using UnityEngine;

public class MenuMoveButtons : MonoBehaviour {
  public string SendMessage;
  public GameObject otherArrow;
  // Use this for initialization
  void Start () {
  }

  // Update is called once per frame
  void Update () {
  }

  /// <summary>
  /// Swaps this arrow for its partner and sends the method named in SendMessage to "ShopHolder";
  /// nothing fails if no receiver exists.
  /// </summary>
  void OnMouseDown() {
    otherArrow.SetActive(true);
    gameObject.SetActive(false);
    GameObject.Find("ShopHolder").SendMessage(SendMessage,SendMessageOptions.DontRequireReceiver);
  }
}
