/*
 * Holds one row of a fate-combination table and turns it into checks and display text. Init fills
 * the fields from a parsed CSV row in a fixed column order. The row has up to six slots, each a
 * compose id with three extra values, and nType selects how the slots are read: type 1 treats
 * every slot as a role, type 2 treats slot 1 as a role and the rest as equipment, and type 3
 * treats slot 1 as a role and the rest as treasure items. isSatisfy asks CData.role whether each
 * slot's requirement is met, the Get...ConditionAll methods build one tagged text line per
 * requirement for display, and GetNextFate follows nNext_id within the table that matches nType.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Instances are read-only after Init, and each public property returns its matching private field
/// unchanged.
/// </summary>
public class CRoleFateComposeUnitConfig
{
    public int nID
    {
        get
        {
            return this.m_nID;
        }
    }

    public int nType
    {
        get
        {
            return this.m_nType;
        }
    }

    public int nCompose1
    {
        get
        {
            return this.m_nCompose1;
        }
    }

    public int nAdditional1_1
    {
        get
        {
            return this.m_nAdditional1_1;
        }
    }

    public int nAdditional1_2
    {
        get
        {
            return this.m_nAdditional1_2;
        }
    }

    public int nAdditional1_3
    {
        get
        {
            return this.m_nAdditional1_3;
        }
    }

    public int nCompose2
    {
        get
        {
            return this.m_nCompose2;
        }
    }

    public int nAdditional2_1
    {
        get
        {
            return this.m_nAdditional2_1;
        }
    }

    public int nAdditional2_2
    {
        get
        {
            return this.m_nAdditional2_2;
        }
    }

    public int nAdditional2_3
    {
        get
        {
            return this.m_nAdditional2_3;
        }
    }

    public int nCompose3
    {
        get
        {
            return this.m_nCompose3;
        }
    }

    public int nAdditional3_1
    {
        get
        {
            return this.m_nAdditional3_1;
        }
    }

    public int nAdditional3_2
    {
        get
        {
            return this.m_nAdditional3_2;
        }
    }

    public int nAdditional3_3
    {
        get
        {
            return this.m_nAdditional3_3;
        }
    }

    public int nCompose4
    {
        get
        {
            return this.m_nCompose4;
        }
    }

    public int nAdditional4_1
    {
        get
        {
            return this.m_nAdditional4_1;
        }
    }

    public int nAdditional4_2
    {
        get
        {
            return this.m_nAdditional4_2;
        }
    }

    public int nAdditional4_3
    {
        get
        {
            return this.m_nAdditional4_3;
        }
    }

    public int nCompose5
    {
        get
        {
            return this.m_nCompose5;
        }
    }

    public int nAdditional5_1
    {
        get
        {
            return this.m_nAdditional5_1;
        }
    }

    public int nAdditional5_2
    {
        get
        {
            return this.m_nAdditional5_2;
        }
    }

    public int nAdditional5_3
    {
        get
        {
            return this.m_nAdditional5_3;
        }
    }

    public int nCompose6
    {
        get
        {
            return this.m_nCompose6;
        }
    }

    public int nAdditional6_1
    {
        get
        {
            return this.m_nAdditional6_1;
        }
    }

    public int nAdditional6_2
    {
        get
        {
            return this.m_nAdditional6_2;
        }
    }

    public int nAdditional6_3
    {
        get
        {
            return this.m_nAdditional6_3;
        }
    }

    public int nAattr_id
    {
        get
        {
            return this.m_nAattr_id;
        }
    }

    public int nForce
    {
        get
        {
            return this.m_nForce;
        }
    }

    public int nNext_id
    {
        get
        {
            return this.m_nNext_id;
        }
    }

    public string strDesc
    {
        get
        {
            return this.m_strDesc;
        }
    }

    public string strName
    {
        get
        {
            return this.m_strName;
        }
    }

    /// <summary>
    /// Reads 31 consecutive columns in this exact order: id, type, name, six groups of a compose id
    /// plus three extras, attribute id, force, next id and description. The name is the third
    /// column even though its property is declared last. Inserting or moving a column in the data
    /// file shifts every later field, so this order must match the table.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Each post-increment advances one column, so the final read, the description, uses index
        // 30.
        int nIndex = 0;
        this.m_nID = td.GetValueI(nIndex++);
        this.m_nType = td.GetValueI(nIndex++);
        this.m_strName = td.GetValue(nIndex++);
        this.m_nCompose1 = td.GetValueI(nIndex++);
        this.m_nAdditional1_1 = td.GetValueI(nIndex++);
        this.m_nAdditional1_2 = td.GetValueI(nIndex++);
        this.m_nAdditional1_3 = td.GetValueI(nIndex++);
        this.m_nCompose2 = td.GetValueI(nIndex++);
        this.m_nAdditional2_1 = td.GetValueI(nIndex++);
        this.m_nAdditional2_2 = td.GetValueI(nIndex++);
        this.m_nAdditional2_3 = td.GetValueI(nIndex++);
        this.m_nCompose3 = td.GetValueI(nIndex++);
        this.m_nAdditional3_1 = td.GetValueI(nIndex++);
        this.m_nAdditional3_2 = td.GetValueI(nIndex++);
        this.m_nAdditional3_3 = td.GetValueI(nIndex++);
        this.m_nCompose4 = td.GetValueI(nIndex++);
        this.m_nAdditional4_1 = td.GetValueI(nIndex++);
        this.m_nAdditional4_2 = td.GetValueI(nIndex++);
        this.m_nAdditional4_3 = td.GetValueI(nIndex++);
        this.m_nCompose5 = td.GetValueI(nIndex++);
        this.m_nAdditional5_1 = td.GetValueI(nIndex++);
        this.m_nAdditional5_2 = td.GetValueI(nIndex++);
        this.m_nAdditional5_3 = td.GetValueI(nIndex++);
        this.m_nCompose6 = td.GetValueI(nIndex++);
        this.m_nAdditional6_1 = td.GetValueI(nIndex++);
        this.m_nAdditional6_2 = td.GetValueI(nIndex++);
        this.m_nAdditional6_3 = td.GetValueI(nIndex++);
        this.m_nAattr_id = td.GetValueI(nIndex++);
        this.m_nForce = td.GetValueI(nIndex++);
        this.m_nNext_id = td.GetValueI(nIndex++);
        this.m_strDesc = td.GetValue(nIndex++);
    }

    /// <summary>
    /// Collects the slots whose compose id is nonzero, in slot order 1 to 6. A zero id marks an
    /// unused slot and is skipped without shifting the others. For example, with only nCompose1 and
    /// nCompose3 set, the list holds two entries: the first carries slot 1's extras and the second
    /// carries slot 3's. When all six ids are zero it returns an empty list, never null.
    /// </summary>
    public List<CRoleFateComposeUnitConfig.ComposeInfo> GetComposes()
    {
        List<CRoleFateComposeUnitConfig.ComposeInfo> list = new List<CRoleFateComposeUnitConfig.ComposeInfo>();
        if (this.nCompose1 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose1;
            composeInfo.nAdditional1 = this.nAdditional1_1;
            composeInfo.nAdditional2 = this.nAdditional1_2;
            composeInfo.nAdditional3 = this.nAdditional1_3;
            list.Add(composeInfo);
        }
        if (this.nCompose2 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose2;
            composeInfo.nAdditional1 = this.nAdditional2_1;
            composeInfo.nAdditional2 = this.nAdditional2_2;
            composeInfo.nAdditional3 = this.nAdditional2_3;
            list.Add(composeInfo);
        }
        if (this.nCompose3 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose3;
            composeInfo.nAdditional1 = this.nAdditional3_1;
            composeInfo.nAdditional2 = this.nAdditional3_2;
            composeInfo.nAdditional3 = this.nAdditional3_3;
            list.Add(composeInfo);
        }
        if (this.nCompose4 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose4;
            composeInfo.nAdditional1 = this.nAdditional4_1;
            composeInfo.nAdditional2 = this.nAdditional4_2;
            composeInfo.nAdditional3 = this.nAdditional4_3;
            list.Add(composeInfo);
        }
        if (this.nCompose5 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose5;
            composeInfo.nAdditional1 = this.nAdditional5_1;
            composeInfo.nAdditional2 = this.nAdditional5_2;
            composeInfo.nAdditional3 = this.nAdditional5_3;
            list.Add(composeInfo);
        }
        if (this.nCompose6 != 0)
        {
            CRoleFateComposeUnitConfig.ComposeInfo composeInfo = new CRoleFateComposeUnitConfig.ComposeInfo();
            composeInfo.nCompose = this.nCompose6;
            composeInfo.nAdditional1 = this.nAdditional6_1;
            composeInfo.nAdditional2 = this.nAdditional6_2;
            composeInfo.nAdditional3 = this.nAdditional6_3;
            list.Add(composeInfo);
        }
        return list;
    }

    /// <summary>
    /// Returns the row's attribute id, and nStar has no effect on the result.
    /// </summary>
    public int GetAttribTypeIDByStar(int nStar)
    {
        return this.nAattr_id;
    }

    /// <summary>
    /// Prefers the description of the attribute config found by nAattr_id. When no such config is
    /// found, it falls back to this row's own description text.
    /// </summary>
    public string GetAttribDesc()
    {
        CAttribUnitConfig attrubByID = CConfig.Attrib.GetAttrubByID(this.nAattr_id);
        if (attrubByID != null)
        {
            return attrubByID.strDesc;
        }
        return this.strDesc;
    }

    /// <summary>
    /// Builds up to two display lines for a role slot. It adds a star line when a star requirement
    /// (nAdditional) is set, and a rank line when nAdditional2 resolves to a rank config. It
    /// returns an empty list when no role type matches the role and star pair. Each line starts
    /// with one of two tags, chosen by whether CData.role reports that single requirement as met.
    /// </summary>
    private List<string> GetRoleFateCondition(int nRole, int nAdditional, int nAdditional2)
    {
        List<string> list = new List<string>();
        CRoleTypeUnitConfig roleTypeConfigByPartnerAndStar = CConfig.RoleType.GetRoleTypeConfigByPartnerAndStar(nRole, nAdditional);
        if (roleTypeConfigByPartnerAndStar == null)
        {
            return list;
        }
        // This may be null, and the rank line below is built only when it is not.
        CRoleUpgradeRankUnitConfig roleUpgradeRankConfig = CConfig.RoleUpdateRank.GetRoleUpgradeRankConfig(nAdditional2);
        CRoleUnitData roleByTypeID = CData.role.GetRoleByTypeID(roleTypeConfigByPartnerAndStar.nID);
        // When the player owns no role of this type, a fresh CRoleUnitData is used. The current
        // star and rank shown below then come from its defaults instead of failing on null.
        if (roleByTypeID == null)
        {
            roleByTypeID = new CRoleUnitData();
        }
        if (nAdditional != 0)
        {
            string text = string.Empty;
            // Passes 0 for the rank so that only the star requirement is tested.
            if (CData.role.isActiveFateRole(nRole, nAdditional, 0))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text = text + roleTypeConfigByPartnerAndStar.strName + ":";
            string str = text;
            // The line ends with (current/needed); for example, a role at 3 stars against a
            // requirement of 5 shows (3/5).
            text = str + " " + CConfig.CString.GetStr("role_marriage_active") + CConfig.CString.FormatStr("army_star", new object[]
            {
                nAdditional
            }) + "(" + roleByTypeID.RoleStar + "/" + nAdditional.ToString() + ")";
            list.Add(text);
        }
        if (roleUpgradeRankConfig != null)
        {
            string text = string.Empty;
            // Passes 0 for the star so that only the rank requirement is tested.
            if (CData.role.isActiveFateRole(nRole, 0, nAdditional2))
            {
                text += "[a2ff00]";
            }
            else
            {
                text += "[747474]";
            }
            // Both the owned rank and the required rank id go through GetRoleRank for the same
            // role, so the (current/needed) pair is shown on one scale.
            int nCurRank = CConfig.RoleUpdateRank.GetRoleRank(nRole, roleByTypeID.nRank);
            int nNeedRank = CConfig.RoleUpdateRank.GetRoleRank(nRole, nAdditional2);
            text = text + roleTypeConfigByPartnerAndStar.strName + ":";
            // A nonzero rank level appends "+level" to the role name before quality formatting,
            // for example name+2. A zero level shows the plain name.
            if (roleUpgradeRankConfig.nRankLevel != 0)
            {
                string str = text;
                text = str + " " + CConfig.CString.GetStr("role_marriage_blood") + CStringUtils.GetStringByQuality(roleTypeConfigByPartnerAndStar.strName + "+" + roleUpgradeRankConfig.nRankLevel.ToString(), roleUpgradeRankConfig.nRankType) + "(" + nCurRank.ToString() + "/" + nNeedRank.ToString() + ")";
            }
            else
            {
                string str = text;
                text = str + " " + CConfig.CString.GetStr("role_marriage_blood") + CStringUtils.GetStringByQuality(roleTypeConfigByPartnerAndStar.strName, roleUpgradeRankConfig.nRankType) + "(" + nCurRank.ToString() + "/" + nNeedRank.ToString() + ")";
            }
            list.Add(text);
        }
        return list;
    }

    /// <summary>
    /// Concatenates the role condition lines of the slots from 1 through 5 whose compose id is
    /// nonzero, in slot order. Each call passes the slot's first two extras as the star and rank
    /// requirements.
    /// </summary>
    public List<string> GetRoleFateConditionAll()
    {
        List<string> list = new List<string>();
        if (this.nCompose1 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2));
        }
        if (this.nCompose2 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2));
        }
        if (this.nCompose3 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2));
        }
        if (this.nCompose4 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2));
        }
        if (this.nCompose5 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2));
        }
        return list;
    }

    /// <summary>
    /// Builds one line for an equipment slot: the item type name and an "active" string, then an
    /// optional strengthen, quality and star part for each nonzero extra. Spaces are placed only
    /// between parts that are present. It returns empty when the equipment id has no upgrade-star
    /// config, and the text stays empty when the item type is missing.
    /// </summary>
    private string GetEquipFateCondition(int nEquip, int nAdditional1, int nAdditional2, int nAdditional3)
    {
        string text = string.Empty;
        CItemUpgradeStarUnitConfig itemConfig = CConfig.ItemUpgradeStar.GetItemConfig(nEquip);
        if (itemConfig == null)
        {
            return string.Empty;
        }
        CItemTypeUnitConfig itemTypeByID = CConfig.ItemType.GetItemTypeByID(itemConfig.nItemTypeID);
        if (itemTypeByID != null)
        {
            text = itemTypeByID.strName + CConfig.CString.GetStr("role_marriage_active");
            if (nAdditional1 != 0)
            {
                text += CConfig.CString.FormatStr("role_marriage_strengthen", new object[]
                {
                    nAdditional1
                });
            }
            if (nAdditional2 != 0)
            {
                if (nAdditional1 != 0)
                {
                    text += " ";
                }
                // Quality text comes from a string key built from the number; for example, quality
                // 4 reads the key common_quality_4.
                text = text + CConfig.CString.FormatStr("role_marriage_equip_quality", new object[0]) + CConfig.CString.FormatStr("common_quality_" + nAdditional2.ToString(), new object[0]);
            }
            if (nAdditional3 != 0)
            {
                if (nAdditional1 != 0 || nAdditional2 != 0)
                {
                    text += " ";
                }
                text += CConfig.CString.FormatStr("role_marriage_equip_star", new object[]
                {
                    nAdditional3
                });
                // When a star requirement exists and either strengthen or quality is zero, all
                // text built so far is replaced by one formatted line made from the type name, the
                // item's new name and the star count. The combined text survives only when all
                // three extras are nonzero.
                if (nAdditional1 == 0 || nAdditional2 == 0)
                {
                    text = CConfig.CString.FormatStr("role_marriage_role_weapon", new object[]
                    {
                        itemTypeByID.strName,
                        itemConfig.strNewName,
                        nAdditional3
                    });
                }
            }
        }
        return text;
    }

    /// <summary>
    /// Produces the display lines for an equipment row. Slot 1's role lines come first, then one
    /// line for each nonzero equipment slot from 2 to 5. Each equipment line is tagged by whether
    /// CData.role reports it met.
    /// </summary>
    public List<string> GetEquipFateConditionAll()
    {
        List<string> list = new List<string>();
        if (this.nCompose1 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2));
        }
        // The role type looked up from slot 1's compose id is passed to every equipment check
        // below. It stays 0 when no config matches.
        CRoleTypeUnitConfig roleTypeByID = CConfig.RoleType.GetRoleTypeUnitConfigByPartnerType(this.nCompose1);
        int nRoleType = 0;
        if (roleTypeByID != null)
        {
            nRoleType = roleTypeByID.RoleType;
        }
        if (this.nCompose2 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateEquip(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3, nRoleType))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetEquipFateCondition(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose3 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateEquip(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3, nRoleType))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetEquipFateCondition(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose4 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateEquip(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3, nRoleType))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetEquipFateCondition(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose5 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateEquip(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3, nRoleType))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetEquipFateCondition(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        return list;
    }

    /// <summary>
    /// Builds one line for a treasure slot that names the item type and the required star
    /// nAdditional1, followed by (best star/required). It returns empty when the item type config
    /// is missing, and stays empty when no treasure upgrade config matches nSoul.
    /// </summary>
    private string GetSoulFateCondition(int nSoul, int nAdditional1, int nAdditional2, int nAdditional3)
    {
        string text = string.Empty;
        CTreasureUpgradeUnitConfig unitByType = CConfig.TreasureUpgrade.GetUnitByType(nSoul);
        if (unitByType != null)
        {
            CItemTypeUnitConfig itemTypeByID = CConfig.ItemType.GetItemTypeByID(unitByType.nItemTypeID);
            if (itemTypeByID == null)
            {
                return string.Empty;
            }
            text = CConfig.CString.FormatStr("roleFateNeedPutOnStar", new object[]
            {
                itemTypeByID.strName,
                nAdditional1
            });
            // Scans the owned items of this type and keeps the highest star among those whose
            // nSaverID equals the currently selected role; the value stays 0 when none match. For
            // example, worn items at stars 2 and 4 against a requirement of 5 give (4/5).
            int nMaxStar = 0;
            List<CItemUnitData> itemByItemTypeID = CData.item.GetItemByItemTypeID(unitByType.nItemTypeID);
            for (int i = 0; i < itemByItemTypeID.Count; i++)
            {
                if (itemByItemTypeID[i].nSaverID == CGlobalData.nowSelectRoleID && nMaxStar < itemByItemTypeID[i].nStar)
                {
                    nMaxStar = itemByItemTypeID[i].nStar;
                }
            }
            string str = text;
            text = str + "(" + nMaxStar.ToString() + "/" + nAdditional1.ToString() + ")";
            // With no star requirement, the counted line is discarded in favour of a plain "put
            // on" prompt followed by the type name.
            if (nAdditional1 == 0)
            {
                text = CConfig.CString.FormatStr("roleFateNeedPutOn", new object[0]) + itemTypeByID.strName;
            }
        }
        return text;
    }

    /// <summary>
    /// Uses the same layout as the equipment version: slot 1's role lines, then one tagged line for
    /// each nonzero treasure slot from 2 to 5. The met check here receives 0L as the role id,
    /// whereas isSatisfy forwards its own argument.
    /// </summary>
    public List<string> GetSoulFateConditionAll()
    {
        List<string> list = new List<string>();
        if (this.nCompose1 != 0)
        {
            list.AddRange(this.GetRoleFateCondition(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2));
        }
        if (this.nCompose2 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateSoul(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3, 0L))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetSoulFateCondition(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose3 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateSoul(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3, 0L))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetSoulFateCondition(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose4 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateSoul(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3, 0L))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetSoulFateCondition(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        if (this.nCompose5 != 0)
        {
            string text = string.Empty;
            if (CData.role.isActiveFateSoul(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3, 0L))
            {
                text = "[a2ff00]";
            }
            else
            {
                text = "[747474]";
            }
            text += this.GetSoulFateCondition(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3);
            if (text.Length > 0)
            {
                list.Add(text);
            }
        }
        return list;
    }

    /// <summary>
    /// Returns true only when all six slot checks for the row's type pass; the checks run left to
    /// right and stop at the first failure. Type 1 checks all six slots as roles. Type 2 checks
    /// slot 1 as a role and slots 2 to 6 as equipment for the role type derived from nCompose1, and
    /// fails when that role type is not found. Type 3 checks slot 1 as a role and slots 2 to 6 as
    /// treasure items for lRoleID. Any other type returns false. Zero slots are passed through as
    /// well, so how an empty slot counts depends on CData.role.
    /// </summary>
    public bool isSatisfy(long lRoleID = 0L)
    {
        if (this.nType == 1)
        {
            if (CData.role.isActiveFateRole(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2) && CData.role.isActiveFateRole(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2) && CData.role.isActiveFateRole(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2) && CData.role.isActiveFateRole(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2) && CData.role.isActiveFateRole(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2) && CData.role.isActiveFateRole(this.nCompose6, this.nAdditional6_1, this.nAdditional6_2))
            {
                return true;
            }
        }
        else if (this.nType == 2)
        {
            CRoleTypeUnitConfig roleTypeUnitConfigByPartnerType = CConfig.RoleType.GetRoleTypeUnitConfigByPartnerType(this.nCompose1);
            if (roleTypeUnitConfigByPartnerType != null)
            {
                int roleType = roleTypeUnitConfigByPartnerType.RoleType;
                if (CData.role.isActiveFateRole(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2) && CData.role.isActiveFateEquip(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3, roleType) && CData.role.isActiveFateEquip(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3, roleType) && CData.role.isActiveFateEquip(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3, roleType) && CData.role.isActiveFateEquip(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3, roleType) && CData.role.isActiveFateEquip(this.nCompose6, this.nAdditional6_1, this.nAdditional6_2, this.nAdditional6_3, roleType))
                {
                    return true;
                }
            }
        }
        else if (this.nType == 3 && CData.role.isActiveFateRole(this.nCompose1, this.nAdditional1_1, this.nAdditional1_2) && CData.role.isActiveFateSoul(this.nCompose2, this.nAdditional2_1, this.nAdditional2_2, this.nAdditional2_3, lRoleID) && CData.role.isActiveFateSoul(this.nCompose3, this.nAdditional3_1, this.nAdditional3_2, this.nAdditional3_3, lRoleID) && CData.role.isActiveFateSoul(this.nCompose4, this.nAdditional4_1, this.nAdditional4_2, this.nAdditional4_3, lRoleID) && CData.role.isActiveFateSoul(this.nCompose5, this.nAdditional5_1, this.nAdditional5_2, this.nAdditional5_3, lRoleID) && CData.role.isActiveFateSoul(this.nCompose6, this.nAdditional6_1, this.nAdditional6_2, this.nAdditional6_3, lRoleID))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Resolves nNext_id through the lookup for the row's own type (role, equipment or treasure),
    /// so the chain stays within one kind of row. It returns null for any other type.
    /// </summary>
    public CRoleFateComposeUnitConfig GetNextFate()
    {
        CRoleFateComposeUnitConfig result = null;
        if (this.nType == 1)
        {
            result = CConfig.RoleFateCompose.GetRoleComoseByID(this.nNext_id);
        }
        else if (this.nType == 2)
        {
            result = CConfig.RoleFateCompose.GetRoleEquipmentComoseByID(this.nNext_id);
        }
        else if (this.nType == 3)
        {
            result = CConfig.RoleFateCompose.GetRoleTreasureComoseByID(this.nNext_id);
        }
        return result;
    }

    /// <summary>
    /// Takes the last decimal digit of the id; for example, id 1023 gives 3 and id 1030 gives 0.
    /// </summary>
    public int GetStar()
    {
        return this.nID % 10;
    }

    private int m_nID;

    private int m_nType;

    /// <summary>
    /// Slot 1 of six. Each slot is a compose id followed by three extra values, and a zero compose
    /// id marks the slot as unused for GetComposes and the condition builders.
    /// </summary>
    private int m_nCompose1;

    private int m_nAdditional1_1;

    private int m_nAdditional1_2;

    private int m_nAdditional1_3;

    private int m_nCompose2;

    private int m_nAdditional2_1;

    private int m_nAdditional2_2;

    private int m_nAdditional2_3;

    private int m_nCompose3;

    private int m_nAdditional3_1;

    private int m_nAdditional3_2;

    private int m_nAdditional3_3;

    private int m_nCompose4;

    private int m_nAdditional4_1;

    private int m_nAdditional4_2;

    private int m_nAdditional4_3;

    private int m_nCompose5;

    private int m_nAdditional5_1;

    private int m_nAdditional5_2;

    private int m_nAdditional5_3;

    private int m_nCompose6;

    private int m_nAdditional6_1;

    private int m_nAdditional6_2;

    private int m_nAdditional6_3;

    /// <summary>
    /// The attribute id read by GetAttribTypeIDByStar and GetAttribDesc.
    /// </summary>
    private int m_nAattr_id;

    private int m_nForce;

    /// <summary>
    /// The id of the following row, which GetNextFate resolves in the table that matches nType.
    /// </summary>
    private int m_nNext_id;

    /// <summary>
    /// Null until Init runs, unlike m_strName below, which starts as an empty string.
    /// </summary>
    private string m_strDesc;

    private string m_strName = string.Empty;

    /// <summary>
    /// One non-empty slot as returned by GetComposes: the compose id and its three extras, in slot
    /// order.
    /// </summary>
    public class ComposeInfo
    {
        public int nCompose;

        public int nAdditional1;

        public int nAdditional2;

        public int nAdditional3;
    }
}
