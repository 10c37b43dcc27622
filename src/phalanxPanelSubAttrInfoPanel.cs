/*
 * Shows the attribute popup for one phalanx row: a title chosen by row type, three hero slots, and
 * a two-column grid of summed attribute bonuses. SetData stores the unit list, fills each slot
 * from the player's hero data, then builds the grid. Each total is a hero's fate-adjusted base
 * stat plus its skill-slot equipment stat, scaled by RoleStar × nPhalanxBonusProportion × 0.001
 * and summed over the row. Grid cells are cloned from a hidden template and reused across calls.
 * m_nRoleID is shared state and must be set before the per-hero helpers run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PhalanxPanelSubAttrInfoPanel : MonoBehaviour
{
    ExButton m_btnClose;


    UILabel m_txtTitle;

    GameObject m_roleInfo;

    UIScrollView m_scView;
    GameObject m_attrCell;
    #region 初始化

    void Awake()
    {
        // Clicking the child named collider, or the close button, hides the whole panel until
        // PhalanxPanel activates it again.
        Utils.UIOnClick(base.gameObject, "collider", OnBtnCloseClick, true);
        m_btnClose = transform.FindChild("close").GetComponent<ExButton>(); 
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnBtnCloseClick;
        m_txtTitle = transform.FindChild("txtTitle").GetComponent<UILabel>();
        m_roleInfo = transform.FindChild("RoleInfo").gameObject;

        m_scView = transform.FindChild("TotalAttr/Scroll View").GetComponent<UIScrollView>();
        m_attrCell = m_scView.transform.FindChild("attrCell").gameObject;
        // The template cell stays hidden and is used only as the source that GetCell clones.
        Utils.SetActiveSafety(m_attrCell, false);
    }

    void OnBtnCloseClick(GameObject go)
    {
        Utils.SetActiveSafety(this.gameObject, false);
    }

    // set ui cell data
    List<CPhalanxUnitData> m_rList = new List<CPhalanxUnitData>();
    public void SetData(int nType, List<CPhalanxUnitData> rList)
    {
        // Kept for GetAttrValueList, which reads it later in this same call.
        m_rList = rList;
        if (nType == 1)
        {
            m_txtTitle.text = CConfig.CString.FormatStr("str_phalanx_title_name_1");
        }
        else if (nType == 2)
        {
            m_txtTitle.text = CConfig.CString.FormatStr("str_phalanx_title_name_2");
        }
        else
        {
            m_txtTitle.text = CConfig.CString.FormatStr("str_phalanx_title_name_3");
        }
        // There are always three slots. Slot i+1 gets rList[i]'s hero ID, or 0 when the list is
        // shorter, and 0 shows the slot's none placeholder.
        for (int i = 0; i < 3; i ++)
        {
            long n64RoleID = 0;
            if (rList.Count > i)
            {
                n64RoleID = rList[i].n64GeneralsID;
            }
            SetEachRoleInfo(i + 1, n64RoleID);
        }
        SetAttrScViewData();
    }

    void SetEachRoleInfo(int index, long roleID)
    {
        GameObject info = m_roleInfo.transform.FindChild("Role" + index + "/Info").gameObject;
        GameObject none = m_roleInfo.transform.FindChild("Role" + index + "/none").gameObject;
        if (roleID != 0)
        {
            Utils.SetActiveSafety(none, false);
            Utils.SetActiveSafety(info, true);
            UIRoleIconObject roleIcon = info.transform.FindChild("RoleFace").GetComponent<UIRoleIconObject>();
            // The icon and labels are filled only when the ID matches one of the player's own
            // heroes. Otherwise the info group keeps what it held before.
            CRoleUnitData roleData = CData.role.GetRoleByID(roleID);
            if (roleData != null)
            {
                roleIcon.roleType = roleData.nTypeID;
                roleIcon.roleQuality = roleData.RoleQuery;
                roleIcon.roleLevel = roleData.nLevel;
                UILabel txtLabel2 = info.transform.FindChild("txtLabel1").GetComponent<UILabel>();   
                if (txtLabel2 != null)
                {
                    // Current bonus is RoleStar × nPhalanxBonusProportion × 0.1, truncated. For
                    // example, star 5 with proportion 20 gives 10.
                    int ex = (int)(roleData.RoleStar * CConfig.Config.nPhalanxBonusProportion * 0.1f);
                    txtLabel2.text = CConfig.CString.FormatStr("str_phalanx_attr_value", ex, roleData.RoleStar);
                }

                GameObject arrow = info.transform.FindChild("arrow").gameObject;
                if (arrow != null)
                {
                    // Star 7 is treated as the cap, so both the arrow and the next-star text are
                    // hidden at 7.
                    Utils.SetActiveSafety(arrow, !(roleData.RoleStar == 7));
                }

                UILabel txtLabel3 = info.transform.FindChild("txtLabel2").GetComponent<UILabel>();
                if (txtLabel3 != null)
                {
                    // Bonus at the next star uses the same formula with RoleStar + 1. With star 5
                    // and proportion 20 it gives 12.
                    int ex = (int)((roleData.RoleStar + 1) * CConfig.Config.nPhalanxBonusProportion * 0.1f);
                    txtLabel3.text = roleData.RoleStar == 7 ? string.Empty : CConfig.CString.FormatStr("str_phanalx_attr_add", ex, roleData.RoleStar + 1);
                }
            }
        }
        else
        {
            Utils.SetActiveSafety(none, true);
            Utils.SetActiveSafety(info, false);
        }
    }

    List<AttrCell> m_cellList = new List<AttrCell>();

    /// <summary>
    /// CELL_ROW_COUNT is the number of columns: cell i goes to column i % 2 and row i / 2.
    /// </summary>
    int CELL_ROW_COUNT = 2;
    /// <summary>
    /// Cell i is placed at the template position plus (column × 230, −row × 25). For example, cell
    /// 3 is column 1, row 1, so its offset is (230, −25).
    /// </summary>
    int CELL_SPACEING_X = 230;
    int CELL_SPACEING_Y = 25;

    int m_nIndex = 0;
    void SetAttrScViewData()    // 设置右侧数据
    {
        // Resets the reuse cursor and parks every cached cell, hidden, at the template position,
        // so cells beyond the new count stay hidden after the rebuild.
        m_nIndex = 0;
        Vector3 realPos = m_attrCell.transform.localPosition;
        int defaultX = (int)realPos.x;
        int defaultY = (int)realPos.y;
        int defaultZ = (int)realPos.z;
        for (int i = 0; i < m_cellList.Count; i++)
        {
            Utils.SetActiveSafety(m_cellList[i].gameObject, false);
            m_cellList[i].transform.localPosition = realPos;
        }
        List<CAttribChangeInfoData> attrValue = GetAttrValueList();
        for (int i = 0; i < attrValue.Count; i ++)
        {
            AttrCell cell = GetCell();
            if (cell != null)
            {
                Utils.SetActiveSafety(cell.gameObject, true);
                cell.SetData(attrValue[i]);
                int rowIndex = i / CELL_ROW_COUNT;
                int cowIndex = i % CELL_ROW_COUNT;
                cell.transform.localPosition = new Vector3(defaultX + cowIndex * CELL_SPACEING_X, defaultY - rowIndex * CELL_SPACEING_Y, defaultZ);
                if (CELL_ROW_COUNT == cowIndex)
                {
                    defaultX = (int)realPos.x;
                }
            }
        }
    }

    AttrCell GetCell()
    {
        AttrCell cell;
        // Reuses the m_nIndex-th cached cell when one exists. Otherwise it clones the template
        // under the scroll view and caches the clone. Each call advances the cursor by one.
        if (m_cellList.Count > m_nIndex)
        {
            cell = m_cellList[m_nIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scView.gameObject, m_attrCell).GetComponent<AttrCell>();
            m_cellList.Add(cell);
        }
        m_nIndex++;
        return cell;
    }

    long m_nRoleID = 0;
    List<CAttribChangeInfoData> GetAttrValueList()
    {
        // Accumulates the five totals across every unit in the row.
        CAttribUnitData tempAttr = new CAttribUnitData();
        for (int i = 0; i < m_rList.Count; i ++)
        {
            // Sets the shared hero ID that GetOneRoleAttrValue and its helpers read.
            m_nRoleID = m_rList[i].n64GeneralsID;
            CAttribUnitData Attr = GetOneRoleAttrValue();
            if (Attr != null)
            {
                tempAttr.nRoleTotalLife += Attr.nRoleTotalLife;
                tempAttr.nRoleTotalPower += Attr.nRoleTotalPower;
                tempAttr.nRoleTotalIntelligence += Attr.nRoleTotalIntelligence;
                tempAttr.nRoleTotalDefense += Attr.nRoleTotalDefense;
                tempAttr.nRoleTotalPolicy += Attr.nRoleTotalPolicy;
            }
        }
        List<CAttribChangeInfoData> attrList = new List<CAttribChangeInfoData>();
        int nLife = tempAttr.nRoleTotalLife;
        int nPhysicalAttack = tempAttr.nRoleTotalPower;
        int nMagicAttack = tempAttr.nRoleTotalIntelligence;
        int nPhysicalDefense = tempAttr.nRoleTotalDefense;
        int nMagicDefense = tempAttr.nRoleTotalPolicy;
        // Only positive totals produce a cell, in a fixed order: life, physical attack, magic
        // attack, physical defense, magic defense. The grid therefore holds between 0 and 5 cells.
        if (nLife > 0)
        {
            attrList.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attLife"), nLife, nLife, false));
        }
        if (nPhysicalAttack > 0)
        {
            attrList.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalAttack"), nPhysicalAttack, nPhysicalAttack, false));
        }
        if (nMagicAttack > 0)
        {
            attrList.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicAttack"), nMagicAttack, nMagicAttack, false));
        }
        if (nPhysicalDefense > 0)
        {
            attrList.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attPhysicalDefense"), nPhysicalDefense, nPhysicalDefense, false));
        }
        if (nMagicDefense > 0)
        {
            attrList.Add(new CAttribChangeInfoData(CConfig.CString.GetStr("attMagicDefense"), nMagicDefense, nMagicDefense, false));
        }

        return attrList;
    }


    CAttribUnitData GetOneRoleAttrValue()
    {
        CAttribUnitData ResultData = new CAttribUnitData();
        CAttribUnitData ShenbingData = GetShenbingAttr();
        CAttribUnitData YuanfenData = GetYuanfenAttr();
        // Scale factor is 0.001 × nPhalanxBonusProportion × RoleStar. With proportion 20 and star
        // 5 it is 0.1, so a combined life of 5000 adds 500. An unknown hero counts as star 0, so
        // all its results are 0.
        float fBasic = 0.001f * CConfig.Config.nPhalanxBonusProportion;
        int nBaseStarLevel = 0;
        CRoleUnitData roleData = CData.role.GetRoleByID(m_nRoleID);
        if (roleData != null)
        {
            nBaseStarLevel += roleData.RoleStar;  
        }
        fBasic *= nBaseStarLevel;

        // Each total pairs a fate-adjusted hero stat with the matching equipment stat: power with
        // physical attack, intelligence with magic attack, defense with physical defense, and
        // policy with magic defense.
        ResultData.nRoleTotalLife = (int)((YuanfenData.nRoleTotalLife + ShenbingData.nLife) * fBasic);
        ResultData.nRoleTotalPower = (int)((YuanfenData.nRoleTotalPower + ShenbingData.nPhysicalAttack) * fBasic);
        ResultData.nRoleTotalIntelligence = (int)((YuanfenData.nRoleTotalIntelligence + ShenbingData.nMagicAttack) * fBasic);
        ResultData.nRoleTotalDefense = (int)((YuanfenData.nRoleTotalDefense + ShenbingData.nPhysicalDefense) * fBasic);
        ResultData.nRoleTotalPolicy = (int)((YuanfenData.nRoleTotalPolicy + ShenbingData.nMagicDefense) * fBasic);
        return ResultData;
    }

    CAttribUnitData GetShenbingAttr()
    {
        // Reads the item in the hero's ETYPE_SKILL slot and returns its attribute data. When there
        // is no item, a fresh CAttribUnitData is returned instead.
        CItemUnitData roleSufData = CData.item.GetRoleEqumentByPos(m_nRoleID, (byte)EEquipType.ETYPE_SKILL);
        if (roleSufData != null)
        {
            CItemUnitData itemdata = CData.item.GetItemByID(roleSufData.nItemID);
            if (itemdata != null)
            {
                CAttribUnitData oldreslult = CAttribData.GetEquipAttribData(itemdata);
                return oldreslult;
            }
        }
        return new CAttribUnitData();
    }

    CAttribUnitData GetRolesAttr()
    {
        CRoleUnitData roleData = CData.role.GetRoleByID(m_nRoleID);
        CAttribUnitData rolesAttr = CAttribData.GetRoleAttribData(roleData);
        return rolesAttr;
    }

    CAttribUnitData GetYuanfenAttr()
    {
        // Starts from the hero's base attribute data. Each of the hero's fate compositions may
        // then scale one of its totals.
        CAttribUnitData yuanfenData = GetRolesAttr();
        CAttribUnitData result = yuanfenData;
        CRoleUnitData roleData = CData.role.GetRoleByID(m_nRoleID);
        if (roleData != null)
        {
            // 缘分加成
            List<CRoleFateComposeUnitConfig> roleFateList = CData.role.GetAllFateComposeByID(roleData.RoleType);
            for (int j = 0; j < roleFateList.Count; j++)   // 一个一个的加载
            {
                CAttribUnitData jbaseAttr = new CAttribUnitData();
                CRoleFateComposeUnitConfig nextFateData = roleFateList[j];
                CRoleFateComposeUnitConfig nextFateTmpData = roleFateList[j].GetNextFate();
                bool bSatisfy = roleFateList[j].isSatisfy(0);
                // If the first fate in a chain is not satisfied, fateData stays null and that
                // composition adds no grow attribute.
                CRoleFateComposeUnitConfig fateData = bSatisfy ? nextFateData : null;
                // Walks up the fate chain while each step is satisfied; the attribute then comes
                // from the last satisfied fate in the chain.
                while (nextFateTmpData != null && bSatisfy)
                {
                    nextFateData = nextFateTmpData;
                    nextFateTmpData = nextFateData.GetNextFate();
                    bSatisfy = nextFateData.isSatisfy(0);
                    if (bSatisfy)
                    {
                        fateData = nextFateData;
                    }
                }
                if (fateData != null)
                {
                    // The chosen fate's nAattr_id supplies the attribute set whose grow fields
                    // decide which total is scaled.
                    jbaseAttr = new CAttribUnitData().InitBytAttribID(fateData.nAattr_id);
                }
                // Comparing an empty attribute set with the fate's set lists its values. Each
                // nDataLast is read as per-mille, so 150 scales a total by 1.15.
                List<CAttribChangeInfoData> attrList1 = CAttribData.CompAttribData(new CAttribUnitData(), jbaseAttr, false);
                for (int a = 0; a < attrList1.Count; a++)   // 百分比的相加增长属性
                {
                    float ffBasic = 0.001f * attrList1[a].nDataLast;
                    // Only the first nonzero grow field picks the total that every entry of
                    // attrList1 scales, checked in this order: life, physical attack, magic
                    // attack, physical defense, magic defense.
                    if (jbaseAttr.nLifeGrow != 0)
                    {
                        result.nRoleTotalLife = (int)(yuanfenData.nRoleTotalLife * (1 + ffBasic));
                    }
                    else if (jbaseAttr.nPhysicalAttackGrow != 0)
                    {
                        result.nRoleTotalPower = (int)(yuanfenData.nRoleTotalPower * (1 + ffBasic));
                    }
                    else if (jbaseAttr.nMagicAttackGrow != 0)
                    {
                        result.nRoleTotalIntelligence = (int)(yuanfenData.nRoleTotalIntelligence * (1 + ffBasic));
                    }
                    else if (jbaseAttr.nPhysicalDefenseGrow != 0)
                    {
                        result.nRoleTotalDefense = (int)(yuanfenData.nRoleTotalDefense * (1 + ffBasic));
                    }
                    else if (jbaseAttr.nMagicDefenseGrow != 0)
                    {
                        result.nRoleTotalPolicy = (int)(yuanfenData.nRoleTotalPolicy * (1 + ffBasic));
                    }
                }
            }
        }
        return result;
    }
    #endregion
}
