/*
 * Detail page for one privilege. It shows the name, either the level or the unlock requirement,
 * the description, the rewards, and the title and condition needed to activate or upgrade, and it
 * carries Activate and Upgrade buttons. SetData stores the ID and the flag and redraws the whole
 * page. When the flag is set, the next level's config supplies what is shown; otherwise the
 * current config does, and at max level the current config is used and the requirement area gives
 * way to a max-level marker. Both buttons go to one handler, which checks the title and condition
 * again and then calls CData.playerInfo.UpgradePrivilage, or shows a tip naming what is missing.
 * The widgets are bound from fixed child paths, in Awake or on the first SetData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 特权激活界面.
/// </summary>
public class TitlePrivilageSelectInfoPage : MonoBehaviour
{
    UILabel m_labelPrivilageName;
    UILabel m_labelPrivilageLevel;
    UILabel m_labelPrivilageDesc;

    #region 特效奖励
    UILabel m_labelAwardDesc1;
    UILabel m_labelAwardDesc2;
    UILabel m_labelAwardDesc3;
    GameObject m_goMaxLevelAward;
    /// <summary>
    /// Up to three CommonAward slots taken from PrivilageAward/AwardList/Award_1 to _3. They are
    /// shown only for privileges whose target config has nType 3.
    /// </summary>
    List<CommonAward> m_lstAwardItem = new List<CommonAward>();
    #endregion

    UILabel m_labelConditionDesc1;
    UILabel m_labelConditionDesc2;
    UILabel m_labelContditionTitle;
    UILabel m_labelTipInfo;
    ExButton m_btnActive;
    ExButton m_btnUpgrade;
    GameObject m_goMaxLevelCondition;

    bool m_bCreateUI = false;
    int m_nSavePrivilageID = 0;//特权ID.
    bool m_bActiveFlag = false;//true表示激活，false表示升级.

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(int nPrivilageID, bool isActive)
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        m_nSavePrivilageID = nPrivilageID;
        m_bActiveFlag = isActive;
        #region 显示激活和升级信息
        CTitleRightExtentionUnitConfig cfg
           = CConfig.TitleRight.GetConfigByID(m_nSavePrivilageID);
        // When the ID has no config nothing is redrawn, so the page keeps its old content even
        // though the ID and flag were updated.
        if (cfg != null)
        {
            m_labelPrivilageName.text = cfg.strName;
            // The flag picks the string keys: true uses the "by_upgrade" heading and the
            // "tip_upgrade" tip, and false uses the "by_active" heading and the "tip_active" tip.
            if (m_bActiveFlag)
            {
                m_labelContditionTitle.text = CConfig.CString.GetStr("title_privilage_title_by_upgrade");
                m_labelTipInfo.text = CConfig.CString.GetStr("title_privilage_tip_upgrade");
            }
            else
            {
                m_labelContditionTitle.text = CConfig.CString.GetStr("title_privilage_title_by_active");
                m_labelTipInfo.text = CConfig.CString.GetStr("title_privilage_tip_active");
            }
            int nMaxLevel = CConfig.TitleRight.GetMaxLevelByID(m_nSavePrivilageID);
            bool bIsMaxLevel = cfg.nLev >= nMaxLevel;

            CTitleRightExtentionUnitConfig nextCfg
                = CConfig.TitleRight.GetNextConfigByID(m_nSavePrivilageID);
            // Not active, or already at max, means the current config is shown. For example, a
            // privilege at level 5 of 5 never uses a level-6 config.
            if (!m_bActiveFlag || bIsMaxLevel)
            {
                nextCfg = cfg;
            }
            // At max level the page hides both buttons, the tip and both condition lines, shows
            // the max-level marker and prints the level. The requirement block below is skipped
            // through bIsMaxLevel.
            if (cfg.nLev >= nMaxLevel)
            {
                Utils.SetActiveSafety(m_goMaxLevelCondition, true);
                Utils.SetActiveSafety(m_btnActive, false);
                Utils.SetActiveSafety(m_btnUpgrade, false);
                Utils.SetActiveSafety(m_labelTipInfo, false);
                Utils.SetActiveSafety(m_labelConditionDesc1, false);
                Utils.SetActiveSafety(m_labelConditionDesc2, false);
                Utils.SetActiveSafety(m_labelTipInfo, false);
                ShowLevel(cfg.nLev, nMaxLevel);
            }
            else
            {
                // Below max, the buttons and condition lines are set by the requirement block
                // further down.
                Utils.SetActiveSafety(m_goMaxLevelCondition, false);
                Utils.SetActiveSafety(m_labelTipInfo, true);
            }

            // When the target config is null, the description, rewards, conditions and buttons all
            // keep their earlier state.
            if (nextCfg != null)
            {
                m_labelPrivilageDesc.text = nextCfg.strDesc;

                if (!bIsMaxLevel)//非满级状态，才需要激活和处理升级.
                {
                    bool bTitleReached = false;
                    bool bConditionMet = false;
                    //特权激活.
                    bTitleReached = nextCfg.nUpgradeTitleID <= CData.playerInfo.nTitle;
                    string strTitleName 
                        = CConfig.PeerageType.GetPeerageNameByID(nextCfg.nUpgradeTitleID);
                    string strText1 = CConfig.CString.FormatStr(
                        "title_privilage_condition_title", strTitleName);

                    //特权激活.
                    Utils.SetActiveSafety(m_labelConditionDesc1, true);
                    // The colour prefix of the first condition line shows whether the required
                    // title has been reached.
                    if (bTitleReached)
                    {
                        m_labelConditionDesc1.text = Utils.FormatString("[a2ff00]", strText1);
                    }
                    else
                    {
                        m_labelConditionDesc1.text = Utils.FormatString("[5fd1ff]", strText1);
                    }                 

                    // Filled by Utils.GetPeerageConditionState. They stay 0 and 0 when there is no
                    // condition config.
                    int nCurr = 0;
                    int nNeed = 0;
                    //特权升级.
                    CPeerageUpgradeConditionUnitConfig conditionCfg
                        = CConfig.PeerageUpgradeCondition.GetConfigByID(nextCfg.nUpgradeReqTypeID);
                    // Without a condition config the second condition line keeps its old text and
                    // bConditionMet stays false, so a level-1 Activate button is greyed.
                    if (conditionCfg != null)
                    {
                        bConditionMet = Utils.CheckCondition(
                            conditionCfg.nType, conditionCfg.nAmount, conditionCfg.nCondition);

                        Utils.GetPeerageConditionState(ref nCurr,ref nNeed,conditionCfg.nType, conditionCfg.nAmount, conditionCfg.nCondition);
                        string strText2 
                            = CConfig.PeerageUpgradeCondition.GetConditionString(
                            conditionCfg.nType, conditionCfg.nAmount, conditionCfg.nCondition);

                        Utils.SetActiveSafety(m_labelConditionDesc2, true);

                        // When progress is short, for example 3 of 10, the line gets " (3/10)"
                        // with the current count in its own colour. Otherwise the whole line uses
                        // the met colour.
                        if (nCurr < nNeed)
                        {
                            string strTip = Utils.FormatString("[ffd97d]", " (", "[ff3131]", nCurr, "[-]", "/", nNeed, ")");
                            m_labelConditionDesc2.text = Utils.FormatString("[5fd1ff]", strText2, strTip);
                        }
                        else
                        {
                            string strTip = Utils.FormatString(" (", nCurr, "/", nNeed, ")");
                            m_labelConditionDesc2.text = Utils.FormatString("[a2ff00]", strText2, strTip);
                        }
                    }

                    // A level-1 target means activation. The Activate button is shown, greyed
                    // unless both the title and the condition are met, and the level label shows
                    // the unlock title. Higher levels show the Upgrade button, which is never
                    // greyed here, together with the current level.
                    if (nextCfg.nLev == 1)
                    {
                        Utils.SetActiveSafety(m_btnActive, true);
                        Utils.SetActiveSafety(m_btnUpgrade, false);
                        if (bTitleReached)
                        {
                            if (bConditionMet)
                            {
                                m_btnActive.isGrayModel = false;
                            }
                            else
                            {
                                m_btnActive.isGrayModel = true;
                            }
                        }
                        else
                        {
                            m_btnActive.isGrayModel = true;
                        }

                        ShowUnlockTitle(nextCfg.nUpgradeTitleID);
                    }
                    else
                    {
                        Utils.SetActiveSafety(m_btnActive, false);
                        Utils.SetActiveSafety(m_btnUpgrade, true);
                        ShowLevel(cfg.nLev,nMaxLevel);
                    }
                }

                #region 显示特权功能
                // Type-3 privileges fill the award slots from the active-privilege award config
                // and hide the text lines. If that award config is null, the slots keep their
                // earlier state.
                if (nextCfg.nType == 3)
                {
                    Utils.SetActiveSafety(m_labelAwardDesc1, false);
                    Utils.SetActiveSafety(m_labelAwardDesc2, false);
                    Utils.SetActiveSafety(m_labelAwardDesc3, false);

                    CAwardUnitConfig awardCfg =  
                        CConfig.Award.GetPeerageActivePrivilegeAward(nextCfg.nID);
                    if (awardCfg != null)
                    {
                        List<AwardInfo> infoList = awardCfg.GetAwardList(false);
                        // Only as many awards as there are slots are shown, so any awards after
                        // the third are dropped.
                        for (int i = 0; i < m_lstAwardItem.Count; i++)
                        {
                            if (i < infoList.Count)
                            {
                                Utils.SetActiveSafety(m_lstAwardItem[i], true);
                                m_lstAwardItem[i].InitAward(
                                    infoList[i].awardTypeID, infoList[i].awardValue,false,false,false);
                            }
                            else
                            {
                                Utils.SetActiveSafety(m_lstAwardItem[i], false);
                            }
                        }
                    }
                }
                else
                {
                    // Other types hide the award slots and show one or two text lines, using the
                    // max-level texts when the privilege is at max.
                    for (int i = 0; i < m_lstAwardItem.Count; i++)
                    {
                        Utils.SetActiveSafety(m_lstAwardItem[i], false);
                    }
                    if (bIsMaxLevel)
                    {
                        Utils.SetActiveSafety(m_labelAwardDesc1, true);
                        m_labelAwardDesc1.text = nextCfg.strMaxAwardDesc1;
                        // The second line is shown only when its text is not empty. The third
                        // award label stays hidden on this path.
                        if (nextCfg.strMaxAwardDesc2.Length > 0)
                        {
                            Utils.SetActiveSafety(m_labelAwardDesc2, true);
                            m_labelAwardDesc2.text = nextCfg.strMaxAwardDesc2;
                        }
                        else
                        {
                            Utils.SetActiveSafety(m_labelAwardDesc2, false);
                        }
                    }
                    else
                    {
                        Utils.SetActiveSafety(m_labelAwardDesc1, true);
                        m_labelAwardDesc1.text = nextCfg.strAwardDesc1;
                        if (nextCfg.strAwardDesc2.Length > 0)
                        {
                            Utils.SetActiveSafety(m_labelAwardDesc2, true);
                            m_labelAwardDesc2.text = nextCfg.strAwardDesc2;
                        }
                        else
                        {
                            Utils.SetActiveSafety(m_labelAwardDesc2, false);
                        }
                    }                    
                }
                #endregion
            }
        }
        #endregion
    }

    /// <summary>
    /// Same level format as the list cell's level text, but without the grey variant.
    /// </summary>
    void ShowLevel(int nNow, int nMax)
    {
        string strLevel = string.Empty;

        if (nNow >= nMax)
        {
            strLevel = Utils.FormatString("[ffd97d]", nNow, "/", nMax);
        }
        else
        {
            strLevel = Utils.FormatString("[e7e7e7]", nNow, "[ffd97d]", "/", nMax);
        }

        m_labelPrivilageLevel.text = CConfig.CString.FormatStr(
            "title_privilage_level", strLevel);
    }

    /// <summary>
    /// Replaces the level label with the unlock text that names the required title.
    /// </summary>
    void ShowUnlockTitle(int nUpgradeTitleID)
    {
        string strTitleName
            = CConfig.PeerageType.GetPeerageNameByID(nUpgradeTitleID);
        m_labelPrivilageLevel.text = CConfig.CString.FormatStr("title_privilage_unlock_info", strTitleName);
    }

    /// <summary>
    /// Binds every widget from fixed paths and leaves each one hidden or blank until SetData fills
    /// it.
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        Utils.AttachComponentByPath(ref m_labelPrivilageName, transform, "PrivilegeName/txtName");
        Utils.AttachComponentByPath(ref m_labelPrivilageLevel, transform, "PrivilegeName/txtLevel");
        m_labelPrivilageName.text =string.Empty;
        m_labelPrivilageLevel.text =string.Empty;

        Utils.AttachComponentByPath(ref m_labelPrivilageDesc, transform, "PrivilageDesc/txtTips");
        m_labelPrivilageDesc.text = string.Empty;


        Utils.AttachComponentByPath(ref m_labelAwardDesc1, transform, "PrivilageAward/AwardInfoList/txtAwardInfo_1");
        Utils.AttachComponentByPath(ref m_labelAwardDesc2, transform, "PrivilageAward/AwardInfoList/txtAwardInfo_2");
        Utils.AttachComponentByPath(ref m_labelAwardDesc3, transform, "PrivilageAward/AwardInfoList/txtAwardInfo_3");
        Utils.AttachGameObjectByPath(ref m_goMaxLevelAward, transform, "PrivilageAward/sprMaxLevel");
        Utils.SetActiveSafety(m_labelAwardDesc1, false);
        Utils.SetActiveSafety(m_labelAwardDesc2, false);
        Utils.SetActiveSafety(m_labelAwardDesc3, false);
        Utils.SetActiveSafety(m_goMaxLevelAward, false);

        for (int i = 1; i <= 3; i++)
        {
            string strAwardPath = "PrivilageAward/AwardList/Award_" + i;
            CommonAward fun = transform.FindChild(strAwardPath).GetComponent<CommonAward>();
            if (fun != null)
            {
                m_lstAwardItem.Add(fun);
                Utils.SetActiveSafety(fun, false);
            }
        }

        Utils.AttachComponentByPath(
            ref m_labelConditionDesc1, transform, "PrivilageActiveInfo/ConditiondInfoList/txtConditionInfo_1");
        Utils.AttachComponentByPath(
            ref m_labelConditionDesc2, transform, "PrivilageActiveInfo/ConditiondInfoList/txtConditionInfo_2");
        Utils.SetActiveSafety(m_labelConditionDesc1, false);
        Utils.SetActiveSafety(m_labelConditionDesc2, false);

        Utils.AttachComponentByPath(ref m_labelContditionTitle, transform, "PrivilageActiveInfo/sprLine/txtTitle");
        m_labelContditionTitle.text = string.Empty;
        Utils.AttachComponentByPath(ref m_labelTipInfo, transform, "PrivilageActiveInfo/txtTipLine");
        Utils.SetActiveSafety(m_labelTipInfo, false);
        Utils.AttachComponentByPath(
            ref m_btnActive, transform, "PrivilageActiveInfo/btnActive");
        Utils.AttachComponentByPath(
            ref m_btnUpgrade, transform, "PrivilageActiveInfo/btnUpgrade");
        Utils.AttachGameObjectByPath(
            ref m_goMaxLevelCondition, transform, "PrivilageActiveInfo/sprMaxLevel");


        // Both buttons share one handler, so the stored flag, not the button that was clicked,
        // decides which config is targeted.
        Utils.UIOnClick(m_btnActive.gameObject, OnBtnUpgradeClickEvent);
        Utils.UIOnClick(m_btnUpgrade.gameObject, OnBtnUpgradeClickEvent);

        Utils.SetActiveSafety(m_btnActive, false);
        Utils.SetActiveSafety(m_btnUpgrade, false);
        Utils.SetActiveSafety(m_goMaxLevelCondition, false);
    }

    void OnBtnUpgradeClickEvent(GameObject go)
    {
        // The max-level case is checked first and shows a tip; the check uses
        // TitleRight.IsMaxLevel, not the level comparison in SetData.
        if (CConfig.TitleRight.IsMaxLevel(m_nSavePrivilageID))
        {
            CUIPanelContral.ShowTipByKey("title_privilage_max_level");
            return;
        }

        CTitleRightExtentionUnitConfig nextCfg
            = CConfig.TitleRight.GetNextConfigByID(m_nSavePrivilageID);

        // Chooses between the current and next config in the same way as SetData.
        if (!m_bActiveFlag)
        {
            nextCfg = CConfig.TitleRight.GetConfigByID(m_nSavePrivilageID);
        }

        // When there is no target config, the click does nothing.
        if (nextCfg != null)
        {
            bool bTitleReached = false;
            bool bConditionMet = false;

            bTitleReached = nextCfg.nUpgradeTitleID <= CData.playerInfo.nTitle;
            CPeerageUpgradeConditionUnitConfig conditionCfg
                = CConfig.PeerageUpgradeCondition.GetConfigByID(nextCfg.nUpgradeReqTypeID);
            if (conditionCfg != null)
            {
                bConditionMet = Utils.CheckCondition(
                    conditionCfg.nType, conditionCfg.nAmount, conditionCfg.nCondition);
            }
            // The request is sent only when both checks pass. A missing title is reported before
            // an unmet condition, so only one tip is shown.
            if (bTitleReached && bConditionMet)
            {
                CData.playerInfo.UpgradePrivilage(nextCfg.nID);
            }
            else
            {
                if (!bTitleReached)
                {
                    CUIPanelContral.ShowTipByKey(
                        "title_privilage_title_not_enough",
                        CConfig.PeerageType.GetPeerageNameByID(nextCfg.nUpgradeTitleID));
                }
                else if (!bConditionMet)
                {
                    CUIPanelContral.ShowTipByKey("title_privilage_condition_not_enough");
                }
            }
        }
    }
}
