/*
 * Shows one entry of a ranking list: a position badge, a player name, a value, and up to three
 * role portraits, laid out by ranking type. CreateUI caches the child widgets and connects both
 * name buttons to the same click handler. SetCellData stores the entry so that handler can query
 * that player's details. For the cost ranking, the value appears as emoney beside the second name
 * button with a level label. For any other type it appears as a fight value beside the first name
 * button, and portraits are shown only for the power ranking.
 */
using UnityEngine;
using System.Collections.Generic;

public class ForceRankActiveRankInfoCell : MonoBehaviour 
{
    UISprite m_sprRank;
    UILabel m_txtRankValue;
    UILabel m_txtPlayName;
    UILabel m_txtPlayName2;

    ExButton m_btnPlayInfo;
    ExButton m_btnPlayInfo2;

    GameObject m_goRoleName;
    GameObject m_goRoleName2;

    UISprite m_select;

    UILabel m_txtFight;
    UILabel m_txtFightValue;

    UILabel m_txtEmoney;
    UILabel m_txtEmoneyValue;


    /// <summary>
    /// The entry last passed to SetCellData, read by OnBtnPlayInfoClick; a null entry clears it.
    /// </summary>
    CRankUnitData m_saveRankData;   

    /// <summary>
    /// Portrait slots Role1 to Role3; children without a UIRoleIconObject are left out.
    /// </summary>
    List<UIRoleIconObject> m_faceList = new List<UIRoleIconObject>();

    void Awake()
    {     
        CreateUI();
    }

    void CreateUI()
    {
        if (m_sprRank == null)
        {
            m_sprRank = transform.FindChild("sprRank").GetComponent<UISprite>();
        }

        if (m_txtRankValue == null)
        {
            m_txtRankValue = transform.FindChild("sprRank/txtValue").GetComponent<UILabel>();
            m_txtRankValue.text = string.Empty;
        }

        if (m_btnPlayInfo == null)
        {
            m_btnPlayInfo = transform.FindChild("BtnRoleInfo").GetComponent<ExButton>();
            // The click listener is added only inside the null guard, so repeated CreateUI calls
            // do not stack handlers.
            m_btnPlayInfo.onClick.Add(new EventDelegate(OnBtnPlayInfoClick));
        }

        if (m_btnPlayInfo2 == null)
        {
            m_btnPlayInfo2 = transform.FindChild("BtnRoleInfo2").GetComponent<ExButton>();
            // Both name buttons share one handler, so the behaviour is the same whichever layout
            // is visible.
            m_btnPlayInfo2.onClick.Add(new EventDelegate(OnBtnPlayInfoClick));
        }

        if (m_goRoleName == null)
        {
            m_goRoleName = transform.FindChild("BtnRoleInfo").gameObject;
        }

        if (m_goRoleName2 == null)
        {
            m_goRoleName2 = transform.FindChild("BtnRoleInfo2").gameObject;
        }

        if (m_txtPlayName == null)
        {
            m_txtPlayName = transform.FindChild("BtnRoleInfo/txt").GetComponent<UILabel>();
            m_txtPlayName.text = string.Empty;
        }

        if (m_txtPlayName2 == null)
        {
            m_txtPlayName2 = transform.FindChild("BtnRoleInfo2/txt").GetComponent<UILabel>();
            m_txtPlayName2.text = string.Empty;
        }

        if (m_select == null)
        {
            m_select = transform.FindChild("select").GetComponent<UISprite>();
        }

        if (m_txtFight == null)
        {
            m_txtFight = transform.FindChild("txtFight").GetComponent<UILabel>();
        }

        if (m_txtFightValue == null)
        {
            m_txtFightValue = transform.FindChild("txtFight/txtValue").GetComponent<UILabel>();
            m_txtFightValue.text = string.Empty;
        }

        if (m_txtEmoney == null)
        {
            m_txtEmoney = transform.FindChild("txtEmoney").GetComponent<UILabel>();
        }

        if (m_txtEmoneyValue == null)
        {
            m_txtEmoneyValue = transform.FindChild("txtEmoney/txtValue").GetComponent<UILabel>();
            m_txtEmoneyValue.text = string.Empty;
        }

        if (m_faceList.Count == 0)
        {
            for (int i = 1; i <= 3;i++ )
            {
                UIRoleIconObject rio = transform.FindChild("RoleInfo/Role" + i).GetComponent<UIRoleIconObject>();
                if (rio!=null)
                {
                    m_faceList.Add(rio);
                }
            }
        }
    }

