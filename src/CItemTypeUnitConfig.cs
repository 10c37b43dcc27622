/*
 * Holds one row of the item type table, with ids, limits, prices, scores and two text columns, and
 * turns those values into display text. Init reads the row by position and converts escaped line
 * breaks in the description. GetColorName, GetPositionName and GetItemTypeName then build strings
 * through CStringUtils and CConfig.CString. IsTreasure and IsCanStack answer simple checks. All
 * helpers read only the stored fields, so before Init they see zeros and empty strings.
 */
using System;
using UnityEngine;

///内容配置数据类
 public class CItemTypeUnitConfig
{
 
 int m_nID;
 int m_nLevReq;
 int m_nPropertyType;
 int m_nPageType;
 int m_nSpecificType;
 int m_nMoney;
 int m_nEMoney;
 int m_nAmountLimit;
 int m_nAction;
 int m_nLookFace;
 int m_nAttribTypeID;
 int m_nForce;
 int m_nDelaySave;
 int m_nEssence1;
 int m_nEssence2;
 int m_nEssence3;
 int m_nRoleTypeID;
 int m_nItemFragmentNum;
 int m_nItemFragmentTypeID;
 int m_nActivityTreasureCfgID;
 int m_nSuitTypeID;
 int m_nProfressType;
 int m_nRecommendType;
 int m_nQuery;
 int m_nEXP;
 int m_nAweakeStar;
 int m_nInventoryShow;
 int m_nInventoryList;
 int m_nUseLimit;
 int m_nDpsScore;
 int m_nMagicDpsScore;
 int m_nTankScore;
 int m_nMagicTankScore;
 int m_nHealerScore;
 int m_nMagicHealerScore;
 /// <summary>
 /// Empty rather than null, so name-based helpers called before Init get an empty string.
 /// </summary>
 string m_strName = string.Empty;
 string m_strDesc = string.Empty;

 public CItemTypeUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public int nLevReq
    {
        get
        {
            return  m_nLevReq;
        }   
    } 
 
 public int nPropertyType
    {
        get
        {
            return  m_nPropertyType;
        }   
    } 
 
 public int nPageType
    {
        get
        {
            return  m_nPageType;
        }   
    } 
 
 public int nSpecificType
    {
        get
        {
            return  m_nSpecificType;
        }   
    } 
 
 public int nMoney
    {
        get
        {
            return  m_nMoney;
        }   
    } 
 
 public int nEMoney
    {
        get
        {
            return  m_nEMoney;
        }   
    } 
 
 public int nAmountLimit
    {
        get
        {
            return  m_nAmountLimit;
        }   
    } 
 
 public int nAction
    {
        get
        {
            return  m_nAction;
        }   
    } 
 
 public int nLookFace
    {
        get
        {
            return  m_nLookFace;
        }   
    } 
 
 public int nAttribTypeID
    {
        get
        {
            return  m_nAttribTypeID;
        }   
    } 
 
 public int nForce
    {
        get
        {
            return  m_nForce;
        }   
    } 
 
 public int nDelaySave
    {
        get
        {
            return  m_nDelaySave;
        }   
    } 
 
 public int nEssence1
    {
        get
        {
            return  m_nEssence1;
        }   
    } 
 
 public int nEssence2
    {
        get
        {
            return  m_nEssence2;
        }   
    } 
 
 public int nEssence3
    {
        get
        {
            return  m_nEssence3;
        }   
    } 
 
 public int nRoleTypeID
    {
        get
        {
            return  m_nRoleTypeID;
        }   
    } 
 
 public int nItemFragmentNum
    {
        get
        {
            return  m_nItemFragmentNum;
        }   
    } 
 
 public int nItemFragmentTypeID
    {
        get
        {
            return  m_nItemFragmentTypeID;
        }   
    } 
 
 public int nActivityTreasureCfgID
    {
        get
        {
            return  m_nActivityTreasureCfgID;
        }   
    } 
 
