/*
 * Shows an item or currency icon with its amount, an optional title and drag-tip data. SetItemType
 * is the main entry. It positions the amount after the title and loads the icon. The amount comes
 * from the argument, the bag count or one of several player fields. It then configures the
 * ExDragButton tips, if one is present. CreateUI looks up children lazily, and the icon and amount
 * children are required.
 */
using UnityEngine;

public class UIImageItemObject : MonoBehaviour
{
    private UITexture m_imgItemIcon = null;
    private UILabel m_labelItemAmount = null;
    private UILabel m_labelTitle = null;

    private int m_saveItemTypeID = 0;
    /// <summary>
    /// Look face of the last icon loaded by SetItemType.
    /// </summary>
    private int m_saveItemLookFace = 0;

    void Awake()
    {
        CreateUI();
    }

    private void CreateUI()
    {
        if (null == m_imgItemIcon)
        {
            m_imgItemIcon = transform.FindChild("itemIcon").GetComponent<UITexture>();
            m_imgItemIcon.mainTexture = null;
        }

        if (null == m_labelItemAmount)
        {
            m_labelItemAmount = transform.FindChild("txtValue").GetComponent<UILabel>();
            m_labelItemAmount.text = string.Empty;
        }

        if (null == m_labelTitle)
        {
            Transform tsTitle = transform.FindChild("txtTitle");
            if (null != tsTitle)
            {
                m_labelTitle = tsTitle.GetComponent<UILabel>();
                if (null != m_labelTitle)
                {
                    m_labelTitle.text = string.Empty;
                }
            }
        }
    }

    /// <summary>
    /// nAmount below 0 means the amount is looked up. When the type is in the config, it is read
    /// from the bag count and the look face comes from the config. Otherwise the type ID itself is
    /// used as the look face, and the amount comes from a player field for the IDs listed in the
    /// switch. Other IDs keep the negative value and display it.
    /// </summary>
    public void SetItemType(int nItemTypeID, int nAmount = -1, string strTitle = "")
    {
        m_saveItemTypeID = nItemTypeID;

        CreateUI();
        if (strTitle.Length > 0 && m_labelTitle != null)
        {
            m_labelTitle.text = strTitle;

            // The amount is moved to start 5 units after the title's right edge, e.g. title at x
            // 10 and 60 wide gives an amount x of 75.
            Vector3 vAmountPos = m_labelItemAmount.transform.localPosition;
            float fx = m_labelTitle.transform.localPosition.x + m_labelTitle.width + 5;
            m_labelItemAmount.transform.localPosition = new Vector3(fx, vAmountPos.y, vAmountPos.z);
        }

        CItemTypeUnitConfig cfgItemType = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
        if (null != cfgItemType)
        {
            m_saveItemLookFace = cfgItemType.nLookFace;
            CResManager.singleton.LoadItemUIRes(m_imgItemIcon, cfgItemType.nLookFace, string.Empty);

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
            m_saveItemLookFace = m_saveItemTypeID;
            CResManager.singleton.LoadItemUIRes(m_imgItemIcon, m_saveItemTypeID, string.Empty);

            if (nAmount < 0)
            {
                switch (m_saveItemTypeID)
                {
                    case 1:         // 铜币
                        {
                            nAmount = CData.playerInfo.nMoney;
                            break;
                        }

                    case 2:         // 元宝
                        {
                            nAmount = CData.playerInfo.nEMoney;
                            break;
                        }

                    case 21:        // 军功
                        {
                            nAmount = CData.playerInfo.nExpeditionScore;
                            break;
                        }

                    case 13:        // 寻宝的宝珠
                        {
                            nAmount = CData.duplicate.treasureActivePoint;
                            break;
                        }

                    case 23:        // 天赋点数
                        {
                            nAmount = CData.playerInfo.nTalent;
                            break;
                        }
                    default:
                        break;
                }
            }
            // Here nAmount holds the value looked up in the switch, but in the configured branch
            // it is still the value passed in.
            SetAmount(nAmount);
        }

        ExDragButton isDragObj = GetComponent<ExDragButton>();
        if (null != isDragObj)
        {
            // Type 2 disables dragging entirely; other types enable it, passing the amount to the
            // tips only when it is positive and 0 otherwise.
            if (nItemTypeID != 2) //2表示元宝
            {
                isDragObj.isEnabled = true;
                if (nAmount > 0)
                {
                    isDragObj.SetTipsData(0, nItemTypeID, 1, true, true, nAmount);
                }
                else
                {
                    isDragObj.SetTipsData(0, nItemTypeID, 1, true, true, 0);
                }
            }
            else
            {
                isDragObj.isEnabled = false;
            }
        }
    }

    public void SetAmountColor(Color col)
    {
        m_labelItemAmount.color = col;
    }

    /// <summary>
    /// Right edge of the amount label in local x, e.g. x 75 and width 40 gives 115; used to measure
    /// the object's extent.
    /// </summary>
    public int objWidth
    {
        get
        {
            return (int)(m_labelItemAmount.transform.localPosition.x + m_labelItemAmount.width);
        }
    }

    /// <summary>
    /// isFull shows the raw integer; otherwise the text comes from Utils.NumberToString.
    /// </summary>
    public void SetAmount(int nAmount, bool isFull = false)
    {
        if (isFull == true)
        {
            m_labelItemAmount.text = nAmount.ToString();
        }
        else
        {
            m_labelItemAmount.text = Utils.NumberToString(nAmount);
        }
    }

    /// <summary>
    /// Write-only: resends tips for the stored type with amount 0 and value as the fifth argument.
    /// </summary>
    public bool isShowDragPanel
    {
        set
        {
            ExDragButton isDrag = GetComponent<ExDragButton>();
            if (null != isDrag)
            {
                isDrag.SetTipsData(0, m_saveItemTypeID, 1, true, value, 0);
            }
        }
    }
}
