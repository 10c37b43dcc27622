/*
 * Loads dict_generals_map.csv into a map keyed by the general's role type ID, not by the row's
 * nID. It then answers two kinds of question: which generals belong to a group type, and whether
 * any of them can currently be recruited. The recruit check in CGeneralsMapUnitConfig combines the
 * player's roles from CData.role, star targets from CConfig.RoleType, and item counts from
 * CData.item. Its result therefore depends on live player data as well as on this file.
 */
using System.Collections.Generic;

public class CGeneralsMapConfig : SingletonConfig<CGeneralsMapConfig>, IConfigLoader
{
    public string strFileName = "dict_generals_map.csv";
    private Dictionary<int, CGeneralsMapUnitConfig> mapConfig = new Dictionary<int, CGeneralsMapUnitConfig>();

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper csv = new CSVFileHelper();
        bool ret = csv.open(buf);
        // A parse failure leaves the previously loaded map untouched.
        if (!ret)
            return;

        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CGeneralsMapUnitConfig unit = new CGeneralsMapUnitConfig();
            unit.Init(item.Value);
            AppendRoleTypeData(unit);
        }
    }

    /// <summary>
    /// Because the key is nGeneralsTypeID, two rows for the same general collapse to the later one,
    /// even if their nID differs.
    /// </summary>
    private void AppendRoleTypeData(CGeneralsMapUnitConfig unit)
    {

        if (mapConfig.ContainsKey(unit.nGeneralsTypeID))
        {
            mapConfig[unit.nGeneralsTypeID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nGeneralsTypeID, unit);
        }
    }

    /// <summary>
    /// 通过武将ID获取名将会配置
    /// </summary>
    /// <param name="nRoleType"></param>
    /// <returns></returns>
    public CGeneralsMapUnitConfig GetConfigByRoleType(int nRoleType)
    {
        // The argument must be a general's role type ID, which matches the map key; a row's nID
        // will not find anything.
        if (mapConfig.ContainsKey(nRoleType))
        {
            return mapConfig[nRoleType];
        }

        return null;
    }

    /// <summary>
    /// 按名将会类型获取名将会武将列表
    /// </summary>
    /// <param name="nType"></param>
    /// <returns></returns>
    public List<CGeneralsMapUnitConfig> GetCGeneralsMapListByType(int nType)
    {
        List<CGeneralsMapUnitConfig> cgeneralsMapList = new List<CGeneralsMapUnitConfig>();
        foreach (var item in mapConfig)
        {
            // Builds a new list on each call, in dictionary enumeration order.
            if (item.Value.nType == nType)
                cgeneralsMapList.Add(item.Value);
        }
        return cgeneralsMapList;
    }

    /// <summary>
    /// 获取名将会类型
    /// </summary>
    /// <returns></returns>
    public Dictionary<int, string> GetGeneralsMapType()
    {
        Dictionary<int, string> dic = new Dictionary<int, string>();
        foreach (var item in mapConfig)
        {
            // Only the first name met for each type is kept, so rows of the same type with
            // differing names show whichever is enumerated first.
            if (!dic.ContainsKey(item.Value.nType))
                dic.Add(item.Value.nType, item.Value.strTypeName);
        }
        return dic;
    }

    /// <summary>
    /// 是否存在可以可以获取的武将
    /// </summary>
    /// <returns></returns>
    public bool IsHaveCanCome()
    {
        foreach (var item in mapConfig)
        {
            // True as soon as one general in any group passes isCanCome; each check reads player
            // data.
            if (item.Value.isCanCome())
                return true;
        }
        return false;
    }

    /// <summary>
    /// 是否存在可以可以获取的武将
    /// </summary>
    /// <returns></returns>
    public bool IsHaveCanComeByType(int nType)
    {
        // Builds the filtered list first, then stops at the first recruitable entry.
        List<CGeneralsMapUnitConfig> cgeneralsMapList = GetCGeneralsMapListByType(nType);
        for (int i = 0; i < cgeneralsMapList.Count; i++)
        {
            if (cgeneralsMapList[i].isCanCome())
            {
                return true;
            }
        }
        return false;
    }
}

/// <summary>
/// One row of the generals table; it holds the parsed values and checks recruitment against the
/// player's current state.
/// </summary>
public class CGeneralsMapUnitConfig
{
    #region 变量
    private int m_nID;
    private int m_nGeneralsTypeID;
    private int m_nType;
    private string m_strTypeName = string.Empty;
    int m_nData1;
    int m_nData2;
    int m_nData3;
    int m_nData4;
    int m_nItemTypeID;
    int m_nNumber;
    
