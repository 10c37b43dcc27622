/*
 * A cost label with a currency icon child "sprEMoney". Setting label writes the text and moves the
 * icon just right of it. type picks the icon sprite. Both setters need Awake to have found the
 * components, and Start reapplies the label text so the icon is placed from the start.
 */
using UnityEngine;

public class ItemCostObject : MonoBehaviour 
{
	public int type
	{
		set
		{
		    switch (value)
		    {
		        // Value 1 selects sIcon3. Every other value, including 2, selects sIcon4.
		        case 1:
                    {
                        sprCost.spriteName = "sIcon3";
                    }
		            break;
		        case 2:
		        default:
                    {
                        sprCost.spriteName = "sIcon4";
                    }
		            break;
		    }
		}
	}

	public string label
	{
		set
		{
			txtCost.text = value;
			if (txtCost.alignment == NGUIText.Alignment.Center || txtCost.alignment == NGUIText.Alignment.Automatic)
			{
				// The offset uses integer halving. For example, width 101 centered gives x = 50 +
				// 3 = 53, and left-aligned gives 104. Other alignments leave the icon where it is.
				sprCost.transform.localPosition = new Vector3(txtCost.width / 2 + 3, 2, 0);
			}
			else if (txtCost.alignment == NGUIText.Alignment.Left)
			{
                sprCost.transform.localPosition = new Vector3(txtCost.width + 3, 2, 0);
			}
		}
	}
	
	void Awake() 
    {
		txtCost = gameObject.GetComponent<UILabel>();
		sprCost = txtCost.transform.FindChild("sprEMoney").GetComponent<UISprite>(); 
	}
	
	void Start () {
	   label = txtCost.text; 
	}
	

	
	UILabel txtCost = null;
	UISprite sprCost = null;
}
