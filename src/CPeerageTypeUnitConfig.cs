/*
 * Holds one peerage rank row and derives display data from its ID. Init fills the fields from 26
 * cells. The ID also encodes a star in its last digit and a type in the next two digits, and star,
 * peerageType and GetColorName decode these arithmetically. GetAwardList and
 * GetUpgradeConditionList build new lists from the positive reward and requirement columns on
 * every call. GetPrivilegeList builds its sorted list once, caches it in m_lstSortPrivilegeList
 * and afterwards returns that same instance. Readable labels come from CConfig.CString lookups,
 * while the color tags come from the ID ranges defined here.
 */
using System;
using System.Collections.Generic;

public class CPeerageTypeUnitConfig
{
    /// <summary>
    /// These are the ID ranges that GetColorName tests. Each block spans 15 IDs and starts one past
    /// a multiple of ten, so gaps remain at 26–30, 46–50, 66–70 and 86–90. IDs in those gaps, and
    /// IDs above 85, all take the final else color.
    /// </summary>
    private const int kBoJueMin = 11;
    private const int kBoJueMax = 25;
    private const int kHouJueMin = 31;
    private const int kHouJueMax = 45;
    private const int kGongJueMin = 51;
    private const int kGongJueMax = 65;
    private const int kWangJueMin = 71;
    private const int kWangJueMax = 85;
    private const int kTopMin = 91;
    private const int kTopMax = 105;

    private int m_nID = 0;
    private int m_nNextID = 0;
    private int m_nUpType = 0;
    private string m_strName = string.Empty;
    private int m_nIcon = 0;
    private int m_nForce = 0;
    private int m_nAwardOfficalMoney = 0;
    private int m_nAwardGongXun = 0;
    private int m_nAwardExecutiveOrder = 0;
    private int m_nAwardMoney = 0;
    private int m_nAwardEMoney = 0;
    private int m_nReq_1 = 0;
    private int m_nReq_2 = 0;
    private int m_nReq_3 = 0;
    private int m_nReq_4 = 0;
    private int m_nRight_1 = 0;
    private int m_nRight_2 = 0;
    private int m_nRight_3 = 0;
    private int m_nRight_4 = 0;
    private int m_nRight_5 = 0;
    private int m_nRight_6 = 0;
    private int m_nGuideType = 0;
    private int m_nResultType = 0;
    private int m_nAttribTypeID = 0;
    private string m_strDesc1;
    private string m_strDesc2;
    /// <summary>
    /// This is the cache for GetPrivilegeList; it is empty until the first call. Init does not
    /// touch it, so the list reflects the right columns as they were when GetPrivilegeList first
    /// filled it.
    /// </summary>
    private List<int> m_lstSortPrivilegeList = new List<int>();

    public int nID
    {
        get { return m_nID; }
    }
    public int nNextID
    {
        get { return m_nNextID; }
    }
    public int nUpType
    {
        get { return m_nUpType; }
    }
    public string strName
    {
        get { return m_strName; }
    }
    public int nIcon
    {
        get { return m_nIcon; }
    }
    public int nForce
    {
        get { return m_nForce; }
    }
    public int nAwardOfficalMoney
    {
        get { return m_nAwardOfficalMoney; }
    }
    public int nAwardGongXun
    {
        get { return m_nAwardGongXun; }
    }
    public int nAwardExecutiveOrder
    {
        get { return m_nAwardExecutiveOrder; }
    }
    public int nAwardMoney
    {
        get { return m_nAwardMoney; }
    }
    public int nAwardEMoney
    {
        get { return m_nAwardEMoney; }
    }
    public int nReq_1
    {
        get { return m_nReq_1; }
    }
    public int nReq_2
    {
        get { return m_nReq_2; }
    }
    public int nReq_3
    {
        get { return m_nReq_3; }
    }
    public int nReq_4
    {
        get { return m_nReq_4; }
    }
    public int nRight_1
    {
        get { return m_nRight_1; }
    }
    public int nRight_2
    {
        get { return m_nRight_2; }
    }
    public int nRight_3
    {
        get { return m_nRight_3; }
    }
    public int nRight_4
    {
        get { return m_nRight_4; }
    }
    public int nRight_5
    {
        get { return m_nRight_5; }
    }
    public int nRight_6
    {
        get { return m_nRight_6; }
    }
    public int nGuideType
    {
        get { return m_nGuideType; }
    }
    public int nResultType
    {
        get { return m_nResultType; }
    }
    public int nAttribTypeID
    {
        get { return m_nAttribTypeID; }
    }
    public string strDesc1
    {
        get { return m_strDesc1; }
    }
    public string strDesc2
    {
        get { return m_strDesc2; }
    }

