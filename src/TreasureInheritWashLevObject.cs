/*
 * A popup showing an item's current wash level and the two conditions for raising it: the item's
 * refine count against the config's nRefineMax, and the player's gold heart ID against the
 * config's nGoldHeartMax. Each condition is grey with a not-reached state or green with a reached
 * state. Once the config's wash level reaches the item's maximum, both conditions are hidden and a
 * max-level marker shows instead. Clicking the background mask or the close button calls Hidden,
 * which deactivates the popup and blanks its texts.
 */
using UnityEngine;

// 法宝继承-洗练阶位提升
public class TreasureInheritWashLevObject : MonoBehaviour
{
    GameObject m_goMask;
    GameObject m_goInfoLayer;
    UILabel m_labelLevel;// 标题处
    UILabel m_labelCondition_1;
    UILabel m_labelState_1;
    UILabel m_labelCondition_2;
    UILabel m_labelState_2;
    GameObject m_goMaxLevel;// 达到最大阶位
    private ExButton m_btnClose;    // 关闭按钮句柄
    long m_nSaveTreasureItemID = 0;
    bool m_bCreateUI = false;

    // 初始化UI
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// Activates the popup before binding, then moves MainPanel to a fixed x offset on the left or
    /// right. If the item or its config is missing, the texts keep their previous content, which
    /// after Hidden is blank.
    /// </summary>
    public void Show(long nTreasureItemID, bool isLeft)
    {
        gameObject.SetActive(true);
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_nSaveTreasureItemID = nTreasureItemID;

        // 设置左右布局
        m_goInfoLayer.transform.localPosition = isLeft ? new Vector3(-225, 0, 0) : new Vector3(215, 0, 0);

        var itemData = CData.item.GetItemByID(m_nSaveTreasureItemID);
        // 可以提升 请提升
        if (itemData != null)
        {
            // The same gold heart ID feeds both the config lookup and the second condition check.
            int nGoldHeartID = CData.playerInfo.GetGoldHeartID();
            var itemConfig = CConfig.ItemReal.GetConfigByInfo(itemData.nQuality, itemData.SpecificType, itemData.nRefineCnt, nGoldHeartID);
            if (itemConfig != null)
            {
                // 当前阶位
                string strLevelName = CConfig.CString.FormatStr("comm_level_en", itemConfig.nWashLevel);
                m_labelLevel.text = CConfig.CString.FormatStr("treasure_item_info_now_wash_level", strLevelName);
                //当前如果法宝达到上限
                int nMaxLevel = itemData.GetTreasureMaxWashLevel();
                if (itemConfig.nWashLevel < nMaxLevel)
                {
                    m_goMaxLevel.SetActive(false);
                    m_labelCondition_1.gameObject.SetActive(true);
                    m_labelCondition_2.gameObject.SetActive(true);
                    // 当前未达到洗练次数要求
                    string strTimes = Utils.FormatString("(", itemData.nRefineCnt, "/", itemConfig.nRefineMax, ")");
                    string strCommon = CConfig.CString.FormatStr("treasure_item_info_condition_wash_timest", strTimes);
                    // E.g. 3 refines with nRefineMax 5 shows "(3/5)" in grey as not reached; at 5
                    // or more it turns green as reached.
                    if (itemData.nRefineCnt < itemConfig.nRefineMax)
                    {
                        m_labelCondition_1.text = Utils.FormatString("[747474]", strCommon);
                        m_labelState_1.text = Utils.FormatString("[747474]", CConfig.CString.GetStr("comm_condition_not_reach"));
                    }
                    else
                    {
                        m_labelCondition_1.text = Utils.FormatString("[a2ff00]", strCommon);
                        m_labelState_1.text = Utils.FormatString("[a2ff00]", CConfig.CString.GetStr("comm_condition_yes_reach"));
                    }
                    // 聚气
                    string strGoldHeart = CConfig.GoldHeart.GetGoldHeartName(itemConfig.nGoldHeartMax);
                    string strGoldHeartCommon = CConfig.CString.FormatStr("treasure_item_info_condition_gold_heart", strGoldHeart);
                    // Compared as numbers: the condition is reached as soon as the player's ID is
                    // at least nGoldHeartMax.
                    if (nGoldHeartID < itemConfig.nGoldHeartMax)
                    {
                        m_labelCondition_2.text = Utils.FormatString("[747474]", strGoldHeartCommon);
                        m_labelState_2.text = Utils.FormatString("[747474]", CConfig.CString.GetStr("comm_condition_not_reach"));
                    }
                    else
                    {
                        m_labelCondition_2.text = Utils.FormatString("[a2ff00]", strGoldHeartCommon);
                        m_labelState_2.text = Utils.FormatString("[a2ff00]", CConfig.CString.GetStr("comm_condition_yes_reach"));
                    }
                }
                else
                {
                    // At the maximum only the title and marker remain; hiding each condition label
                    // also hides its child state label.
                    m_goMaxLevel.SetActive(true);
                    m_labelCondition_1.gameObject.SetActive(false);
                    m_labelCondition_2.gameObject.SetActive(false);
                }
            }
        }
    }
    // 关闭界面
    public void Hidden()
    {
        // Deactivates the popup and blanks every label so the next Show starts from empty text.
        gameObject.SetActive(false);
        ClearDisplay();
    }
    //清空数据显示
    void ClearDisplay()
    {
        // Called unconditionally, but every binding inside CreateUI is null-guarded, so repeat
        // calls neither re-find children nor register handlers again.
        CreateUI();
        m_labelLevel.text = string.Empty;
        m_labelCondition_1.text = string.Empty;
        m_labelState_1.text = string.Empty;
        m_labelCondition_2.text = string.Empty;
        m_labelState_2.text = string.Empty;
        m_goMaxLevel.SetActive(false);
    }

