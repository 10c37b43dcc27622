/*
 * Describes one shop entry from a parsed CSV row and derives purchase rules from it. Several
 * columns are packed: the level and VIP limits each store a minimum and a maximum in one integer,
 * the gift list is text holding item and amount pairs, and the shop flag maps to a fixed weight.
 * RoleType follows the item type to its role type config through CConfig. CheckLevAndVipLev
 * compares the limits with CData.playerInfo, so both depend on those global tables being loaded.
 */
using System;
using System.Collections.Generic;

public class CShopItemUnitConfig 
{
    private int m_nID;
    private byte m_nShopType;
    private int m_nShopLev;
    private int m_nItemTypeID;
    private int m_nAmount;
    private int m_nPoint;
    private int m_nFactor;
    private int m_nFactor2;
    private int m_nFactor3;
    private int m_nActivePoint;
    private int m_nEMoney;
    private int m_nMoney;
    private int m_nConsumeItem1;
    private int m_nConsumeAmount1;
    private int m_nShopFlag;
    private string m_strCoupon = string.Empty;//折扣态
    private string m_strMutiItemTypeIDList = string.Empty;//礼包特有
    private int m_nBuyLimitType;
    private int m_nUseLimitNum;

    public int nID { get { return m_nID; } }
    public int nShopLev { get { return m_nShopLev; } }
    public int nItemTypeID { get { return m_nItemTypeID; } }
    public int nAmount { get { return m_nAmount; } }
    public int nPoint { get { return m_nPoint; } }
    public int nFactor { get { return m_nFactor; } }
    public int nFactor2 { get { return m_nFactor2; } }
    public int nFactor3 { get { return m_nFactor3; } }
    public int nActivePoint { get { return m_nActivePoint; } }
    public int nEMoney { get { return m_nEMoney; } }
    public int nMoney { get { return m_nMoney; } }
    public int nConsumeItem1 { get { return m_nConsumeItem1; } }
    public int nConsumeAmount1 { get { return m_nConsumeAmount1; } }
    public int nShopFlag { get { return m_nShopFlag; } }
    public int nBuyLimitType { get { return m_nBuyLimitType; } }
    public int nUseLimitNum { get { return m_nUseLimitNum; } }
    public byte nShopType { get { return m_nShopType; } }
    public string strCoupon { get { return m_strCoupon; } }
    public string strMutiItemTypeIDList { get { return m_strMutiItemTypeIDList; } }

    /// <summary>
    /// Reads nineteen columns in field order with a post-incremented cursor; the coupon and gift
    /// list columns are text read with GetValue, and all others use GetValueI.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nCurIndex = 0;