    /// <summary>
    /// Reads 26 cells, columns 0 to 25. The descriptions are in columns 23 and 24, and the
    /// attribute type ID is in column 25, after the descriptions, although its property is declared
    /// before them.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nColumn = 0;

        m_nID = td.GetValueI(nColumn++);
        m_nNextID = td.GetValueI(nColumn++);
        m_nUpType = td.GetValueI(nColumn++);
        m_strName = td.GetValue(nColumn++);
        m_nIcon = td.GetValueI(nColumn++);
        m_nForce = td.GetValueI(nColumn++);
        m_nAwardOfficalMoney = td.GetValueI(nColumn++);
        m_nAwardGongXun = td.GetValueI(nColumn++);
        m_nAwardExecutiveOrder = td.GetValueI(nColumn++);
        m_nAwardMoney = td.GetValueI(nColumn++);
        m_nAwardEMoney = td.GetValueI(nColumn++);
        m_nReq_1 = td.GetValueI(nColumn++);
        m_nReq_2 = td.GetValueI(nColumn++);
        m_nReq_3 = td.GetValueI(nColumn++);
        m_nReq_4 = td.GetValueI(nColumn++);
        m_nRight_1 = td.GetValueI(nColumn++);
        m_nRight_2 = td.GetValueI(nColumn++);
        m_nRight_3 = td.GetValueI(nColumn++);
        m_nRight_4 = td.GetValueI(nColumn++);
        m_nRight_5 = td.GetValueI(nColumn++);
        m_nRight_6 = td.GetValueI(nColumn++);
        m_nGuideType = td.GetValueI(nColumn++);
        m_nResultType = td.GetValueI(nColumn++);
        m_strDesc1 = td.GetValue(nColumn++);
        m_strDesc2 = td.GetValue(nColumn++);
        m_nAttribTypeID = td.GetValueI(nColumn++);
        // Only the two descriptions have backslash-n pairs turned into newlines; the name is kept
        // as read.
        m_strDesc1 = m_strDesc1.Replace("\\n", "\n");
        m_strDesc2 = m_strDesc2.Replace("\\n", "\n");
    }

    /// <summary>
    /// Builds a label that starts with a color tag chosen from the ID range of nID and ends with
    /// [-]. For example, nID 5 takes the first tag and nID 33 (range 31–45) takes the third. nID 27
    /// falls in no range and takes the last tag, as does every ID from 86 up. The pieces go to
    /// Utils.FormatString in this order: tag, left addition, name, optional star name, right
    /// addition, closing tag.
    /// </summary>
    public string GetColorName(bool isAubotStar = false, string strAddLeft = "", string strAddRight = "")
    {
        string strColorName = string.Empty;
        if(nID < kBoJueMin)
        {
            strColorName = "[e7e7e7]";
        }
        else if(nID >= kBoJueMin && nID <= kBoJueMax)
        {
            strColorName = "[a2ff00]";
        }
        else if(nID >= kHouJueMin && nID <= kHouJueMax)
        {
            strColorName = "[00a2ff]";
        }
        else if(nID >= kGongJueMin && nID <= kGongJueMax)
        {
            strColorName = "[aa65ff]";
        }
        else if(nID >= kWangJueMin && nID <= kWangJueMax)
        {
            strColorName = "[ffa800]";
        }
        else
        {
            strColorName = "[ff641f]";
        }
        // The star text is inserted only when the caller asks for it and the last digit of the ID
        // is nonzero. With nID 23 the text for star 3 goes between the name and the right
        // addition, while nID 30 gets no star text even when the flag is true.
        if(isAubotStar && star>0)
        {
            return Utils.FormatString(strColorName,strAddLeft,strName,GetStarName(),strAddRight,"[-]");
        }
        return Utils.FormatString(strColorName,strAddLeft,strName,strAddRight,"[-]");
    }

    /// <summary>
    /// With the flag set and a nonzero star, this fills the tips_peerage_star string with the name
    /// and the star number. Otherwise it returns the plain name without any color tag.
    /// </summary>
    public string GetPeerageName(bool isAutoStar=false)
    {
        if(isAutoStar && star>0)
        {
            return CConfig.CString.FormatStr("tips_peerage_star",strName,star);
        }
        return strName;
    }

    /// <summary>
    /// Builds the lookup key from the star digit: nID 42 gives peerage_name_star_2. A star of 0
    /// would produce peerage_name_star_0, which the callers above avoid by checking star &gt; 0
    /// first.
    /// </summary>
    public string GetStarName()
    {
        string key = "peerage_name_star_"+star;
        return CConfig.CString.GetStr(key);
    }

    /// <summary>
    /// This is the last decimal digit of the ID: 23 gives 3 and 30 gives 0.
    /// </summary>
    public int star
    {
        get { return nID%10; }
    }
    /// <summary>
    /// Drops the last digit of the ID and keeps the next two: 23 gives 2, 105 gives 10 and 1234
    /// gives 23.
    /// </summary>
    public int peerageType
    {
        get { return (nID/10)%100; }
    }


    /// <summary>
    /// Adds one AwardInfo for each positive reward column, in the fixed order shown. Zero or
    /// negative amounts are left out, so a row with no rewards returns an empty list rather than
    /// null. Each call builds a new list, so callers can change it without affecting other calls.
    /// </summary>
    public List<AwardInfo> GetAwardList()
    {
        List<AwardInfo> awardlist = new List<AwardInfo>();
        if (nAwardOfficalMoney > 0)
        {
            awardlist.Add(new AwardInfo(ItemDefine.ITEM_TYPE_GUANJUE, nAwardOfficalMoney, 0));
        }
        if (nAwardGongXun > 0)
        {
            awardlist.Add(new AwardInfo(ItemDefine.ITEM_TYPE_GONGXUN, nAwardGongXun, 0));
        }
        if (nAwardExecutiveOrder > 0)
        {
            awardlist.Add(new AwardInfo(ItemDefine.ITEM_TYPE_LING, nAwardExecutiveOrder, 0));
        }
        if (nAwardMoney > 0)
        {
            awardlist.Add(new AwardInfo(ItemDefine.ITEM_TYPE_MONEY, nAwardMoney, 0));
        }
        if (nAwardEMoney > 0)
        {
            awardlist.Add(new AwardInfo(ItemDefine.ITEM_TYPE_RMB, nAwardEMoney, 0));
        }
        return awardlist;
    }

    /// <summary>
    /// Collects the positive requirement IDs in column order and skips zeros. For example,
    /// requirement columns 5, 0, 7, 0 give [5, 7]. Unlike GetPrivilegeList, the result is neither
    /// sorted nor cached.
    /// </summary>
    public List<int> GetUpgradeConditionList()
    {
        List<int> conditionlist = new List<int>();
        if (nReq_1 > 0)
        {
            conditionlist.Add(nReq_1);
        }
        if (nReq_2 > 0)
        {
            conditionlist.Add(nReq_2);
        }
        if (nReq_3 > 0)
        {
            conditionlist.Add(nReq_3);
        }
        if (nReq_4 > 0)
        {
            conditionlist.Add(nReq_4);
        }
        return conditionlist;
    }

    /// <summary>
    /// An empty cache causes a rebuild. A row whose right columns are all zero or negative
    /// therefore rescans them on every call and returns the same empty list each time. Callers
    /// receive the cached instance, so any item a caller adds or removes shows up in later calls.
    /// </summary>
    public List<int> GetPrivilegeList()
    {
        if(m_lstSortPrivilegeList.Count>0)
        {
            return m_lstSortPrivilegeList;
        }
        m_lstSortPrivilegeList.Clear();
        if (nRight_1 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_1);
        }
        if (nRight_2 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_2);
        }
        if (nRight_3 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_3);
        }
        if (nRight_4 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_4);
        }
        if (nRight_5 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_5);
        }
        if (nRight_6 > 0)
        {
            m_lstSortPrivilegeList.Add(nRight_6);
        }
        // Sorts in ascending numeric order and keeps duplicates. For example, rights 40, 0, 12, 33
        // become [12, 33, 40].
        m_lstSortPrivilegeList.Sort(SortByID);
        return m_lstSortPrivilegeList;
    }

    /// <summary>
    /// Returns -1, 1 or 0 from direct comparisons rather than from a - b, so large positive and
    /// negative IDs cannot overflow the result.
    /// </summary>
    private int SortByID(int a, int b)
    {
        if (a < b)
        {
            return -1;
        }
        else if(a > b)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }
}
