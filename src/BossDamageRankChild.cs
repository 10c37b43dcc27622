/*
 * Renders one row of the boss damage leaderboard. SetData fills the rank, the player name, either
 * the damage dealt or the kill time, and up to three rank rewards from the award config, and it
 * marks the row when it belongs to the signed-in account. Awake must run first because it caches
 * every child label and award slot by path. The row data stored by SetData is reused later when
 * the name is clicked to look up another player.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 伤害排行
/// </summary>
public class BossDamageRankChild:MonoBehaviour
{
    private UILabel m_labelRankNum;
    private GameObject m_goMyRank;
    private const int m_iConstMaxAwardCount = 3;
    /// <summary>
    /// Award icon slots and their tip buttons are paired by index, and both are filled from
    /// children named Award0 to Award2.
    /// </summary>
    private ItemIconObject[] m_listAward = new ItemIconObject[m_iConstMaxAwardCount];
    private ExDragButton[] m_listAwardExdragBtn = new ExDragButton[m_iConstMaxAwardCount];
    private GameObject m_goKillContainer;
    private GameObject m_goDamageContainer;
    private UILabel m_labelKillTime;
    private UILabel m_labelDamageNum;
    private UILabel m_labelPlayerName;
    private CBossDamageListSubUnitData m_dataBossDamage;
    void Awake()
    {
        m_labelRankNum = transform.FindChild("RankLabel").GetComponent<UILabel>();
        m_goMyRank = transform.FindChild("MyRank").gameObject;
        for (int i = 0; i < m_iConstMaxAwardCount; i++)
        {
            m_listAward[i] = transform.FindChild("Award" + i).GetComponent<ItemIconObject>();
            m_listAwardExdragBtn[i] = m_listAward[i].GetComponent<ExDragButton>();
        }
        m_goKillContainer = transform.FindChild("KillContainer").gameObject;
        m_goDamageContainer = transform.FindChild("DamageContainer").gameObject;
        m_labelKillTime = transform.FindChild("KillContainer/KillTimeLabel").GetComponent<UILabel>();
        m_labelDamageNum = transform.FindChild("DamageContainer/DamageNumLabel").GetComponent<UILabel>();
        m_labelPlayerName = transform.FindChild("PlayerNameLabel").GetComponent<UILabel>();
        // The name click handler reads m_dataBossDamage, so it only works after SetData has stored
        // a row.
        UIEventListener.Get(transform.FindChild("NameSprite").gameObject).onClick = OnClickShowOtherInfo;
    }

    void OnDestroy()
    {

    }

    public void SetData(int iIndex, int iGroup, CBossDamageListSubUnitData subData)
    {
        // A null row leaves the previous contents of the row in place.
        if (subData != null)
        {
            m_dataBossDamage = subData;
            bool bIsSelfRole = false;
            if (m_dataBossDamage.n64UserID == CData.playerInfo.nAccountID)
            {
                bIsSelfRole = true;
            }
            m_labelRankNum.text = m_dataBossDamage.nRank.ToString();
            if (bIsSelfRole)
            {
                m_labelRankNum.transform.localPosition = new Vector3(-214, -4, 0);
                m_goMyRank.SetActive(true);
            }
            else
            {
                m_labelRankNum.transform.localPosition = new Vector3(-214, -4, 0);
                m_goMyRank.SetActive(false);
            }
            m_labelPlayerName.text = m_dataBossDamage.szUserName;
            // Damage below the boss's life shows the damage number. Damage equal to or above it
            // counts as a kill and shows the time instead.
            if (m_dataBossDamage.Damage < m_dataBossDamage.iBossLife)
            {
                m_goKillContainer.SetActive(false);
                m_goDamageContainer.SetActive(true);
                m_labelDamageNum.text = m_dataBossDamage.Damage.ToString();
            }
            else
            {
                m_goDamageContainer.SetActive(false);
                m_goKillContainer.SetActive(true);
                // nTime is divided by 10 and then scaled by 0.01, so 12340 becomes 12.34, followed
                // by the localized seconds text.
                m_labelKillTime.text = ((float)((m_dataBossDamage.nTime / 10) * 0.01)).ToString() + CConfig.CString.GetStr("seconds");      
            }

            // 显示排名奖励
            ShowRankAward(iGroup, m_dataBossDamage.nRank);
        }
    }
    /// <summary>
    ///  显示排名奖励
    /// </summary>
    private void ShowRankAward(int iGroup, int iRank)
    {
        // The reward list depends on both the level group and the rank. A null list leaves every
        // slot as it was.
        List<AwardInfo> listAward = CConfig.Award.GetBossAward(iGroup, iRank);
        if (listAward != null)
        {
            for (int i = 0; i < m_iConstMaxAwardCount; i++)
            {
                // Slots past the end of the list are hidden, so a two-reward list hides Award2. An
                // entry with type id 0 leaves its slot unchanged.
                if (i >= listAward.Count)
                {
                    m_listAward[i].gameObject.SetActive(false);
                }
                else
                {
                    if (listAward[i].awardTypeID!=0)
                    {
                        m_listAward[i].gameObject.SetActive(true);
                        m_listAward[i].SetData(listAward[i].awardTypeID, 0, listAward[i].awardValue, false, false, 0, false, false);
                        m_listAwardExdragBtn[i].SetTipsData(0, listAward[i].awardTypeID, 1, false, true, 0, -1, 0);
                    }  
                }
            }
        }
    }
    public void OnClickShowOtherInfo(GameObject go)
    {
        // Clicking your own row does nothing. Other rows query that player's info by id and name.
        if(m_dataBossDamage.n64UserID != CData.playerInfo.nAccountID)
        {
            CData.role.QueryOtherPlayerInfo(m_dataBossDamage.n64UserID,m_dataBossDamage.szUserName);
        }
    }
}