 public int nSuitTypeID
    {
        get
        {
            return  m_nSuitTypeID;
        }   
    } 
 
 public int nProfressType
    {
        get
        {
            return  m_nProfressType;
        }   
    } 
 
 public int nRecommendType
    {
        get
        {
            return  m_nRecommendType;
        }   
    } 
 
 public int nQuery
    {
        get
        {
            return  m_nQuery;
        }   
    } 
 
 public int nEXP
    {
        get
        {
            return  m_nEXP;
        }   
    } 
 
 public int nAweakeStar
    {
        get
        {
            return  m_nAweakeStar;
        }   
    } 
 
 public int nInventoryShow
    {
        get
        {
            return  m_nInventoryShow;
        }   
    } 
 
 public int nInventoryList
    {
        get
        {
            return  m_nInventoryList;
        }   
    } 
 
 public int nUseLimit
    {
        get
        {
            return  m_nUseLimit;
        }   
    } 
 
 public int nDpsScore
    {
        get
        {
            return  m_nDpsScore;
        }   
    } 
 
 public int nMagicDpsScore
    {
        get
        {
            return  m_nMagicDpsScore;
        }   
    } 
 
 public int nTankScore
    {
        get
        {
            return  m_nTankScore;
        }   
    } 
 
 public int nMagicTankScore
    {
        get
        {
            return  m_nMagicTankScore;
        }   
    } 
 
 public int nHealerScore
    {
        get
        {
            return  m_nHealerScore;
        }   
    } 
 
 public int nMagicHealerScore
    {
        get
        {
            return  m_nMagicHealerScore;
        }   
    } 
 
 public string strName
    {
        get
        {
            return  m_strName;
        }   
    } 
 
 public string strDesc
    {
        get
        {
            return  m_strDesc;
        }   
    } 
 
    /// <summary>
    /// Reads 37 columns, 0 to 36, in assignment order. The name at column 1 and the description at
    /// column 10 are read as text with GetValue; the other 35 use GetValueI. The six role scores
    /// fill the last columns, 31 to 36. A column added to the table must be inserted here at the
    /// same position, or every later field shifts.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_strName =  td.GetValue(iIndex++);
        m_nLevReq =  td.GetValueI(iIndex++);
        m_nPropertyType =  td.GetValueI(iIndex++);
        m_nPageType =  td.GetValueI(iIndex++);
        m_nSpecificType =  td.GetValueI(iIndex++);
        m_nMoney =  td.GetValueI(iIndex++);
        m_nEMoney =  td.GetValueI(iIndex++);
        m_nAmountLimit =  td.GetValueI(iIndex++);
        m_nAction =  td.GetValueI(iIndex++);
        m_strDesc =  td.GetValue(iIndex++);
        m_nLookFace =  td.GetValueI(iIndex++);
        m_nAttribTypeID =  td.GetValueI(iIndex++);
        m_nForce =  td.GetValueI(iIndex++);
        m_nDelaySave =  td.GetValueI(iIndex++);
        m_nEssence1 =  td.GetValueI(iIndex++);
        m_nEssence2 =  td.GetValueI(iIndex++);
        m_nEssence3 =  td.GetValueI(iIndex++);
        m_nRoleTypeID =  td.GetValueI(iIndex++);
        m_nItemFragmentNum =  td.GetValueI(iIndex++);
        m_nItemFragmentTypeID =  td.GetValueI(iIndex++);
        m_nActivityTreasureCfgID =  td.GetValueI(iIndex++);
        m_nSuitTypeID =  td.GetValueI(iIndex++);
        m_nProfressType =  td.GetValueI(iIndex++);
        m_nRecommendType =  td.GetValueI(iIndex++);
        m_nQuery =  td.GetValueI(iIndex++);
        m_nEXP =  td.GetValueI(iIndex++);
        m_nAweakeStar =  td.GetValueI(iIndex++);
        m_nInventoryShow = td.GetValueI(iIndex++);
        m_nInventoryList = td.GetValueI(iIndex++);
        m_nUseLimit = td.GetValueI(iIndex++);
        m_nDpsScore = td.GetValueI(iIndex++);
        m_nMagicDpsScore = td.GetValueI(iIndex++);
        m_nTankScore = td.GetValueI(iIndex++);
        m_nMagicTankScore = td.GetValueI(iIndex++);
        m_nHealerScore = td.GetValueI(iIndex++);
        m_nMagicHealerScore = td.GetValueI(iIndex++);