    /// <summary>
    /// The last column read by Init.
    /// </summary>
    int m_nTitleLevel;
    #endregion

    #region 属性
    /// <summary>
    /// 配置ID
    /// </summary>
    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    /// <summary>
    /// 武将配置ID
    /// </summary>
    public int nGeneralsTypeID
    {
        get
        {
            return m_nGeneralsTypeID;
        }
    }
    /// <summary>
    /// 名将会类型
    /// </summary>
    public int nType
    {
        get
        {
            return m_nType;
        }
    }
    /// <summary>
    /// 名将会类型名称
    /// </summary>
    public string strTypeName
    {
        get
        {
            return m_strTypeName;
        }
    }
    /// <summary>
    /// 招募条件1
    /// </summary>
    public int nData1
    {
        get {
            return m_nData1;
        }
    }
    /// <summary>
    /// 招募条件2
    /// </summary>
    public int nData2
    {
        get
        {
            return m_nData2;
        }
    }
    /// <summary>
    /// 招募条件3
    /// </summary>
    public int nData3
    {
        get
        {
            return m_nData3;
        }
    }
    /// <summary>
    /// 招募条件4
    /// </summary>
    public int nData4
    {
        get
        {
            return m_nData4;
        }
    }
    /// <summary>
    /// 招募道具
    /// </summary>
    public int nItemTypeID
    {
        get
        {
            return m_nItemTypeID;
        }
    }
    /// <summary>
    /// 招募数量
    /// </summary>
    public int nNumber
    {
        get
        {
            return m_nNumber;
        }
    }
    /// <summary>
    /// 主公等级
    /// </summary>
    public int nTitleLevel
    {
        get
        {
            return m_nTitleLevel;
        }
    }
    #endregion

    /// <summary>
    /// Reads columns strictly by position, so the CSV column order must match this sequence
    /// exactly. Inserting a column shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int idx = 0;
        m_nID = td.GetValueI(idx++);
        m_nGeneralsTypeID = td.GetValueI(idx++);
        m_nType = td.GetValueI(idx++);
        m_strTypeName = td.GetValue(idx++);
        m_nData1 = td.GetValueI(idx++);
        m_nData2 = td.GetValueI(idx++);
        m_nData3 = td.GetValueI(idx++);
        m_nData4 = td.GetValueI(idx++);
        m_nItemTypeID = td.GetValueI(idx++);
        m_nNumber = td.GetValueI(idx++);
        m_nTitleLevel = td.GetValueI(idx++);
    }


    /// <summary>
    /// 获取招募条件
    /// </summary>
    /// <returns></returns>
    public List<int> GetConditionType()
    {
        // Zero marks an unused slot; nonzero role type IDs are returned in slot order 1 to 4.
        List<int> conditionTypeList = new List<int>();
        if (nData1 != 0)
        {
            conditionTypeList.Add(nData1);
        }
        if (nData2 != 0)
        {
            conditionTypeList.Add(nData2);
        }
        if (nData3 != 0)
        {
            conditionTypeList.Add(nData3);
        }
        if (nData4 != 0)
        {
            conditionTypeList.Add(nData4);
        }
        return conditionTypeList;
    }

    /// <summary>
    /// 是否能招募
    /// </summary>
    /// <returns></returns>
    public bool isCanCome()
    {
        // A general the player already owns is never recruitable again.
        CRoleUnitData cru = CData.role.GetRoleByTypeID(m_nGeneralsTypeID);
        if (cru != null)
        {
            return false;
        }
        List<int> conditionTypeList = GetConditionType();
        for (int i = 0; i < conditionTypeList.Count; i++)
        {
            // Each listed condition requires owning that role with at least the star count that
            // CConfig.RoleType gives for it. If either the owned role or its config is missing,
            // recruitment fails.
            CRoleUnitData cruRequestr= CData.role.GetRoleByTypeID(conditionTypeList[i]);
            CRoleTypeUnitConfig cruOther = CConfig.RoleType.GetRoleTypeByID(conditionTypeList[i]);
            if (cruRequestr == null||cruOther==null)
            {
                return false;
            }
            // Example: if the config says 3 stars and the owned role has 2, this returns false.
            if (cruRequestr.RoleStar < cruOther.RoleStar)
            {
                return false;
            }
        }

        // An item type of 0 means no item cost. Otherwise the player needs at least nNumber of
        // that item; with nNumber 5 and 4 owned, this fails.
        if (m_nItemTypeID != 0)
        {
            int nAmount = CData.item.GetAmountByTypeID(m_nItemTypeID);
            if (nAmount < m_nNumber)
            {
                return false;
            }
        }
        return true;
    }
}