    void OnBtnPlayInfoClick()
    {
        if (m_saveRankData != null)
        {
            // Clicking your own entry does nothing; only other players' details are queried.
            if (m_saveRankData.userID == CData.playerInfo.nAccountID)
            {
                return;
            }

            CData.role.QueryOtherPlayerInfo(m_saveRankData.userID, m_saveRankData.userName);
        }
    }

    public void SetCellData(CRankUnitData rankData,int rankType)
    {
        CreateUI();
        // Stored before the null check, so passing null also makes later clicks do nothing, while
        // the widgets keep their old content.
        m_saveRankData = rankData;
        if (rankData != null)
        {
            // Cleared first so a reused cell showing rank 1 to 3 does not keep a number from an
            // earlier entry.
            m_txtRankValue.text = string.Empty;
            switch (rankData.nRank)
            {
                case 1:
                    m_sprRank.spriteName = "r1";
                    break;
                case 2:
                    m_sprRank.spriteName = "r2";
                    break;
                case 3:
                    m_sprRank.spriteName = "r3";
                    break;
                // Ranks 1 to 3 get their own badge sprites; any other rank, e.g. 7, uses sprite
                // "4" with the text "7".
                default:
                    m_sprRank.spriteName = "4";
                    m_txtRankValue.text = rankData.nRank.ToString();
                    break;
            }

            // Highlights the row that belongs to the local player.
            if (rankData.userID == CData.playerInfo.nAccountID)
            {
                Utils.SetActiveSafety(m_select, true);
            }else
            {
                Utils.SetActiveSafety(m_select, false);
            }

            // Both sides are cast to byte, so the comparison uses only the low byte of rankType.
            if ((byte)rankType == (byte)Protocol.RankListType.RANK_LIGHTSPEAR_COST)
            {
                Utils.SetActiveSafety(m_txtFight, false);
                // The fight value text is cleared so a reused cell does not keep it while hidden.
                m_txtFightValue.text = string.Empty;

                Utils.SetActiveSafety(m_txtEmoney, true);
                // The cost ranking formats the value with Utils.NumberToString, while the other
                // layout uses plain ToString.
                m_txtEmoneyValue.text = Utils.NumberToString(rankData.nValue);                

                Utils.SetActiveSafety(m_goRoleName, false);
                Utils.SetActiveSafety(m_goRoleName2, true);
                m_txtPlayName2.text = rankData.userName;

                // The level label is found on every call rather than cached; it is written only
                // when a UILabel is found there.
                UILabel vipLevel = transform.FindChild("BtnRoleInfo2/sprVIP/Label").GetComponent<UILabel>();
                if (vipLevel != null)
                {
                    vipLevel.text = rankData.nUserLev.ToString();
                }              
            }
            else
            {
                Utils.SetActiveSafety(m_txtFight, true);
                m_txtFightValue.text = rankData.nValue.ToString();

                Utils.SetActiveSafety(m_txtEmoney, false);

                Utils.SetActiveSafety(m_goRoleName, true);
                Utils.SetActiveSafety(m_goRoleName2, false);
                m_txtPlayName.text = rankData.userName;
            }      

            // Portraits show only for the power ranking with a valid role type; entries beyond the
            // three portrait slots are ignored and slots without an entry are hidden.
            for (int i = 0; i < m_faceList.Count; i++ )
            {
                // The length test comes first so indexing never goes past the array, and the null
                // and positive-type checks guard the config lookup.
                if (i < rankData.rank_list_sub_arr.Length &&
                    rankData.rank_list_sub_arr[i] != null && rankData.rank_list_sub_arr[i].nGeneralsType>0 &&
                    (byte)rankType == (byte)Protocol.RankListType.RANK_LIGHTSPEAR)
                {
                    Utils.SetActiveSafety(m_faceList[i].gameObject, true);
                    CRoleTypeUnitConfig roleInfo = CConfig.RoleType.GetRoleTypeByID(rankData.rank_list_sub_arr[i].nGeneralsType);
                    if (roleInfo != null)
                    {
                        m_faceList[i].roleType = roleInfo.nID;
                        m_faceList[i].roleLevel = rankData.rank_list_sub_arr[i].nLevel;
                    }else
                    {
                        // A role type ID the config does not know hides that portrait instead of
                        // showing stale data.
                        Utils.SetActiveSafety(m_faceList[i].gameObject, false);
                    }
                }else
                {
                    Utils.SetActiveSafety(m_faceList[i].gameObject, false);
                }
            }
        }
    }
}
