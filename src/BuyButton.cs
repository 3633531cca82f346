/*
 * A clickable price label on a skin's purchase pop-up. Its parent field is filled in by
 * BuySkin.Start. A click charges GameManager.Money and tells that BuySkin to equip the skin; if
 * the player can't pay, it plays a sound and sets BuySkin.flashRed instead. While the shop is
 * open, Update keeps the label blank and green and the coin icon hidden once the skin is owned.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour {
  private BuySkin buyskinScript;
  public GameObject parent;
  GameManager gameManagerScript;
  // Use this for initialization
  void Start () {
    gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
  }

  // Update is called once per frame
  void Update () {
    // The parent null check matters because the link is only made when BuySkin.Start runs.
    if(gameManagerScript.GameState == "Shop" && parent != null){
        buyskinScript = parent.GetComponent<BuySkin>();
        if(buyskinScript.state == "Bought" || buyskinScript.state == "Equipped"){
          GetComponent<TextMesh>().text = "";
          GetComponent<TextMesh>().color = Color.green;
          foreach(Transform child in transform){
            if(child.name == "Coin"){
              child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
            }
          }
        }
    }
  }

  void OnMouseDown() {
    buyskinScript = parent.GetComponent<BuySkin>();
    // This passes when the player can afford the skin or already owns it. An owned skin is never
    // charged, because the deduction only runs for "Not Purchased". Example: Money 40, cost 50,
    // "Not Purchased" goes to the else branch.
    if(GameManager.Money >= buyskinScript.cost || buyskinScript.state == "Bought" || buyskinScript.state == "Equipped"){
      if(buyskinScript.state == "Not Purchased"){
        GameManager.Money -= buyskinScript.cost;
      }
      foreach(Transform child in transform){
        if(child.name == "Coin"){
          child.gameObject.GetComponent<SpriteRenderer>().enabled = false;
        }
      }
      if(buyskinScript.state == "Not Purchased"){
        GetComponent<TextMesh>().text = "";
        GetComponent<TextMesh>().color = Color.green;
        buyskinScript.SetToEquipped();
      }else if(buyskinScript.state == "Bought"){
        buyskinScript.SetToEquipped();
      }

      // transform.parent is the detached PopUp object, so a successful buy or equip closes the
      // pop-up.
      transform.parent.gameObject.SetActive(false);
    }else{
      AudioBank.RecieveSound(5,false);
      BuySkin.flashRed = true;
    }
  }
}
