/*
 * Fills one reward row: a value taken from the config's data1, up to four reward slots, and an
 * icon plus caption picked by ranking type. CreateUI looks up the child widgets by path and caches
 * them. SetCellData calls CreateUI again before writing, so a cell filled before Awake still has
 * its references. Reward slots with no matching award are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForceRankActiveFightAwardInfoCell : MonoBehaviour 
{    
    UILabel m_txtFightValue;    

    UISprite m_select;

    UISprite m_icon;

    UILabel m_txtLabel;

    /// <summary>
    /// Reward slots in scene order, UICommonAward1 to UICommonAward4, so slot i shows award i; it
    /// can hold fewer than four if a child lacks a CommonAward.
    /// </summary>
    List<CommonAward> m_itemList = new List<CommonAward>();

    void Awake()
    {
        CreateUI();
    }

    void CreateUI()
    {
        if (m_txtFightValue == null)
        {
            m_txtFightValue = transform.FindChild("Fight/FightValue/Label").GetComponent<UILabel>();
            m_txtFightValue.text = string.Empty;
        }       

        if (m_select == null)
        {
            m_select = transform.FindChild("select").GetComponent<UISprite>();
        }

        if (m_icon == null)
        {
            m_icon = transform.FindChild("Fight/Sprite").GetComponent<UISprite>();
        }

        if (m_txtLabel == null)
        {
            m_txtLabel = transform.FindChild("Fight/Label").GetComponent<UILabel>();
        }

        // The empty-list check makes the slot lookup run once, even though CreateUI is called from
        // both Awake and SetCellData.
        if (m_itemList.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                CommonAward itemObj = transform.FindChild("AwardList/UICommonAward" + i).GetComponent<CommonAward>();
                if (itemObj != null)
                {
                    m_itemList.Add(itemObj);
                }
            }
        }
    }

   
    public void SetCellData(CAwardUnitConfig awardConfig,int rankType)
    {
        CreateUI();
        // A null config changes nothing, so the cell keeps whatever it showed before.
        if (awardConfig != null)
        {
            m_txtFightValue.text = awardConfig.data1.ToString();

            List<AwardInfo> awardList = awardConfig.GetAwardList();
            // With two awards, slots 0 and 1 are shown and filled, and slots 2 and 3 are hidden;
            // awards past the slot count are not shown.
            for (int i = 0; i < m_itemList.Count; i++)
            {
                if (i<awardList.Count)
                {
                    Utils.SetActiveSafety(m_itemList[i].gameObject, true);
                    m_itemList[i].InitAward(awardList[i].awardTypeID, awardList[i].awardValue);

                    // For awards of type ID 7, the award value is looked up as a role type ID, and
                    // that role's quality is applied to the slot when the lookup succeeds.
                    if (awardList[i].awardTypeID == 7)
                    {
                        CRoleTypeUnitConfig info = CConfig.RoleType.GetRoleTypeByID(awardList[i].awardValue);
                        if (info != null)
                        {
                            m_itemList[i].SetRoleDisplayQuality(info.nQuality);
                        }
                    }
                }
                else
                {
                    Utils.SetActiveSafety(m_itemList[i].gameObject, false);
                }
            }

            switch (rankType)
            {
                case (int)Protocol.RankListType.RANK_LIGHTSPEAR:
                    m_icon.spriteName = "forceRankActive_6";
                    m_txtLabel.text = CConfig.CString.FormatStr("str_forcerank_fight_uptostandard");
                    break;
                case (int)Protocol.RankListType.RANK_LIGHTSPEAR_COST:
                    m_icon.spriteName = "costRankActive_2";
                    m_txtLabel.text = CConfig.CString.FormatStr("str_forcerank_cost_uptostandard");
                    break;
                // Other ranking types leave the icon and caption as they were set before.
                default:

                    break;
            }
        }
    }

    /// <summary>
    /// m_select is only assigned by CreateUI, so this needs Awake or SetCellData to have run first.
    /// </summary>
    public void SetHeightLightSelect(bool isSelect)
    {
        m_select.gameObject.SetActive(isSelect);
    }
}
