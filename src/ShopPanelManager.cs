using UnityEngine;

/// <summary>
/// tabSelected is static, so every scene and script shares one current tab, reset to "Skins" on
/// start.
/// </summary>
public class ShopPanelManager : MonoBehaviour {
  public static string tabSelected;
  private GameObject skinScrollBox;
  private GameObject coinsBox;
  // Use this for initialization
  void Start () {
    tabSelected = "Skins"; // default
    coinsBox = GameObject.Find("CoinsMenu");
  }

  // Update is called once per frame
  void Update () {
  }
}
