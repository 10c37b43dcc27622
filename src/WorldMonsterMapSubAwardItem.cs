/*
 * Shows the reward for one world-monster class: setting classify fills a title from the class name
 * and an item icon from the config's award for that class. The UI is looked up lazily by CreateUI,
 * which both Awake and the classify setter call if it hasn't run yet.
 */
using UnityEngine;

public class WorldMonsterMapSubAwardItem : MonoBehaviour
{
    private UILabel m_labelTitle;
    private ItemIconObject m_itemIcon;

    private int m_nMonsterClassify = 0;

    private bool m_bCreateUI = false;

    #region 函数
    //----------------------------------------------
    //函数
    //----------------------------------------------
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public int classify
    {
        set
        {
            // The setter can run before Awake, so it builds the UI itself first.
            if (!m_bCreateUI)
            {
                CreateUI();
            }

            m_nMonsterClassify = value;
            m_labelTitle.text = CStringUtils.GetWorldMonsterClassifyName(m_nMonsterClassify, true);

            // The award item ID comes from config for this class; the remaining icon arguments are
            // fixed.
            int nAwardItem = CConfig.Config.GetWorldMonsterBattleAward(m_nMonsterClassify);
            m_itemIcon.SetData(nAwardItem, 0, 0, false, false, 0, false, true);
        }
        get
        {
            return m_nMonsterClassify;
        }
    }
    #endregion

    /// <summary>
    /// 打开当前页面
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        if (m_labelTitle == null)
        {
            m_labelTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
            m_labelTitle.text = string.Empty;
        }

        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("UIItemIcon").GetComponent<ItemIconObject>();
        }
    }
}
