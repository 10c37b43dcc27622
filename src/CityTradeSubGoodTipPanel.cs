/*
 * Shows a tooltip for one trade good. Show activates the panel, cancels pending Invoke calls,
 * clears the fields and fills them from the goods config. Clicking the background mask hides it
 * again.
 */
using UnityEngine;

public class CityTradeSubGoodTipPanel : MonoBehaviour
{
    GameObject sprMask;
    GameObject goPanel;
    UITexture iconItem;
    UISprite sprQuery;
    UILabel txtItemName;
    UILabel txtDesc;
    
    private int saveGoodTypeID;

    void Awake()
    {
        sprMask = transform.FindChild("bgMask").gameObject;
        UIEventListener.Get(sprMask).onClick = onMaskClickEvent;

        goPanel = transform.FindChild("TipsPanel").gameObject;
        iconItem = goPanel.transform.FindChild("ItemIcon/icon").GetComponent<UITexture>();
        sprQuery = goPanel.transform.FindChild("ItemIcon/sprQuery").GetComponent<UISprite>();
        txtItemName = goPanel.transform.FindChild("txtItemName").GetComponent<UILabel>();
        txtDesc = goPanel.transform.FindChild("txtDesc").GetComponent<UILabel>();
    }

    /// <summary>
    /// The value is looked up with GetGoodInfoByID, the same lookup the sale page uses for
    /// nGoodsID.
    /// </summary>
    public void Show(int nGoodTypeID)
    {
        gameObject.SetActive(true);
        CancelInvoke();
        
        saveGoodTypeID = nGoodTypeID;
        iconItem.gameObject.SetActive(false);
        txtItemName.text = string.Empty;
        txtDesc.text = string.Empty;

        onShowDone();
    }

    private void onShowDone()
    {
        // When no config is found, the name, description and icon are cleared; the quality sprite
        // keeps its previous state.
        CTradeGoodsUnitConfig item = CConfig.TradeGoods.GetGoodInfoByID(saveGoodTypeID);
        if (item != null)
        {
            txtItemName.text = item.GetColorName();
            txtDesc.text = item.strGoodDesc;
            iconItem.gameObject.SetActive(true);
            CResManager.singleton.LoadItemUIRes(iconItem, item.nLookFace, string.Empty, false, false);
            
            sprQuery.gameObject.SetActive(true);
            // The frame sprite is chosen by quality number, e.g. quality 3 uses "quality_3".
            sprQuery.spriteName = "quality_" + item.quality;
        }
        else
        {
            iconItem.gameObject.SetActive(false);
            txtItemName.text = string.Empty;
            txtDesc.text = string.Empty;
        }
    }

    void onMaskClickEvent(GameObject go)
    {
        gameObject.SetActive(false);
    }
	
}
