using UnityEngine;

/// <summary>
/// Two-tab switch: pressing this button shows its own highlight and scroll box and hides the other
/// button's.
/// </summary>
public class shopChangeButtons : MonoBehaviour {
  public string changeShop;
  public string otherButton;
  private GameObject otherButtonPressed;
  public GameObject Pressed; // this object is the sprite fully colored
  public GameObject unPressed; // not really being used for a gray out effect but could be.
  public bool setactive;
  private bool setActiveOn = false;
  public GameObject buttonScrollBox;
  public GameObject otherButtonScrollBox;
  // Use this for initialization
  void Start () {
  // Only the first child named "ButtonPressed" is used.
  foreach (Transform child in transform) {
    if(child.gameObject.name == "ButtonPressed"){
      Pressed = child.gameObject;
      if(setactive){
        Pressed.SetActive(setActiveOn);
      }
      break;
    }
  }
  // The other button is found by name, so it must be active at Start or Find returns null and the
  // loop throws.
  foreach (Transform child in GameObject.Find(otherButton).transform) {
    if(child.gameObject.name == "ButtonPressed"){
      otherButtonPressed = child.gameObject;
      break;
    }
  }
  }
  // Update is called once per frame
  void Update () {
  }

  void OnMouseDown() {
    AudioBank.RecieveSound(1,false);
    Pressed.SetActive(true);
    otherButtonPressed.SetActive(false);
    buttonScrollBox.gameObject.SetActive(true);
    otherButtonScrollBox.gameObject.SetActive(false);
    // The tab string is shared with any code that reads ShopPanelManager.tabSelected.
    ShopPanelManager.tabSelected = changeShop;
  }
}
