/*
 * Shows an item icon and an amount label, found as the "itemIcon" and "txtValue" children on Awake
 * or on the first SetItemType. SetItemType looks up the item type config. With a config, the icon
 * comes from its look face and the amount from inventory. Without one, the type ID serves as the
 * look face and the amount comes from player currency fields. It then points a sibling
 * ExDragButton's click tips at this type.
 */
using UnityEngine;

public class ImageItemCostObject : MonoBehaviour 
{
    protected UITexture m_imgItemIcon;
    protected UILabel m_labelItemAmount;
    protected int m_saveItemTypeID;
    protected int m_saveItemLookFace;

    void Awake()
    {
        CreateUI();
    }


    void CreateUI()
    {
        if (m_imgItemIcon == null)
        {
            m_imgItemIcon = transform.FindChild("itemIcon").GetComponent<UITexture>();
        }

        if (m_labelItemAmount == null)
        {
            m_labelItemAmount = transform.FindChild("txtValue").GetComponent<UILabel>();
        }

    }

    public void SetItemType(int nItemTypeID, int nAmount = -1)
    {
        m_saveItemTypeID = nItemTypeID;

        CreateUI();

        CItemTypeUnitConfig unitConfig = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
        if (unitConfig != null)
        {
            // The icon is reloaded only when the look face changes. The cache starts at 0, so a
            // look face of 0 is never loaded on the first call.
            if (m_saveItemLookFace != unitConfig.nLookFace)
            {
                m_saveItemLookFace = unitConfig.nLookFace;
                CResManager.singleton.LoadItemUIRes(m_imgItemIcon, (int)unitConfig.nLookFace, string.Empty, false);
            }

            if (nAmount < 0)
            {
                SetAmount(CData.item.GetAmountByTypeID(m_saveItemTypeID));
            }
            else
            {
                SetAmount(nAmount);
            }
        }
        else
        {
            // Without a config, the type ID itself is passed to the resource loader as the look
            // face.
            if (m_saveItemLookFace != m_saveItemTypeID)
            {
                m_saveItemLookFace = m_saveItemTypeID;
                CResManager.singleton.LoadItemUIRes(m_imgItemIcon, (int)m_saveItemTypeID, string.Empty, false);
            }

            // Only the four listed currency IDs get a stored amount. For any other ID, nAmount
            // keeps the negative value passed in, for example -1, and that value is displayed.
            if (nAmount < 0)
            {
                switch (m_saveItemTypeID)
                {
                    case (int)EItemFunctionType.Money:
                        {
                            nAmount = CData.playerInfo.nMoney;
                        }
                        break;
                    case (int)EItemFunctionType.EMoney:
                        {
                            nAmount = CData.playerInfo.nEMoney;
                        }
                        break;
                    case (int)EItemFunctionType.ExpeditionScore:
                        {
                            nAmount = CData.playerInfo.nExpeditionScore;
                        }
                        break;
                    case (int)EItemFunctionType.TreasureActivePoint:
                        {
                            nAmount = CData.duplicate.treasureActivePoint;
                        }
                        break;
                }
            }
            SetAmount(nAmount);
        }

        ExDragButton selfExDragButton = GetComponent<ExDragButton>();
        if (selfExDragButton != null)
        {
            //因为是用于兑换，所以将数量设置为0，传全的金钱叉叉颜色需要将数量减去后再显示，较麻烦，就先暂时这样。
            selfExDragButton.SetTipsData(0, nItemTypeID, ExDragButton.TIPS_DISPLAY_MODEL_CLICK, true, true, 0);
        }
    }

    public void SetAmountColor(Color col)
    {
        m_labelItemAmount.color = col;
    }

    //nAmount数量
    //isFull 是否显示全数量
    public void SetAmount(int nAmount, bool isFull = true)
    {
        // Full mode prints the exact integer. Otherwise the formatting is left to
        // Utils.NumberToString.
        if (isFull)
        {
            m_labelItemAmount.text = nAmount.ToString();
        }
        else 
        {
            m_labelItemAmount.text = Utils.NumberToString(nAmount, true);
        }
    }

}