        this.m_nID = td.GetValueI(nCurIndex++);
        // Narrowed to a byte; in the default unchecked context a column value such as 300 wraps to
        // 44.
        this.m_nShopType = (byte)td.GetValueI(nCurIndex++);
        this.m_nShopLev = td.GetValueI(nCurIndex++);
        this.m_nItemTypeID = td.GetValueI(nCurIndex++);
        this.m_nAmount = td.GetValueI(nCurIndex++);
        this.m_nPoint = td.GetValueI(nCurIndex++);
        this.m_nFactor = td.GetValueI(nCurIndex++);
        this.m_nFactor2 = td.GetValueI(nCurIndex++);
        this.m_nFactor3 = td.GetValueI(nCurIndex++);
        this.m_nActivePoint = td.GetValueI(nCurIndex++);
        this.m_nEMoney = td.GetValueI(nCurIndex++);
        this.m_nMoney = td.GetValueI(nCurIndex++);
        this.m_nConsumeItem1 = td.GetValueI(nCurIndex++);
        this.m_nConsumeAmount1 = td.GetValueI(nCurIndex++);
        this.m_nShopFlag = td.GetValueI(nCurIndex++);
        this.m_strCoupon = td.GetValue(nCurIndex++);
        this.m_strMutiItemTypeIDList = td.GetValue(nCurIndex++);
        this.m_nBuyLimitType = td.GetValueI(nCurIndex++);
        this.m_nUseLimitNum = td.GetValueI(nCurIndex++);

    }

   /// <summary>
   /// Walks from the item type to the role type; if either lookup returns null the result is 0, so
   /// 0 also covers unknown items.
   /// </summary>
   public int RoleType
    {
        get
        {
            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(this.nItemTypeID);

            if (itemConfig != null)
            {
                CRoleTypeUnitConfig roleConfig = CConfig.RoleType.GetRoleTypeByID(itemConfig.nRoleTypeID);

                if (roleConfig != null)
                {
                    return roleConfig.RoleType;
                }
            }

            return 0;
        }
    }

    /// <summary>
    /// Parses strMutiItemTypeIDList as '&amp;'-separated entries, each an ID and an amount joined
    /// by '#'. For "101#5&amp;202#1" it returns two awards, (101, 5) and (202, 1), and an empty
    /// string gives an empty list.
    /// </summary>
    public List<AwardInfo> GetGiftAwards() 
    {
        List<AwardInfo> _awards = new List<AwardInfo>();

        if (this.strMutiItemTypeIDList.Length > 0)
        {
            string[] strArr = this.strMutiItemTypeIDList.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);

            for (int i = 0; i < strArr.Length; i++)
            {
                string strThing = strArr[i];
                string[] strThingArr = strThing.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

                // Entries with fewer than two parts are skipped, and parts after the second are
                // ignored.
                if (strThingArr.Length >= 2)
                {
                    int nItemID = 0;//物品ID
                    int nParam = 0;//物品数量等

                    // A parse failure is swallowed and the entry is still added below with 0 for
                    // any value not yet assigned. "abc#5" yields (0, 0) because the second part is
                    // never parsed, and "101#x" yields (101, 0).
                    try
                    {
                        nItemID = int.Parse(strThingArr[0]);
                        nParam = int.Parse(strThingArr[1]);
                    }
                    catch (Exception)
                    {

                    }

                    _awards.Add(new AwardInfo(nItemID, nParam, 0));
                }

            }
        }

        return _awards;
    }

    //检查等级限购和VIP限购
   public bool CheckLevAndVipLev()
   {
       bool isLevelOk = false;
       bool isVipLevOk = false;

       if (this.nFactor!=0)//等级限购
       {
           // Only a max up to 999 fits. A stored max of 0 with a nonzero min gives an empty range:
           // for nFactor 5000, no level passes.
           if (CData.playerInfo.nLev >= this.nFactor / 1000 && CData.playerInfo.nLev <= this.nFactor % 1000)
           {
               isLevelOk = true;
           }
       }
       else//没有限购
       {
           isLevelOk = true;
       }

       if (this.nFactor2 != 0)//VIP限购
       {
           if (CData.playerInfo.nVip >= this.nFactor2 / 1000 && CData.playerInfo.nVip <= this.nFactor2 % 1000)
           {
               isVipLevOk = true;
           }
       }
       else
       {
           isVipLevOk = true;
       }

       if (isLevelOk && isVipLevOk)
       {
           return true;
       }

       return  false;
   }

   /// <summary>
   /// Maps shop flags to fixed weights: 1 gives 10000, 2 gives 100000, and 3 to 6 give 1000 to 4000
   /// in steps of 1000. Any other flag, including 0, gives 0.
   /// </summary>
   public int nShopFlagWiget 
   {
       get { 
            if(this.nShopFlag == 1)
            {
                return 10000;
            }else if(this.nShopFlag == 2)
            {
                return 100000;
            }else if(this.nShopFlag == 3)
            {
                return 1000;
            }else if(this.nShopFlag == 4)
            {
                return 2000;
            }else if(this.nShopFlag == 5)
            {
                return 3000;
            }else if(this.nShopFlag == 6)
            {
                return 4000;
            }

           return 0;
       }
   }
}
