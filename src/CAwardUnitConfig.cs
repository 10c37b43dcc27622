/*
 * Turns one award table row into a list of awards. Init reads an ID, a type, two data ints and
 * eight slots of award type, value and parameter from a CSV row. GetAwardList keeps each slot
 * whose type and value are both positive, and scales some values by the player's level through
 * CConfig.LevUp. GetAwardEMoney sums one award type from that list, and GetCitySpecialAward picks
 * the first item slot. AwardInfo is the mutable type, value and parameter record these methods
 * build and return, and it can check the player's stock against its value.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The eight award slots are flat fields rather than an array, so each method below repeats the
/// same check once per slot, in slot order 0 to 7.
/// </summary>
public class CAwardUnitConfig
{
    private int m_id = 0;                   // 配置表不显示
    private int m_type = 0;                 // 配置表不显示
    private int m_data0 = 0;                // 配置表不显示
    private int m_data1 = 0;                // 配置表不显示
    private int m_award0 = 0;               // 类型ID no.0
    private int m_awardValue0 = 0;          // 类型数据 no.0
    private int m_awardParam0 = 0;          // 类型附属 no.0
    private int m_award1 = 0;               // 类型ID no.1
    private int m_awardValue1 = 0;          // 类型数据 no.1
    private int m_awardParam1 = 0;          // 类型附属 no.1
    private int m_award2 = 0;               // 类型ID no.2
    private int m_awardValue2 = 0;          // 类型数据 no.2
    private int m_awardParam2 = 0;          // 类型附属 no.2
    private int m_award3 = 0;               // 类型ID no.3
    private int m_awardValue3 = 0;          // 类型数据 no.3
    private int m_awardParam3 = 0;          // 类型附属 no.3
    private int m_award4 = 0;               // 类型ID no.4
    private int m_awardValue4 = 0;          // 类型数据 no.4
    private int m_awardParam4 = 0;          // 类型附属 no.4
    private int m_award5 = 0;               // 类型ID no.5
    private int m_awardValue5 = 0;          // 类型数据 no.5
    private int m_awardParam5 = 0;          // 类型附属 no.5
    private int m_award6 = 0;               // 类型ID no.6
    private int m_awardValue6 = 0;          // 类型数据 no.6
    private int m_awardParam6 = 0;          // 类型附属 no.6
    private int m_award7 = 0;               // 类型ID no.7
    private int m_awardValue7 = 0;          // 类型数据 no.7
    private int m_awardParam7 = 0;          // 类型附属 no.7

    public CAwardUnitConfig()
    {
    }

    public int id
    {
        get
        {
            return m_id;
        }
    }

    public int type
    {
        get
        {
            return m_type;
        }
    }

    public int data0
    {
        get
        {
            return m_data0;
        }
    }

    public int data1
    {
        get
        {
            return m_data1;
        }
    }

    public int award0
    {
        get
        {
            return m_award0;
        }
    }

    public int awardValue0
    {
        get
        {
            return m_awardValue0;
        }
    }

    public int awardParam0
    {
        get
        {
            return m_awardParam0;
        }
    }

    public int award1
    {
        get
        {
            return m_award1;
        }
    }

    public int awardValue1
    {
        get
        {
            return m_awardValue1;
        }
    }

    public int awardParam1
    {
        get
        {
            return m_awardParam1;
        }
    }

    public int award2
    {
        get
        {
            return m_award2;
        }
    }

    public int awardValue2
    {
        get
        {
            return m_awardValue2;
        }
    }

    public int awardParam2
    {
        get
        {
            return m_awardParam2;
        }
    }

    public int award3
    {
        get
        {
            return m_award3;
        }
    }

    public int awardValue3
    {
        get
        {
            return m_awardValue3;
        }
    }

    public int awardParam3
    {
        get
        {
            return m_awardParam3;
        }
    }

    public int award4
    {
        get
        {
            return m_award4;
        }
    }

    public int awardValue4
    {
        get
        {
            return m_awardValue4;
        }
    }

    public int awardParam4
    {
        get
        {
            return m_awardParam4;
        }
    }

    public int award5
    {
        get
        {
            return m_award5;
        }
    }

    public int awardValue5
    {
        get
        {
            return m_awardValue5;
        }
    }

    public int awardParam5
    {
        get
        {
            return m_awardParam5;

        }
    }

    public int award6
    {
        get
        {
            return m_award6;
        }
    }

    public int awardValue6
    {
        get
        {
            return m_awardValue6;
        }
    }

    public int awardParam6
    {
        get
        {
            return m_awardParam6;
        }
    }

    public int award7
    {
        get
        {
            return m_award7;
        }
    }

    public int awardValue7
    {
        get
        {
            return m_awardValue7;
        }
    }

    public int awardParam7
    {
        get
        {
            return m_awardParam7;
        }
    }

    /// <summary>
    /// Reads 28 int columns: id, type, data0 and data1 at columns 0 to 3, then slot k's type, value
    /// and parameter at columns 4+3k, 5+3k and 6+3k. For example, slot 2 comes from columns 10, 11
    /// and 12.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nNext = 0;
        m_id = td.GetValueI(nNext++);
        m_type = td.GetValueI(nNext++);
        m_data0 = td.GetValueI(nNext++);
        m_data1 = td.GetValueI(nNext++);
        m_award0 = td.GetValueI(nNext++);
        m_awardValue0 = td.GetValueI(nNext++);
        m_awardParam0 = td.GetValueI(nNext++);
        m_award1 = td.GetValueI(nNext++);
        m_awardValue1 = td.GetValueI(nNext++);
        m_awardParam1 = td.GetValueI(nNext++);
        m_award2 = td.GetValueI(nNext++);
        m_awardValue2 = td.GetValueI(nNext++);
        m_awardParam2 = td.GetValueI(nNext++);
        m_award3 = td.GetValueI(nNext++);
        m_awardValue3 = td.GetValueI(nNext++);
        m_awardParam3 = td.GetValueI(nNext++);
        m_award4 = td.GetValueI(nNext++);
        m_awardValue4 = td.GetValueI(nNext++);
        m_awardParam4 = td.GetValueI(nNext++);
        m_award5 = td.GetValueI(nNext++);
        m_awardValue5 = td.GetValueI(nNext++);
        m_awardParam5 = td.GetValueI(nNext++);
        m_award6 = td.GetValueI(nNext++);
        m_awardValue6 = td.GetValueI(nNext++);
        m_awardParam6 = td.GetValueI(nNext++);
        m_award7 = td.GetValueI(nNext++);
        m_awardValue7 = td.GetValueI(nNext++);
        m_awardParam7 = td.GetValueI(nNext++);
    }

    /// <summary>
    /// Builds new AwardInfo objects on each call, so changing the returned entries never touches
    /// this row's fields.
    /// </summary>
    public List<AwardInfo> GetAwardList(bool isCanDiaplay = false)
    {
        List<AwardInfo> awardInfo = new List<AwardInfo>();

        // A slot is skipped unless both its type ID and its value are above zero, so a slot with a
        // type but a value of 0 or less yields nothing.
        if ((this.award0 > 0) && (this.awardValue0 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award0, this.awardValue0, this.awardParam0));
        }

        if ((this.award1 > 0) && (this.awardValue1 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award1, this.awardValue1, this.awardParam1));
        }

        if ((this.award2 > 0) && (this.awardValue2 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award2, this.awardValue2, this.awardParam2));
        }

        if ((this.award3 > 0) && (this.awardValue3 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award3, this.awardValue3, this.awardParam3));
        }

        if ((this.award4 > 0) && (this.awardValue4 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award4, this.awardValue4, this.awardParam4));
        }

        if ((this.award5 > 0) && (this.awardValue5 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award5, this.awardValue5, this.awardParam5));
        }

        if ((this.award6 > 0) && (this.awardValue6 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award6, this.awardValue6, this.awardParam6));
        }

        if ((this.award7 > 0) && (this.awardValue7 > 0))
        {
            awardInfo.Add(new AwardInfo(this.award7, this.awardValue7, this.awardParam7));
        }

        // Both branches give the same entries. Where HasChangeValue holds, the value is multiplied
        // by GetEXPByType for the slot's parameter and the player's current level, and the
        // parameter becomes 0; other entries keep their value and parameter. The flagged branch
        // builds these entries into a second list, while the other branch rewrites the objects in
        // place.
        if (isCanDiaplay)
        {
            List<AwardInfo> awardInfo_2 = new List<AwardInfo>();
            for (int i = 0; i < awardInfo.Count; i++)
            {
                if (HasChangeValue(awardInfo[i]))
                {
                    // Example: an entry with value 3 whose lookup returns 50 is added with value
                    // 150. The parameter argument is left out, so it takes the constructor default
                    // of 0.
                    int nExValue = CConfig.LevUp.GetEXPByType(awardInfo[i].awardParam, CData.playerInfo.nLev);
                    awardInfo_2.Add(new AwardInfo(awardInfo[i].awardTypeID, awardInfo[i].awardValue * nExValue));
                }
                else
                    awardInfo_2.Add(new AwardInfo(awardInfo[i].awardTypeID, awardInfo[i].awardValue, awardInfo[i].awardParam));
            }

            return awardInfo_2;
        }
        else
        {
            for (int i = 0; i < awardInfo.Count; i++)
            {
                if (HasChangeValue(awardInfo[i]))
                {
                    // The result depends on CData.playerInfo.nLev at call time, so the same row
                    // gives different values at different player levels.
                    int nExValue = CConfig.LevUp.GetEXPByType(awardInfo[i].awardParam, CData.playerInfo.nLev);
                    awardInfo[i].awardValue = awardInfo[i].awardValue * nExValue;
                    // After the parameter is cleared, HasChangeValue no longer matches the entry,
                    // since each matching pair needs a parameter of 7, 8 or 9.
                    awardInfo[i].awardParam = 0;
                }
            }
            return awardInfo;
        }
    }

    //发奖励的方式
    private bool HasChangeValue(AwardInfo awInfo)
    {
        // Only the three type and parameter pairs below match. Any other pair, such as the Exp
        // type with parameter 7, gives false.
        bool result = false;
        //兵等级    //经验表7      //兵等级    
        if (awInfo.awardTypeID == (int)CUnit.EBasicItemTypeId.Milsoldier && awInfo.awardParam == 7)
            result = true;
        //武将等级      //武将表8      //武将等级   
        else if (awInfo.awardTypeID == (int)CUnit.EBasicItemTypeId.Fighter && awInfo.awardParam == 8)
            result = true;
        //玩家等级      //经验表9      //玩家等级   
        else if (awInfo.awardTypeID == (int)CUnit.EBasicItemTypeId.Exp && awInfo.awardParam == 9)
            result = true;
        return result;
    }

    /// <summary>
    /// 获取邮件奖励中的银两数量
    /// </summary>
    /// <returns></returns>
    public int GetAwardEMoney()
    {
        // Uses GetAwardList with its default argument, so only slots with a positive type and
        // value are counted. Several slots of the Moe type add up: 100 and 50 give 150, and 0 is
        // returned when none match.
        int count = 0;
        List<AwardInfo> infoList = GetAwardList();
        for (int i = 0; i < infoList.Count; i++)
        {
            if (infoList[i].awardTypeID == (int)CUnit.EBasicItemTypeId.Moe)
            {
                count += infoList[i].awardValue;
            }
        }
        return count;
    }

    /// <summary>
    /// 获取城池探索中的特殊奖励物品
    /// </summary>
    /// <returns></returns>
    public AwardInfo GetCitySpecialAward()
    {
        // Stays null unless a slot is found and its count is nonzero.
        AwardInfo awardInfo = null;

        int nItemID = 0;
        int nItemCount = 0;
        // Takes only the first slot, in order, whose type is positive and passes
        // Utils.CheckAwardIsItem. Later slots are not checked even if that slot's count is 0, and
        // in that case the method returns null. Unlike GetAwardList, the value is not required to
        // be positive when the slot is chosen.
        if (award0 > 0 && Utils.CheckAwardIsItem(award0))
        {
            nItemID = award0;
            nItemCount = awardValue0;
        }
        else if (award1 > 0 && Utils.CheckAwardIsItem(award1))
        {
            nItemID = award1;
            nItemCount = awardValue1;
        }
        else if (award2 > 0 && Utils.CheckAwardIsItem(award2))
        {
            nItemID = award2;
            nItemCount = awardValue2;
        }
        else if (award3 > 0 && Utils.CheckAwardIsItem(award3))
        {
            nItemID = award3;
            nItemCount = awardValue3;
        }
        else if (award4 > 0 && Utils.CheckAwardIsItem(award4))
        {
            nItemID = award4;
            nItemCount = awardValue4;
        }
        else if (award5 > 0 && Utils.CheckAwardIsItem(award5))
        {
            nItemID = award5;
            nItemCount = awardValue5;
        }
        else if (award6 > 0 && Utils.CheckAwardIsItem(award6))
        {
            nItemID = award6;
            nItemCount = awardValue6;
        }
        else if (award7 > 0 && Utils.CheckAwardIsItem(award7))
        {
            nItemID = award7;
            nItemCount = awardValue7;
        }

        if (nItemID != 0 && nItemCount != 0)
        {
            awardInfo = new AwardInfo(nItemID, nItemCount);
        }
        return awardInfo;
    }


    // Award table type of the league rank awards (MartialArtsRulePanel): the weekly settlement,
    // CAwardConfig.AWARD_TYPE_LEAGUE_WEEK.
    public enum AWARD_TYPE
    {
        AWARD_TYPE_LEAGUE_RANK = CAwardConfig.AWARD_TYPE_LEAGUE_WEEK,    // 69
    }
}

/// <summary>
/// Plain record of one award: type ID, amount and an extra parameter. The fields are public, and
/// GetAwardList overwrites awardValue and awardParam in place.
/// </summary>
public class AwardInfo
{
    public int awardTypeID;
    public int awardValue;
    public int awardParam;

    public AwardInfo()
    { }

    /// <summary>
    /// The parameter defaults to 0, and the scaled entries in GetAwardList rely on this default to
    /// drop it.
    /// </summary>
    public AwardInfo(int nTypeID, int nValue, int nParam = 0)
    {
        awardTypeID = nTypeID;
        awardValue = nValue;
        awardParam = nParam;
    }

    /// <summary>
    /// 材料是否满足
    /// </summary>
    /// <returns></returns>
    public bool IsMaterialMeet()
    {
        // Compares the player's total amount of the item named by awardTypeID with awardValue.
        // Holding exactly the amount counts as enough: 5 held against 5 needed gives true.
        int have = Utils.GetItemTotalAmount(awardTypeID);
        return have >= awardValue;
    }
}
