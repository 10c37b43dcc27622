/*
 * Shows one cost entry as an item icon and an amount. SetData looks up the item type config. If
 * one is found, it loads the icon by that config's look-face id; otherwise it passes the item type
 * id itself as the icon id. Awake must run first, because it caches both widgets.
 */
using UnityEngine;

public class MainHUDMainPanelSubIconCost : MonoBehaviour
{

    UITexture imgItemIcon;
    UILabel txtItemAmount;
    //保存数据
    int m_saveItemTypeID;
    int m_saveAmount;

    void Awake()
    {
        imgItemIcon = transform.FindChild("itemIcon").GetComponent<UITexture>();
        txtItemAmount = transform.FindChild("txtValue").GetComponent<UILabel>();
    }

    public void SetData(int nItemTypeID, int nAmount)
    {
        m_saveItemTypeID = nItemTypeID;
        m_saveAmount = nAmount;

        CItemTypeUnitConfig info = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
        if (info != null)
        {
            CResManager.singleton.LoadItemUIRes(imgItemIcon, info.nLookFace, string.Empty, false, false);
        }
        else
        {
            CResManager.singleton.LoadItemUIRes(imgItemIcon, m_saveItemTypeID, string.Empty, false, false);
        }

        // The amount is shown as plain integer text, so 150 becomes "150".
        txtItemAmount.text = m_saveAmount.ToString();
    }
}
