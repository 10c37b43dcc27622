/*
 * Fills a treasure detail card from one item: name, icon, background, quality sprite with an
 * inverted quality number, type sprite, ten star sprites tinted by star count, a star number
 * label, and up to five rank stars laid out around the centre. CreateUI uses null and count
 * checks, so it can run in Awake and again at the start of SetData without repeating lookups.
 * GetData returns the item type ID from the last non-null SetData.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureItemInfoObject : MonoBehaviour
{
    //  base
    private UISprite m_sprQuality;
    private UISprite m_sprType;
    private UISprite m_sprBackground;

    private UILabel m_labelQualityLevel;
    private UILabel m_labelZYName;
    private UITreasureItemObject m_treasureItemIcon;
    private UILabel m_labelStar;

    private List<UISprite> m_rankStarList = new List<UISprite>();//阶级
    private List<UISprite> m_itemStarList = new List<UISprite>();
    private int m_saveItemTypeID = 0;

    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// A null item changes nothing; the previous content and type ID stay.
    /// </summary>
    public void SetData(CItemUnitData itemData)
    {
        CreateUI();
        if (itemData != null)
        {
            m_saveItemTypeID = itemData.nItemTypeID;
            m_labelZYName.text = itemData.GetItemName(true);//True表示启用资质染色功能。
            var itemConfig = CConfig.ItemType.GetItemTypeByID(itemData.nItemTypeID);
            if (itemConfig != null)
            {
                //根据筑基控制底板
                if (itemConfig.nPageType==(int)EItemPageType.EIPT_SHAPED_PART)
                {
                    m_sprBackground.spriteName = "zyd";
                }
                else
                {
                    m_sprBackground.spriteName = "zyd";
                }

                m_treasureItemIcon.SetData(itemData.nItemTypeID, itemData.nItemID,false);
                //品质
                m_sprQuality.spriteName = "z" + itemConfig.nQuery;
                // E.g. nQuery 3 gives sprite "z3" and label "7".
                m_labelQualityLevel.text = GetTreasureDisplayQuality(itemConfig.nQuery).ToString();//法宝品质倒置显示：10,9,8,7,6,5,4,3,2,1
                //类型
                m_sprType.spriteName = "x" + (itemConfig.nSpecificType - 10);

                //普通花数据设置
                int nStar = itemData.nStar;
                // Every star sprite is recoloured; with nStar 3, stars 0-2 are white and 3-9
                // black, and any count of 10 or more leaves all ten white.
                for (int i = 0; i < m_itemStarList.Count; i++)
                {
                    m_itemStarList[i].color = ((i < nStar) ? Color.white : Color.black);
                }
                //红星数据设置
                if (itemData.nStar > 0)
                {
                    m_labelStar.gameObject.SetActive(true);
                    m_labelStar.text = itemData.nStar.ToString();
                }
                else
                {
                    m_labelStar.gameObject.SetActive(false);
                }

                //阶级数据巡行
                ShowRankStar(itemData.nBreakThroughLev);
            }
        }
    }

    public int GetData()
    {
        return m_saveItemTypeID;
    }

    /// <summary>
    /// Binds each child only while its field is null and fills the star lists only when empty; the
    /// quality level, star and name labels start blank.
    /// </summary>
    private void CreateUI()
    {
        if (m_sprBackground == null)
        {
            m_sprBackground = transform.FindChild("ZYItemCell").GetComponent<UISprite>();
        }
        if (m_sprQuality == null)
        {
            m_sprQuality = transform.FindChild("ZYItemCell/sprQuality").GetComponent<UISprite>();
        }
        if (m_sprType == null)
        {
            m_sprType = transform.FindChild("ZYItemCell/sprType").GetComponent<UISprite>();
        }

        if (m_labelQualityLevel == null)
        {
            m_labelQualityLevel = transform.FindChild("ZYItemCell/sprQuality/txtLevel").GetComponent<UILabel>();
            m_labelQualityLevel.text = string.Empty;
        }
        if (m_labelStar == null)
        {
            m_labelStar = transform.FindChild("ZYItemCell/txtStar").GetComponent<UILabel>();
            m_labelStar.text = string.Empty;
        }

        if (m_labelZYName == null)
        {
            m_labelZYName = transform.FindChild("ZYItemCell/txtZYName").GetComponent<UILabel>();
            m_labelZYName.text = string.Empty;
        }
        if (m_treasureItemIcon == null)
        {
            m_treasureItemIcon = transform.FindChild("ZYItemCell/ZYIcon").GetComponent<UITreasureItemObject>();
        }
        //设置阶级星星阶位显示
        if (m_rankStarList.Count == 0)
        {
            // Five rank stars, hidden until ShowRankStar activates them.
            for (int i = 1; i <= 5; i++)
            {
                string strPath = "ZYItemCell/StarList/sprStar" + i;
                UISprite sprite = transform.FindChild(strPath).GetComponent<UISprite>();
                sprite.gameObject.SetActive(false);
                m_rankStarList.Add(sprite);
            }
        }

        //设置主属性等级显示
        if (m_itemStarList.Count == 0)
        {
            // Ten item stars looked up directly under this object rather than under ZYItemCell.
            for (int i = 1; i <= 10; i++)
            {
                string strPath = "StarList/Star" + i;
                UISprite sprite = transform.FindChild(strPath).GetComponent<UISprite>();
                m_itemStarList.Add(sprite);
            }
        }

    }
    // 将品质倒置显示
    int GetTreasureDisplayQuality(int nQuality)
    {
        // E.g. 1 becomes 9 and 10 becomes 0.
        return 10 - nQuality;
    }
    // 关于阶品是中心排版的问题

    // 红星左侧边缘起始位置：
    // 1- 0
    // 2- -12
    // 3- -24
    // 4- -33
    // 5- -40
    // 红星之间间隔
    // 1- 24
    // 2- 24
    // 3- 24
    // 4- 22
    // 5- 20
    private void ShowRankStar(int nStar)
    {
        // Offsets and spacing follow the table above; a count of 1, or any count with no case
        // here, keeps both at 0, so every active star sits at x 0.
        int nStarOffset = 0;
        int nStarAverage = 0;
        // All active stars share the sprite named after the count, e.g. "a4" for four.
        string strSprName = "a" + nStar;
        if (nStar == 2)
        {
            nStarOffset = -12;
            nStarAverage = 24;
        }
        else if (nStar == 3)
        {
            nStarOffset = -24;
            nStarAverage = 24;
        }
        else if (nStar == 4)
        {
            nStarOffset = -33;
            nStarAverage = 22;
        }
        else if (nStar == 5)
        {
            nStarOffset = -40;
            nStarAverage = 20;
        }

        for (int i = 0; i < m_rankStarList.Count; i++)
        {
            // E.g. nStar 4 places stars at x -33, -11, 11 and 33 and hides the fifth; 0 or less
            // hides all five.
            if (i < nStar)
            {
                m_rankStarList[i].gameObject.SetActive(true);
                m_rankStarList[i].transform.localPosition = new Vector3(nStarOffset + i * nStarAverage, 0);
                m_rankStarList[i].spriteName = strSprName;
            }
            else
            {
                m_rankStarList[i].gameObject.SetActive(false);
            }
        }
    }

}