        // Turns each two-character sequence of a backslash plus n into a real line break. For
        // example, the stored text a\nb becomes a, a newline, b. It runs after all reads and
        // touches only the description; the name keeps any such sequence as written.
        m_strDesc = m_strDesc.Replace("\\n", "\n");
    }

 /// <summary>
 /// Treasure and activity-treasure pages are styled by treasure quality, and every other page type
 /// by item quality. Both calls use the raw name with nQuery as the quality. The page test is the
 /// same as in IsTreasure, so the two change together.
 /// </summary>
 public string GetColorName()
 {
     if (nPageType == (int)ItemDefine.EPageType.treasure ||
        nPageType == (int)ItemDefine.EPageType.activity_treasure)
     {
         return CStringUtils.GetStringByTreasureQuality(strName, this.nQuery);
     }

     return CStringUtils.GetStringByItemQuality(strName, this.nQuery);
 }

 public string GetPositionName()
 {
     // The listed cases are checked before the numeric test below, so a listed specific type
     // returns its position string whatever its value. Both weapon kinds share the pos_weapon key.
     switch ((ItemDefine.ESpecificType)nSpecificType)
     {
         case ItemDefine.ESpecificType.Specific_Weapon_Dual:
         case ItemDefine.ESpecificType.Specific_Weapon_Single:
             return CConfig.CString.GetStr("pos_weapon");
         case ItemDefine.ESpecificType.Specific_Clothes:
             return CConfig.CString.GetStr("pos_clothes");
         case ItemDefine.ESpecificType.Specific_Shoes:
             return CConfig.CString.GetStr("pos_shoes");
         case ItemDefine.ESpecificType.Specific_Helment:
             return CConfig.CString.GetStr("pos_helment");
         case ItemDefine.ESpecificType.Specific_Jewely:
             return CConfig.CString.GetStr("pos_jewely");
         case ItemDefine.ESpecificType.Specific_Artifact:
             return CConfig.CString.GetStr("pos_artifact");
     }

     // Only values not matched above reach here. Those above 10 get a name from CStringUtils, and
     // the rest return an empty string. For example, an unlisted 12 goes to CStringUtils, while an
     // unlisted value of 10 or lower gives empty text rather than null.
     if (nSpecificType > 10)
     {
         return CStringUtils.GetTreasureSpecificTypeName(nSpecificType);
     }

     return string.Empty;
 }

 public string GetItemTypeName()
 {
     // The lookup key is built from the page type, for example page type 4 gives item_type_page_4.
     string property_ = "item_type_page_" + nPageType;
     return CConfig.CString.GetStr(property_);
 }

 /// <summary>
 /// Alias of nQuery, the same value GetColorName passes as quality.
 /// </summary>
 public int quality { get { return nQuery; } }
 public bool IsTreasure()
 {
     if (nPageType == (int)ItemDefine.EPageType.treasure ||
         nPageType == (int)ItemDefine.EPageType.activity_treasure)
     {
         return true;
     }

     return false;
 }

 /// <summary>
 /// Stackable only when the limit exceeds one; a limit of 1, 0 or a negative value means not
 /// stackable.
 /// </summary>
 public bool IsCanStack()
 {
     return nAmountLimit > 1;
 }

    // Item type id UIItemEffect gives the general's frame effect to: the award type of a general,
    // CommonDefine.AWARD_TYPE_GENERALS (UIRoleIconObject passes 7).
    public enum ITEM_TYPE_ID
    {
        GENERALS_TYPE = CommonDefine.AWARD_TYPE_GENERALS,    // 7
    }
}
