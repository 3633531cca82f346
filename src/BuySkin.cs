/*
 * One shop skin entry. It keeps a string state ("Not Purchased", "Bought" or "Equipped"), shows
 * matching child sprites and pop-up text, and stores the state in its own XML file under
 * persistentDataPath, named after the GameObject. Start finds the children, links the pop-up's
 * BuyButton back to this entry and detaches the pop-up. Load then runs before Init_Buttons, so the
 * visuals follow the saved state. Equipping demotes any "Equipped" sibling under the same parent
 * to "Bought" and sends this skin's sprite to LevelManager.PC. Saved XML content is replaced by
 * Base64 ciphertext; Load decrypts it, deserializes, then encrypts it again.
 */
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System;
using System.Security.Cryptography;
using System.Text;

public class BuySkin : MonoBehaviour {
  public float cost = 0f;
  GameObject costSprite;
  GameObject purchasedSprite;
  GameObject equippedSprite;
  GameObject Coin;
  /// <summary>
  /// Compared as exact text everywhere. Init_Buttons does nothing for any other value.
  /// </summary>
  public string state;
  [HideInInspector]
 	public GameObject playerSprite;
  public int equippedItem;
  public string skinName;
  public MonoBehaviour power;
  public GameObject deathParticle;

  private PCMovement pcMovement;
  public string fileSaveName;
  [HideInInspector]
  public bool clicked;
  LevelManager lm_script;
  public GameObject PopUp;
  /// <summary>
  /// Set when an equipped skin loads. Update retries SendSkinToPC each frame until LevelManager.PC
  /// exists, then clears this flag.
  /// </summary>
  private bool waitforPC = false;
  private GameObject confirmUnlock;
  private GameObject popUpCoin;
  GameObject equipped;
  /// <summary>
  /// Half-period in seconds of the PingPong used for the red border flash.
  /// </summary>
  float flashRedTimer = .5f;

  /// <summary>
  /// Static scratch string shared by all instances for Encrypt and Decrypt results.
  /// </summary>
  private static string tempdata;
  System.IO.FileStream file;

  /// <summary>
  /// Static, so BuyButton can raise it without a reference. While it is true, every BuySkin's
  /// Update drives the same border sprite.
  /// </summary>
  public static bool flashRed = false;
  SpriteRenderer flashRedSprite;

  [HideInInspector]
 	public bool skinOwned = false;

  // Use this for initialization
  void Start () {
    lm_script = GameObject.Find("LevelManager").GetComponent<LevelManager>();
    flashRedSprite = GameObject.Find("CoinBoarderRedShop").GetComponent<SpriteRenderer>();
    // Start the border fully transparent so it is invisible until a flash.
    Color temp = flashRedSprite.color;
    temp.a = 0f;
    flashRedSprite.color = temp;


    foreach(Transform child in transform){
      if(child.gameObject.name == "Equipped"){
        equippedSprite = child.gameObject;
      }else if(child.gameObject.name == "Purchased"){
        purchasedSprite = child.gameObject;
      }else if(child.gameObject.name == "Cost"){
        costSprite = child.gameObject;
      }else if(child.gameObject.name == "Coin"){
        Coin = child.gameObject;
      }else if(child.gameObject.name == "PopUp"){
        PopUp = child.gameObject;

        foreach(Transform child1 in child.transform){
          if(child1.name == "PopUpText_COST"){
              // Points the price label at this entry, since BuyButton reads cost and state from
              // its parent field.
              child1.GetComponent<BuyButton>().parent = child.transform.parent.gameObject;
          }else if(child1.name == "PopUpText"){
            confirmUnlock = child1.gameObject;
          }else if(child1.name == "Coin"){
              popUpCoin = child1.gameObject;
          }else if(child1.name == "PopUpText_Equip"){
            equipped = child1.gameObject;
          }
        }
        PopUp.transform.parent = null; // needed to be here so it could be positioned easily in the editor

      }
    }

    // Start with these hidden so only Init_Buttons, after Load, decides what shows.
    equippedSprite.SetActive(false);
    purchasedSprite.SetActive(false);
    equipped.SetActive(false);
    if(PopUp != null){
      PopUp.SetActive(false);
    }
    // Load must come first because Init_Buttons reads state. With no save file, state keeps its
    // Inspector value.
    Load();
    Init_Buttons();
  }

