/*
 * Fills the personal boss damage popup when the MyBossDamageInfo event fires, reading the player's
 * record from CData.duplicate. Three fixed slots, Role0 to Role2, each show one general's icon,
 * name, total damage, damage per second and share of the total. Slots without a general id are
 * hidden. Shares are computed in hundredths of a percent, and slot 0's share is set last as
 * whatever slots 1 and 2 leave of 100%.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 我的伤害
/// </summary>
public class BossMyDamage:MonoBehaviour
{
    private UILabel m_costTimeLabel;
    private UILabel m_totalDamageLabel;
    private List<GameObject> m_listGeneralsDamageGo = new List<GameObject>();
    private List<UIRoleIconObject> m_lstRoleIcon = new List<UIRoleIconObject>();
    private List<UILabel> m_listGeneralNameLabel = new List<UILabel>();
    private List<UILabel> m_listGeneralTotalDamageLabel = new List<UILabel>();
    private List<UILabel> m_listGeneralSecondDamageLabel = new List<UILabel>();
    private List<UILabel> m_listGeneralPercentSecondDamageLabel = new List<UILabel>();
    void Awake()
    {
        m_costTimeLabel = transform.FindChild("Main/Content/Title/TimeLabel").GetComponent<UILabel>();
        m_totalDamageLabel = transform.FindChild("Main/Content/Title/TotalDamageLabel").GetComponent<UILabel>();
        for (int i = 0; i < 3; i++)
        {
            Transform t = transform.FindChild("Main/Content/Role" + i);
            m_listGeneralsDamageGo.Add(t.gameObject);
            m_listGeneralNameLabel.Add(t.FindChild("Name").GetComponent<UILabel>());
            m_listGeneralTotalDamageLabel.Add(t.FindChild("DamageNum").GetComponent<UILabel>());
            m_listGeneralSecondDamageLabel.Add(t.FindChild("SecondDamageNum").GetComponent<UILabel>());
            m_listGeneralPercentSecondDamageLabel.Add(t.FindChild("PercentDamageNum").GetComponent<UILabel>());
            // An icon is added only when found, so m_lstRoleIcon positions match slot numbers only
            // when every slot has one.
            UIRoleIconObject ruleIconObj = Utils.FindChildComponentByPath<UIRoleIconObject>(t.gameObject, "UIRoleIconObject");
            if (ruleIconObj != null)
            {
                m_lstRoleIcon.Add(ruleIconObj);
            }
        }
        UIEventListener.Get(transform.FindChild("Mask").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(transform.FindChild("CloseBtn").gameObject).onClick = OnMaskClick;
        EventDispatcher.GameWorld.Regist("MyBossDamageInfo", OnShowBossMyDamage);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("MyBossDamageInfo", OnShowBossMyDamage);
    }

    public void OnMaskClick(GameObject obj)
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 显示我的伤害
    /// </summary>
    private object OnShowBossMyDamage(params object[] objs)
    {
        CMyBossUnitData myBossData = CData.duplicate.GetMyBossInfo();
        // 没有数据显示则表示没有参加活动
        if (myBossData.n64UserID == 0)
        {
            CUIPanelContral.ShowTipByKey("today_boss_not_fight");
            return null;
        }
        // Uses the same time scaling as the rank rows: 12340 shows as 12.34 seconds.
        m_costTimeLabel.text = ((myBossData.nTime / 10) * 0.01).ToString() + CConfig.CString.GetStr("seconds");
        int sumTotalDamage = 0;
        for (int i = 0; i < 3; i++)
        {
            // The total adds all three entries, whether or not the slot holds a general.
            sumTotalDamage += myBossData.myBossInfoList[i].nDamage;
        }
        m_totalDamageLabel.text = sumTotalDamage.ToString();
        List<int> lstPer = new List<int>();
        for (int i = 0; i < 3; i++)
        {
            int percent = 0;
            if (myBossData.myBossInfoList[i].n64GeneralsID != 0)
            {
                CRoleUnitData roleData = CData.role.GetRoleByID(myBossData.myBossInfoList[i].n64GeneralsID);

                CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(myBossData.myBossInfoList[i].nGeneralsTypeID);
                if (roleConfig != null)
                {
                    m_lstRoleIcon[i].roleID = myBossData.myBossInfoList[i].n64GeneralsID;
                    m_lstRoleIcon[i].UpdateRoleLevel();
                    m_lstRoleIcon[i].UpdateRoleStar();
                    m_listGeneralNameLabel[i].text = CStringUtils.GetRoleName(roleConfig.nID, 2);
                }
                if (roleData != null)
                {
                    m_lstRoleIcon[i].roleID = myBossData.myBossInfoList[i].n64GeneralsID;
                    m_lstRoleIcon[i].UpdateRoleLevel();
                    m_lstRoleIcon[i].UpdateRoleStar();
                }
                m_listGeneralTotalDamageLabel[i].text = myBossData.myBossInfoList[i].nDamage.ToString();
                if (myBossData.nTime / 1000 != 0)
                {
                    // Damage per second divides by nTime / 1000. With nTime 12340 the divisor is
                    // 12, so 600 damage shows as 50; a divisor of 0 shows 0 instead.
                    m_listGeneralSecondDamageLabel[i].text = (myBossData.myBossInfoList[i].nDamage / (myBossData.nTime / 1000)).ToString();
                }
                else
                {
                    m_listGeneralSecondDamageLabel[i].text = "0";
                }
                if (myBossData.myBossInfoList[i].nDamage != 0)
                {
                    // The share is kept in hundredths of a percent: 250 damage of a 1000 total
                    // gives 2500, meaning 25.00%.
                    if (sumTotalDamage != 0)
                        percent = (int)(myBossData.myBossInfoList[i].nDamage * 100.0 / sumTotalDamage * 100.0);
                    else
                        percent = 0;

                    // Only slots 1 and 2 write their label here; slot 0's label is set after the
                    // loop.
                    if (i != 0)
                    {
                        double db = percent / 100.0;
                        if (db >= 100.0)
                        {
                            m_listGeneralPercentSecondDamageLabel[i].text = "100%";
                        }
                        else
                        {
                            // N2 prints two decimals with culture-dependent group separators, so a
                            // stored 2500 shows as 25.00%.
                            string str = string.Format("{0:N2}", db);
                            m_listGeneralPercentSecondDamageLabel[i].text = str + "%";
                        }
                    }
                }
                else
                {
                    percent = 0;
                    m_listGeneralPercentSecondDamageLabel[i].text = "0%";
                }
                m_listGeneralsDamageGo[i].SetActive(true);
            }
            else
            {
                m_listGeneralsDamageGo[i].SetActive(false);
            }
            lstPer.Add(percent);
        }

        int tunal =0;
        // If slot 0 holds the whole total, the other shares are not added and it shows 100%.
        if (lstPer[0] < 10000)
        {
            for (int i = 1; i < 3; i++)
            {
                tunal += lstPer[i];
            }
        }
        if (tunal == 0)
        {
            m_listGeneralPercentSecondDamageLabel[0].text = "100%";
        }
        else
        {
            // Slot 0 shows the remainder. With slots 1 and 2 at 2500 and 1500, it shows (10000 -
            // 4000) / 100 = 60.00%.
            m_listGeneralPercentSecondDamageLabel[0].text = string.Format("{0:N2}", (10000 - tunal) / 100.0) + "%";
        }

        return null;
    }
}