    //UI初始化
    void CreateUI()
    {
        m_bCreateUI = true;
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("bgMask").gameObject;
            // Assigning onClick replaces any earlier mask handler, while the close button below
            // appends with Add, so its null guard is what keeps that handler single.
            UIEventListener.Get(m_goMask).onClick = OnMaskClickEvent;
        }

        if (m_goInfoLayer == null)
        {
            m_goInfoLayer = transform.FindChild("MainPanel").gameObject;
        }

        if (m_labelLevel == null)
        {
            m_labelLevel = transform.FindChild("MainPanel/txtTitle").GetComponent<UILabel>();
            m_labelLevel.text = string.Empty;
        }
        if (m_labelCondition_1 == null)
        {
            m_labelCondition_1 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_1").GetComponent<UILabel>();
            m_labelCondition_1.text = string.Empty;
        }
        if (m_labelState_1 == null)
        {
            m_labelState_1 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_1/txtState").GetComponent<UILabel>();
            m_labelState_1.text = string.Empty;
        }
        if (m_labelCondition_2 == null)
        {
            m_labelCondition_2 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_2").GetComponent<UILabel>();
            m_labelCondition_2.text = string.Empty;
        }
        if (m_labelState_2 == null)
        {
            m_labelState_2 = transform.FindChild("MainPanel/UpgradeInfo/txtInfo_2/txtState").GetComponent<UILabel>();
            m_labelState_2.text = string.Empty;
        }
        if (m_goMaxLevel == null)
        {
            m_goMaxLevel = transform.FindChild("MainPanel/txtMaxLevel").gameObject;
            m_goMaxLevel.SetActive(false);
        }

        if (m_btnClose == null)
        {
            m_btnClose = transform.FindChild("MainPanel/btnClose").GetComponent<ExButton>();
           m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        }
    }

    void OnMaskClickEvent(GameObject go)
    {
        Hidden();
    }

    void OnBtnCloseClick()
    {
        Hidden();
    }
}