  // Update is called once per frame
  void Update () {
    if(waitforPC){
      if(lm_script.PC != null){
        SendSkinToPC();
        waitforPC = false;
      }
    }
    if(flashRed){
      flashRedSprite.enabled = true;
      // PingPong goes 0 to 0.5 to 0 over each second, and dividing by flashRedTimer gives t from 0
      // to 1. Example: at Time.time 0.25, t is 0.5 and alpha is 0.5.
      float t = Mathf.PingPong(Time.time, flashRedTimer) / flashRedTimer;
      float alphaValue = Mathf.Lerp(0.0f,1.0f,t);
      Color temp = flashRedSprite.color;
      temp.a = alphaValue;
      flashRedSprite.color = temp;
      // The flash stops the first frame PingPong is at 0.05 or below, near each whole second. So
      // how long it lasts depends on when flashRed was set relative to Time.time.
      if(t <= .1){
        alphaValue = 0.0f;
        temp.a = alphaValue;
        flashRedSprite.color = temp;
        flashRed = false;
        flashRedSprite.enabled = false;
      }
    }
  }

  /// <summary>
  /// Equips a bought skin; an equipped sibling goes back to "Bought", as in SetToEquipped.
  /// </summary>
  public void ChangeState(){
    // "Not Purchased" changes nothing here but still reaches Save.
    if(state == "Not Purchased" ){
    }else if(state == "Bought"){
      state = "Equipped";
      equipped.SetActive(true);
      // Every sibling under the same parent must carry a BuySkin, or bs is null.
      foreach (Transform child in transform.parent.transform) {
        if(child.gameObject != this.gameObject){
          BuySkin bs = child.GetComponent<BuySkin>();
          if(bs.state == "Equipped"){
            bs.state = "Bought";
            // SetBought also sets the sibling's state and writes its save file.
            bs.SetBought();
          }
        }
      }
      SendSkinToPC();
    }
    Save();
  }

  /// <summary>
  /// Shows the purchased badge and the equip text, hides the cost and coin, marks the skin owned
  /// and saves.
  /// </summary>
  public void SetBought(){
    AudioBank.RecieveSound(13,false);
    equippedSprite.SetActive(false);
    purchasedSprite.SetActive(true);
    costSprite.SetActive(false);
    confirmUnlock.SetActive(false);
    equipped.SetActive(true);
    skinOwned = true;
    if(popUpCoin != null){
      popUpCoin.SetActive(false);
    }
    state = "Bought";
    Save();
  }

  /// <summary>
  /// Called by BuyButton after payment, or for an already bought skin. The skin is sent to the
  /// player before siblings are demoted; each demoted sibling saves itself in SetBought, and this
  /// entry saves last.
  /// </summary>
  public void SetToEquipped(){
    AudioBank.RecieveSound(13,false);
    GameManager.notBought = false;
    state = "Equipped";
    skinOwned = true;
    equippedSprite.SetActive(true);
    purchasedSprite.SetActive(false);
    costSprite.SetActive(false);
    confirmUnlock.SetActive(false);
    equipped.SetActive(true);
    if(popUpCoin != null){
      popUpCoin.SetActive(false);
    }
    SendSkinToPC();
    foreach (Transform child in transform.parent.transform) {
      if(child.gameObject != this.gameObject){
        BuySkin bs = child.GetComponent<BuySkin>();
        if(bs.state == "Equipped"){
          bs.state = "Bought";
          bs.SetBought();
        }
      }
    }
    Save();
  }

  /// <summary>
  /// Maps the loaded state onto the child sprites and pop-up text.
  /// </summary>
  private void Init_Buttons(){
    if(state == "Not Purchased"){
      equippedSprite.SetActive(false);
      purchasedSprite.SetActive(false);
      costSprite.SetActive(true);
      confirmUnlock.SetActive(true);
      equipped.SetActive(false);
      if(popUpCoin != null){
        popUpCoin.SetActive(true);
      }
    }else if(state == "Bought"){
      equippedSprite.SetActive(false);
      purchasedSprite.SetActive(true);
      costSprite.SetActive(false);
      confirmUnlock.SetActive(false);
      equipped.SetActive(true);
      if(popUpCoin != null){
        popUpCoin.SetActive(false);
      }
    }else if(state == "Equipped"){
      equippedSprite.SetActive(true);
      purchasedSprite.SetActive(false);
      costSprite.SetActive(false);
      equipped.SetActive(true);
      // Covers the case where PC doesn't exist yet at Start. The direct SendSkinToPC call below
      // handles the case where it already does.
      waitforPC = true;
      confirmUnlock.SetActive(false);
      if(popUpCoin != null){
        popUpCoin.SetActive(false);
      }
      SendSkinToPC();
      Save();
    }
  }

  void SaveOtherButtons(){
    foreach (Transform child in transform.parent.transform) {
      if(child.gameObject != this.gameObject){
        BuySkin bs = child.GetComponent<BuySkin>();
        bs.Save();
      }
    }
  }

