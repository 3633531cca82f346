/*
 * Store toggle for one power-up: a click either buys it, charging Cost to GameManager.Money and
 * adding item to the ItemManager's equipped list, or refunds and removes it. storeTempCost holds
 * what has been paid since the last InGame frame. Update zeroes it during play so purchases stick,
 * and refunds it when the state is neither InGame nor LoadOut. A failed purchase sets flashRed,
 * and Update then fades the shared CoinBoarderRed sprite in and out. Start must run before Reset,
 * Update or a click, because it finds every object those methods use.
 */
using UnityEngine;

public class EquipItem : MonoBehaviour
{

    public GameObject item;
    GameObject boxOutline;
    ItemManager itemManagerScript;

    /// <summary>
    /// Price charged when the item is selected and given back when it is deselected.
    /// </summary>
    public float Cost;
    /// <summary>
    /// Running total paid during the current loadout. Example: with Cost 50, selecting makes it 50
    /// and deselecting brings it back to 0.
    /// </summary>
    public float storeTempCost;

    GameManager gameManagerScript;

    public GameObject guiSymbol;
    public GameObject guiNotSelected;

    SpriteRenderer spriteRenderer;

    bool flashRed = false;
    /// <summary>
    /// Half-period in seconds of the PingPong that drives the red flash's alpha.
    /// </summary>
    float flashRedTimer = 0.5f;
    SpriteRenderer flashRedSprite;
    int iFlash = 0;
	GameObject textBlue;	
	GameObject whiteBorder;

    int fuseboxx_Cost = 100;
	// Use this for initialization
	void Start ()
	{
	    itemManagerScript = GameObject.Find("ItemManager").GetComponent<ItemManager>();
        gameManagerScript = GameObject.Find("LevelManager").GetComponent<GameManager>();
        flashRedSprite = GameObject.Find("CoinBoarderRed").GetComponent<SpriteRenderer>();
	    spriteRenderer = GetComponent<SpriteRenderer>();


        //set alpha of flashRed to 0
        Color temp =flashRedSprite.color;
        // Keeps the red border invisible until a failed purchase sets flashRed.
        temp.a = 0;
        flashRedSprite.color = temp;


        // BoxOutline, TextBlue and WhiteBorder must be direct children with exactly these names,
        // because Reset, Update and OnMouseDown use them without null checks.
        foreach (Transform child in this.gameObject.transform )
        {
            if(child.name == "BoxOutline")
                boxOutline = child.gameObject;
			else if(child.name == "TextBlue")
				textBlue = child.gameObject;		
			else if(child.name == "WhiteBorder")
				whiteBorder = child.gameObject;
           
        }
		
        
	

	}

    /// <summary>
    /// Restores the unselected look (the not-selected icon and white border shown, the highlight
    /// hidden) without changing money or the equipped list.
    /// </summary>
    public void Reset()
    {
        guiNotSelected.GetComponent<SpriteRenderer>().enabled = true;
        if (guiSymbol != null)
        {
            guiSymbol.GetComponent<SpriteRenderer>().enabled = false;
            guiSymbol.GetComponentInChildren<SpriteRenderer>().enabled = false;
        }
        boxOutline.GetComponent<SpriteRenderer>().enabled = false;
		textBlue.renderer.enabled = false;
		whiteBorder.GetComponent<SpriteRenderer>().enabled = true;

    }
	// Update is called once per frame
	void Update ()
	{
	    if (gameManagerScript.GameState == "InGame")
	    {
	        // Zeroing this on every frame of play makes the loadout's purchases final, so the
	        // refund branch below cannot return them later.
	        storeTempCost = 0;
            spriteRenderer.enabled = false;
			textBlue.renderer.enabled = false;
            boxOutline.GetComponent<SpriteRenderer>().enabled = false;
			whiteBorder.GetComponent<SpriteRenderer>().enabled = true;
        }
        else if( gameManagerScript.GameState == "LoadOut")
        {
        }
        else
        {
			
            // Any state other than InGame or LoadOut resets the selection view and gives
            // storeTempCost back to Money. After the first such frame the total is 0, so later
            // frames add nothing. The equipped list is not changed here.
            spriteRenderer.enabled = false;
            if (guiSymbol != null)
            {
                guiSymbol.GetComponent<SpriteRenderer>().enabled = false;
                guiSymbol.GetComponentInChildren<SpriteRenderer>().enabled = false;
            }
            boxOutline.GetComponent<SpriteRenderer>().enabled = false;
			textBlue.renderer.enabled = false;
			whiteBorder.GetComponent<SpriteRenderer>().enabled = true;
            guiNotSelected.GetComponent<SpriteRenderer>().enabled = true;

            GameManager.Money += storeTempCost;
            storeTempCost = 0;
        }

	    if (flashRed)
	    {
            
            flashRedSprite.enabled = true;
            // PingPong(Time.time, 0.5) runs 0 to 0.5 and back each second, and dividing by 0.5
            // turns that into t from 0 to 1, which becomes the alpha.
            float t = Mathf.PingPong(Time.time, flashRedTimer) / flashRedTimer;
            float moneyColor = Mathf.Lerp(0, 1, t);

            Color c = flashRedSprite.color;
            c.a = moneyColor;
           flashRedSprite.color = c;

            // The flash ends on the first frame where t is 0.1 or less. Its length therefore
            // depends on where Time.time sits in the cycle when flashRed is set.
            if (t <= 0.1f)
            {
                moneyColor = 0;
                c.a = moneyColor;
                flashRedSprite.color = c;
                flashRed = false;
                flashRedSprite.enabled = false;
            }

	    }
	}

