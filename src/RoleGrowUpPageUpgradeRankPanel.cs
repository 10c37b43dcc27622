/*
 * Shows the selected role's rank-up page: attribute changes to the next rank, required gold and
 * materials, the role's skills, and an upgrade button. UpdateDisplay looks up the current rank
 * config (the base config when rank is 0, otherwise the config by rank) and its successor, then
 * fills the cost widgets and rebuilds a pooled attribute list through ResetAttribList and GetCell.
 * OnBtnUpgradeClick repeats the same lookup, checks level, gold and item counts, records the old
 * and new rank IDs and requests the upgrade. ShowUpgradeSuccessPanel later reads those recorded
 * IDs.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleGrowUpPageUpgradeRankPanel : MonoBehaviour
{
    private UIScrollView m_scAttribList;
    private GameObject m_goAttribCell;
    private GameObject m_goRoleSkills;
    private UILabel m_labelMoneyCost;
    private UILabel m_labelLevelNeed;
    private GameObject m_goMaterals;
    private GameObject m_goMaxTips;
    private ExButton m_btnUpgrade;

    private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();
    private List<RoleSkillIconObject> m_roleSkills = new List<RoleSkillIconObject>();
    private List<UIMetailItemObject> m_itemList = new List<UIMetailItemObject>();

    /// <summary>
    /// Rank config IDs from the last upgrade request, used only by ShowUpgradeSuccessPanel.
    /// </summary>
    private int m_savePrevRank = 0;
    private int m_saveNextRank = 0;

    /// <summary>
    /// Layout cursor for the attribute list: the next pooled cell to hand out, its position, and
    /// the downward step between lines.
    /// </summary>
    private int nowIndex = 0; //当前使用到的Index
    private int xNow = 0;
    private int yNow = 0;
    private int nHeight = 30;

    void Awake()
    {
        CreateUI();
    }

    public void UpdateDisplay()
    {
        CreateUI();

        // Clears all material slots first, so slots left unused by fewer materials show as empty.
        for (int i = 0; i < m_itemList.Count; i ++)
        {
            m_itemList[i].ClearDisplay();
        }

        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            // 技能
            UpdateRoleSkills();

            List<CAttribChangeInfoData> attList = new List<CAttribChangeInfoData>();
            CAttribUnitData attrib = CAttribData.GetRoleAttribData(roleData.nTypeID, roleData.nLevel, roleData.nRank);
            CRoleUpgradeRankUnitConfig nowConfig = null;
            // Rank 0 uses the role type's base config; higher ranks use the config at that rank
            // ID. OnBtnUpgradeClick uses the same rule.
            if (roleData.nRank == 0) // 基础阶级
            {
                nowConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(roleData.nTypeID);
            }
            else //已进阶
            {
                nowConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(roleData.nRank);
            }

            if (nowConfig != null)
            {
                // A null successor means the role is at the top rank; the else branch then shows
                // the max tip instead of costs.
                CRoleUpgradeRankUnitConfig nextConfig = CConfig.RoleUpdateRank.GetNextRoleUpgradeRankConfig(nowConfig.nID);
                if (nextConfig != null)
                {
                    CAttribUnitData nextAttrib = CAttribData.GetRoleAttribData(roleData.nTypeID, roleData.nLevel, nextConfig.nID);
                    attList = CAttribData.CompAttribData(attrib, nextAttrib, true);


                    m_goMaterals.SetActive(true);
                    m_goMaxTips.SetActive(false);
                    m_labelMoneyCost.gameObject.SetActive(false);

                    // The level requirement is shown in red only while the role's level is below
                    // it.
                    if (nextConfig.nLevLimit > 0)
                    {
                        string strLevelNeedLimited = CConfig.CString.FormatStr("str_role_upgrade_rank_need_lev",
                                     nextConfig.nLevLimit);

                        if (roleData.nLevel >= nextConfig.nLevLimit)
                        {
                            m_labelLevelNeed.text =  string.Empty;
                        }
                        else
                        {
                            m_labelLevelNeed.text = Utils.FormatString("[ff3131]",
                                     strLevelNeedLimited);
                        }
                    }
                    else
                    {
                        m_labelLevelNeed.text = string.Empty;
                    }

                    int nIndex = 0;
                    int levelIndex = 0;
                    List<AwardInfo> infos = nextConfig.GetMaterials();
                    for (int i = 0; i < infos.Count; i++)
                    {
                        // Type ID 1 is shown on the money label. Other types fill material slots
                        // in order, and any beyond the fourth slot are not shown.
                        if (infos[i].awardTypeID == 1) // 金币
                        {
                            m_labelMoneyCost.gameObject.SetActive(true);
                            m_labelMoneyCost.text = infos[i].awardValue.ToString();
                        }
                        else // 物品
                        {
                            if (levelIndex < m_itemList.Count)
                            {
                                m_itemList[levelIndex].SetData(infos[i].awardTypeID, infos[i].awardValue);
                                levelIndex++;
                                nIndex++;
                            }
                        }
                    }

                    m_btnUpgrade.gameObject.SetActive(true);
                }
                else //满阶
                {
                    m_goMaterals.SetActive(false);
                    m_goMaxTips.SetActive(true);
                    m_labelMoneyCost.gameObject.SetActive(false);
                    m_btnUpgrade.gameObject.SetActive(false);

                    // At top rank, the attributes are compared with themselves so the list still
                    // shows current values.
                    attList = CAttribData.CompAttribData(attrib, attrib, true);
                }
            }

            // Rebuilds the list from the first pooled cell; the scroll view, hidden by the reset,
            // is shown again below.
            ResetAttribList();
            for (int i = 0; i < attList.Count; i ++)
            {
                UIAttribLineCell cell = GetCell();
                cell.SetData(attList[i], string.Empty, "[5fd1ff]");
            }

            m_scAttribList.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Uses the ranks recorded by OnBtnUpgradeClick, so it is meaningful only after an upgrade
    /// request.
    /// </summary>
    public void ShowUpgradeSuccessPanel()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            CUIPanelContral.ShowRoleUpgradeRankSuccessPanel(roleData.nTypeID, roleData.nLevel, m_savePrevRank, m_saveNextRank);
        }
    }

    /// <summary>
    /// Fills the three skill icons in order and clears any icon beyond the role's skill count.
    /// </summary>
    public void UpdateRoleSkills()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            List<int> skills = roleData.GetSkills();

            for (int i = 0; i < m_roleSkills.Count; i++)
            {
                if (i < skills.Count)
                {
                    m_roleSkills[i].SetData(skills[i]);  
                }
                else
                {
                    m_roleSkills[i].ClearDisplay();
                }
            }
        }
    }

    /// <summary>
    /// Forwards the attack values to every skill icon.
    /// </summary>
    public void UpdateTotalAttack(int nPhysicalAttack, int nMagicAttack)
    {
        for (int i = 0; i < m_roleSkills.Count; i++)
        {
            m_roleSkills[i].UpdateRoleInfo(nPhysicalAttack, nMagicAttack);
        }
    }

    /// <summary>
    /// Finds and caches children on first use. Only material and skill slots that carry the
    /// expected component are added, so the lists may hold fewer than 4 and 3 entries.
    /// </summary>
    private void CreateUI()
    {
        if (m_goMaterals == null)
        {
            m_goMaterals = transform.FindChild("ActiveInfo/Materals").gameObject;
            m_goMaterals.SetActive(false);
        }
		if (m_goMaxTips == null)
		{
			m_goMaxTips = transform.FindChild("ActiveInfo/sprSuccess").gameObject;
			m_goMaxTips.SetActive(false);
		}
		if (m_itemList.Count == 0)
		{
            for (int i = 1; i <= 4; i++)
            {
                string item = "ActiveInfo/Materals/ItemList/UIMetailItem_" + i;
                UIMetailItemObject metailItemObject = transform.FindChild(item).GetComponent<UIMetailItemObject>();
                if (metailItemObject != null)
                {
                    metailItemObject.isShowDrop = true;
                    m_itemList.Add(metailItemObject);
                }
            }
        }
        if (m_labelMoneyCost == null)
        {
            m_labelMoneyCost = transform.FindChild("ActiveInfo/Materals/txtCost").GetComponent<UILabel>();
            m_labelMoneyCost.text = string.Empty;
        }
        if (m_labelLevelNeed == null)
        {
            m_labelLevelNeed = transform.FindChild("ActiveInfo/Materals/txtState").GetComponent<UILabel>();
            m_labelLevelNeed.text = string.Empty;
        }
        if (m_btnUpgrade == null)
        {
            m_btnUpgrade = transform.FindChild("btnUpgrade").GetComponent<ExButton>();
            m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
        }
        #region 属性列表
        if (m_scAttribList == null)
        {
            m_scAttribList = transform.FindChild("AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }
        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.FindChild("AttribInfo/AttScrollView/attribCell").gameObject;
            m_goAttribCell.SetActive(false);
        }
        #endregion
        if (m_goRoleSkills == null)
        {
            m_goRoleSkills = transform.FindChild("RoleSkills").gameObject;
        }
        if (m_roleSkills.Count == 0)
        {
            for (int i = 1; i <= 3; i++)
            {
                string item = "RoleSkills/SkillIcon_" + i;
                RoleSkillIconObject roleSkillIconObject = transform.FindChild(item).GetComponent<RoleSkillIconObject>();
                if (roleSkillIconObject != null)
                {
                    m_roleSkills.Add(roleSkillIconObject);
                }
            }
        }
    }

    /// <summary>
    /// Checks in order: level limit, then each material in config order. The first shortfall shows
    /// a tip, or the gold purchase panel, and stops. Only when all pass are the ranks recorded and
    /// the upgrade requested.
    /// </summary>
    private void OnBtnUpgradeClick()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(CGlobalData.nowSelectRoleID);
        if (roleData != null)
        {
            CRoleUpgradeRankUnitConfig nowConfig = null;
            if (roleData.nRank == 0) // 基础阶级
            {
                nowConfig = CConfig.RoleUpdateRank.GetRoleBaseRankConfig(roleData.nTypeID);
            }
            else //已进阶
            {
                nowConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(roleData.nRank);
            }
            if (nowConfig != null)
            {
                CRoleUpgradeRankUnitConfig nextConfig = CConfig.RoleUpdateRank.GetNextRoleUpgradeRankConfig(nowConfig.nID);
                if (nextConfig != null)
                {
                    if (roleData.nLevel < nextConfig.nLevLimit)
                    {
                        CUIPanelContral.ShowTipByKey("err_role_level_not_enought");
                        return;
                    }

                    List<AwardInfo> infos = nextConfig.GetMaterials();
                    for (int i = 0; i < infos.Count; i++)
                    {
                        if (infos[i].awardTypeID == 1) // 金币
                        {
                            if (CData.playerInfo.nMoney < infos[i].awardValue)
                            {
                                // 元宝购买金币界面
                                CUIPanelContral.ShowMoneyBuyPanel();
                                return;
                            }
                        }
                        else // 物品
                        {
                            int nTotalAmount = Utils.GetItemTotalAmount(infos[i].awardTypeID);
                            if (nTotalAmount < infos[i].awardValue)
                            {
                                CUIPanelContral.ShowTipByKey("itemNotEnough");
                                return;
                            }
                        }
                    }

                    // Recorded before the request so ShowUpgradeSuccessPanel can report the old
                    // and new ranks.
                    m_savePrevRank = nowConfig.nID;
                    m_saveNextRank = nextConfig.nID;
                    CData.role.UpgradeRoleRank(CGlobalData.nowSelectRoleID);
                }
            }
        }
    }

    /// <summary>
    /// Moves the layout cursor back to the template's position and hides every pooled cell, ready
    /// for GetCell to reuse them from index 0.
    /// </summary>
    private void ResetAttribList()
    {
        Vector3 vTmp = m_goAttribCell.transform.localPosition;
        xNow = (int)vTmp.x;
        yNow = (int)vTmp.y;
        nowIndex = 0;

        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);

        for (int i = 0; i < m_attList.Count; i++)
        {
            m_attList[i].SetData(null);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = vTmp;
        }
    }

    /// <summary>
    /// Reuses the pooled cell at nowIndex, or clones the template when the pool is exhausted. Each
    /// cell goes nHeight lower than the last: with the template at y = 0, cells go to 0, -30, -60.
    /// </summary>
    private UIAttribLineCell GetCell()
    {
        UIAttribLineCell cell = null;
        if (m_attList.Count > nowIndex)
        {
            cell = m_attList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(cell);
        }

        nowIndex += 1;

        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }
        return cell;
    }
}
