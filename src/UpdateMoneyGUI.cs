using UnityEngine;

public class UpdateMoneyGUI : MonoBehaviour
{
    float money;
    TextMesh textMesh;
	// Use this for initialization
	void Start ()
	{
	    // CoinsResults only ever shows the amount from Start, while other instances refresh every
	    // frame.
	    money = GameManager.Money;

        textMesh = GetComponent<TextMesh>();
	    textMesh.text = "" + GameManager.Money;
	}

    // Update is called once per frame
    void Update()
    {
        if (this.gameObject.name != "CoinsResults")
        {
            textMesh.text = "" + GameManager.Money;
        }
    }
}