    void OnMouseDown()
    {
        // The sprite's enabled flag is the selection state; flipping it first decides whether this
        // click buys or refunds.
        spriteRenderer.enabled = !spriteRenderer.enabled;


        if (spriteRenderer.enabled)
        {
                // CanAfford plays the failure sound itself when the balance is short.
                var canAfford = CanAfford();
                if (canAfford)
                {
                    AudioBank.RecieveSound(8, false);
                    itemManagerScript.li_equippedPowerUps.Add(item);
                    GameManager.Money -= Cost;
                    gameManagerScript.perkedUsed++;
                    storeTempCost += Cost;

                    if (guiSymbol != null)
                    {
                        guiNotSelected.GetComponent<SpriteRenderer>().enabled = false;
                        guiSymbol.GetComponent<SpriteRenderer>().enabled = true;
                        boxOutline.GetComponent<SpriteRenderer>().enabled = true;
						textBlue.renderer.enabled = true;
						whiteBorder.GetComponent<SpriteRenderer>().enabled = false;
                    }
                }
                else
                {
                    if (guiSymbol != null)
                    {
                        guiNotSelected.GetComponent<SpriteRenderer>().enabled = true;
                        guiSymbol.GetComponent<SpriteRenderer>().enabled = false;
                        boxOutline.GetComponent<SpriteRenderer>().enabled = false;
						whiteBorder.GetComponent<SpriteRenderer>().enabled = true;
						textBlue.renderer.enabled = false;
                    }
                    // An unaffordable click leaves the item unselected, so the next click tries to
                    // buy again instead of refunding.
                    spriteRenderer.enabled = false;

                    flashRed = true;

                }
                

		


            // The balance is written only on the buy path and only if a Coins entry already
            // exists.
            if (PlayerPrefs.HasKey("Coins"))
            {
                PlayerPrefs.SetFloat("Coins", GameManager.Money);
            }
        }
        else
        {
            AudioBank.RecieveSound(9, false);

            // i tracks the index of go so RemoveAt drops that entry. The break right after removal
            // stops the foreach from continuing over the changed list.
            int i = 0;
            foreach (GameObject go in itemManagerScript.li_equippedPowerUps)
            {
                if (go.gameObject == item.gameObject)
                {
                    GameManager.Money += Cost;
                    storeTempCost -= Cost;
                    gameManagerScript.perkedUsed--;
                    itemManagerScript.li_equippedPowerUps.RemoveAt(i);
                    if (guiSymbol != null)
                    {
                        guiSymbol.GetComponent<SpriteRenderer>().enabled = false;
                        boxOutline.GetComponent<SpriteRenderer>().enabled = false;
						textBlue.renderer.enabled = false;
						whiteBorder.GetComponent<SpriteRenderer>().enabled = true;
                        guiNotSelected.GetComponent<SpriteRenderer>().enabled = true;
                    }
                    break;
                }
                i++;
            }
        }
    }

    /// <summary>
    /// Affordable when Money minus Cost is at least zero, so Money equal to Cost passes. Example:
    /// Money 30 and Cost 50 give -20, so sound 5 plays and the result is false.
    /// </summary>
    bool CanAfford()
    {
        var temp = GameManager.Money;
        var chkMoney = GameManager.Money - Cost;

        if (chkMoney >= 0)
            return true;
        else
        {
            AudioBank.RecieveSound(5, false);
            return false;
    
        }
 
    }
}