  /// <summary>
  /// Does nothing if playerSprite or LevelManager.PC is missing. PC is switched on only for the
  /// SetSkin call and is always left inactive afterwards.
  /// </summary>
  private void SendSkinToPC(){
    if(playerSprite != null){
      if(lm_script.PC != null){
        lm_script.PC.SetActive(true);
        PCMovement pC = lm_script.PC.GetComponent<PCMovement>();
        pC.SetSkin(skinName,playerSprite, deathParticle);
        lm_script.PC.SetActive(false);
      }
    }
  }

  private void Save() {
    // The file name comes from the GameObject name, so two entries with the same name share one
    // file.
    fileSaveName = gameObject.name;
    var path = "/"+fileSaveName+".xml";

    SaveData activeData = new SaveData();

    // Used to serialize the object (turn it into XML)
    XmlSerializer serializer = new XmlSerializer(typeof(SaveData));

    // Opens a file to write to.
    file = System.IO.File.Create(Application.persistentDataPath + path);

    activeData.save_buttonState = state;
    activeData.save_clicked = clicked;
    activeData.save_skinOwned = skinOwned;

    serializer.Serialize(file, activeData);
    file.Close();
    XmlDocument xmlDoc = new XmlDocument();
    string doc = Application.persistentDataPath+path;
    xmlDoc.Load(doc);
    XmlElement root = xmlDoc.DocumentElement;

    int numChildNodes = root.ChildNodes.Count;

    // More than one child under the root means the element content is still plain, so it is
    // swapped for a single Base64 text node.
    if (numChildNodes > 1) {
      tempdata = BuySkin.Encrypt(root.InnerXml);
      root.RemoveAll();
      root.InnerText = tempdata;
      xmlDoc.Save(doc);
    }
  }


  /// <summary>
  /// A missing file leaves state, clicked and skinOwned unchanged.
  /// </summary>
  private void Load() {
    fileSaveName = gameObject.name;
    var path = "/"+fileSaveName+".xml";

    if(System.IO.File.Exists(Application.persistentDataPath + path)) {
       XmlDocument xmlDoc = new XmlDocument();
       // With no resolver, loading the file fetches no external DTDs or entities.
       xmlDoc.XmlResolver = null;
       string doc = Application.persistentDataPath+path;
       xmlDoc.Load(doc);
       XmlElement root = xmlDoc.DocumentElement;

       int numChildNodes = root.ChildNodes.Count;

       // Meaning the save's data is Encrypted, so it'll be decrypted
       if (numChildNodes <= 1) {
         tempdata = BuySkin.Decrypt(root.InnerText);
         root.InnerXml = tempdata;
         xmlDoc.Save(doc);
       }

      XmlSerializer serializer = new XmlSerializer(typeof(SaveData));
      FileStream file = new FileStream(Application.persistentDataPath+path,FileMode.Open,FileAccess.ReadWrite);

      SaveData data = serializer.Deserialize(file) as SaveData;
      file.Close();

      state = data.save_buttonState;
      clicked = data.save_clicked;
      skinOwned = data.save_skinOwned;

      // This re-encrypts the file after reading. A file that was plain to begin with is left
      // encrypted from now on.
      if (root.ChildNodes.Count > 1) {
        tempdata = BuySkin.Encrypt(root.InnerXml);
        root.RemoveAll();
        root.InnerText = tempdata;
        xmlDoc.Save(doc);
      }
    }
  }

  // Used for encrypting and decrypting saved data
  static byte[] key = Encoding.UTF8.GetBytes("12345678901234567890123456789012");

  /// <summary>
  /// Takes the UTF-8 bytes, encrypts them with Rijndael in ECB mode with PKCS7 padding using the
  /// static key, and returns Base64. Example: 40 bytes pad to 48, which is 64 Base64 characters.
  /// </summary>
  public static string Encrypt(string toEncrypt) {
    byte[] keyArray = key;
    byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

    RijndaelManaged rDel = new RijndaelManaged();
    rDel.Key = keyArray;
    rDel.Mode = CipherMode.ECB;
    rDel.Padding = PaddingMode.PKCS7;

    ICryptoTransform cTransform = rDel.CreateEncryptor();
    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

    return Convert.ToBase64String(resultArray, 0, resultArray.Length);
  }

  /// <summary>
  /// Reverses Encrypt. Text that is not Base64 throws FormatException, and wrong padding throws
  /// CryptographicException.
  /// </summary>
  public static string Decrypt(string toDecrypt) {
    byte[] keyArray = key;
    byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

    RijndaelManaged rDel = new RijndaelManaged();
    rDel.Key = keyArray;
    rDel.Mode = CipherMode.ECB;
    rDel.Padding = PaddingMode.PKCS7;

    ICryptoTransform cTransform = rDel.CreateDecryptor();
    byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

    return UTF8Encoding.UTF8.GetString(resultArray);
  }
}
