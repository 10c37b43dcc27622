/*
 * Loads the league settings table from a CSV buffer into a map keyed by row ID and reads per-group
 * values from it. Fixed rows hold free selection counts, selection costs and free fight counts,
 * with groups 1 to 5 mapped onto the five data columns; other rows are found by scanning on
 * nClassify and matching the group in nData1. Every lookup returns 0 or an empty config rather
 * than failing when a row is missing.
 */
using System.Collections.Generic;
/// <summary>
///天境争霸
/// </summary>
public class CLeagueConfig : SingletonConfig<CLeagueConfig>, IConfigLoader
{
    /// <summary>
    /// Row IDs in mapConfig, not counts.
    /// </summary>
    const int SELECT_RIVAL_TIMES = 64;
    const int SELECT_RIVAL_COST = 65;
    const int FIGHT_TIMES = 66;
    public string strFileName = "dict_league.csv";
    private Dictionary<int, LeagueUnitConfig> mapConfig = new Dictionary<int, LeagueUnitConfig>();

    // 构造函数
    public CLeagueConfig()
    {

    }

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
        //文件载入成功


        //csv文件解析
        CSVFileHelper file_helper = new CSVFileHelper();
        // A failed parse returns before Clear, keeping earlier rows.
        bool ret = file_helper.open(buf);
        if (ret == false)
        {
            return;
        }

        //数据初始化
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> itData in file_helper.mapData)
        {
            LeagueUnitConfig config_unit = new LeagueUnitConfig();
            config_unit.Init((CSVFileHelper.stTrunkData)itData.Value);
            AppendRoleTypeData(config_unit);
        }
    }

    /// <summary>
    /// 增加一条
    /// </summary>
    /// <param name="unit"></param>
    private void AppendRoleTypeData(LeagueUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nID))
        {
            mapConfig[unit.nID] = unit;
        }
        else
        {
            mapConfig.Add(unit.nID, unit);
        }
    }

    /// <summary>
    /// 免费选秀次数
    /// </summary>
    public int GetSelectTimes(int nGroup)
    {
        // Without the row, every group gets 0.
        if (!mapConfig.ContainsKey(SELECT_RIVAL_TIMES))
        {
            return 0;
        }
        int times = 0;
        switch (nGroup)
        {
            // Group 1 to 5 selects nData1 to nData5; any other group returns 0.
            case 1:
                times = mapConfig[SELECT_RIVAL_TIMES].nData1;
                break;
            case 2:
                times = mapConfig[SELECT_RIVAL_TIMES].nData2;
                break;
            case 3:
                times = mapConfig[SELECT_RIVAL_TIMES].nData3;
                break;
            case 4:
                times = mapConfig[SELECT_RIVAL_TIMES].nData4;
                break;
            case 5:
                times = mapConfig[SELECT_RIVAL_TIMES].nData5;
                break;    
            default:
                break;
        }
        return times;
    }
    /// <summary>
    /// 免费比武次数
    /// </summary>
	public int GetFreeFightTimes(int nGroup)
    {
        // Same row-and-column scheme as GetSelectTimes, on the free fight row.
        if (!mapConfig.ContainsKey(FIGHT_TIMES))
        {
            return 0;
        }
        int times = 0;
        switch (nGroup)
        {
            case 1:
                times = mapConfig[FIGHT_TIMES].nData1;
                break;
            case 2:
                times = mapConfig[FIGHT_TIMES].nData2;
                break;
            case 3:
                times = mapConfig[FIGHT_TIMES].nData3;
                break;
            case 4:
                times = mapConfig[FIGHT_TIMES].nData4;
                break;
            case 5:
                times = mapConfig[FIGHT_TIMES].nData5;
                break;
            default:
                break;
        }
        return times;
    }

    /// <summary>
    /// 选秀花费
    /// </summary>
    public int GetSelectCost(int nGroup)
    {
        // Same scheme again, on the selection cost row.
        if (!mapConfig.ContainsKey(SELECT_RIVAL_COST))
        {
            return 0;
        }
        int cost = 0;
        switch (nGroup)
        {
            case 1:
                cost = mapConfig[SELECT_RIVAL_COST].nData1;
                break;
            case 2:
                cost = mapConfig[SELECT_RIVAL_COST].nData2;
                break;
            case 3:
                cost = mapConfig[SELECT_RIVAL_COST].nData3;
                break;
            case 4:
                cost = mapConfig[SELECT_RIVAL_COST].nData4;
                break;
            case 5:
                cost = mapConfig[SELECT_RIVAL_COST].nData5;
                break;
            default:
                break;
        }
        return cost;
    }

    /// <summary>
    /// 根据区域获取LeagueUnitConfig（获奖时间）
    /// </summary>
    public LeagueUnitConfig GetLeagueUnitConfigByGroup(int nGroup)
    {
        // Never returns null: with no match the caller gets a new instance whose fields are all 0.
        LeagueUnitConfig unit = new LeagueUnitConfig();
        foreach (KeyValuePair<int, LeagueUnitConfig> item in mapConfig)
        {
            // Takes the first row in enumeration order with classify 9, the group in nData1 and
            // nData2 equal to 0.
            if (item.Value.nClassify == 9 && item.Value.nData1 == nGroup && item.Value.nData2 == 0)
            {
                return item.Value;
            }
        }
        return unit;
    }

    /// <summary>
    /// 根据区域获取胜利积分
    /// </summary>
    public int GetWinPointByGroup(int nGroup, int nIndex)
    {
        int nWinPoint = 0;
        LeagueUnitConfig cfgItem = null;
        foreach (KeyValuePair<int, LeagueUnitConfig> item in mapConfig)
        {
            // The loop does not stop, so the last match in enumeration order wins.
            if (item.Value.nClassify == 7 && item.Value.nData1 == nGroup && item.Value.nData2 == 0)
            {
                cfgItem = item.Value;
            }
        }
        if(cfgItem != null)
        {
            // nIndex 1 to 3 reads nData3 to nData5; other values, or no matching row, return 0.
            if(nIndex == 1)
            {
                return cfgItem.nData3;
            }
            else if(nIndex == 2)
            {
                return cfgItem.nData4;
            }
            else if(nIndex == 3)
            {
                return cfgItem.nData5;
            }
        }
        return nWinPoint;
    }
}

/// <summary>
/// One league row with an ID, a classify value and five generic integer columns, read-only after
/// Init.
/// </summary>
public class LeagueUnitConfig
{
    int m_nID;
    int m_nClassify;
    int m_nData1;
    int m_nData2;
    int m_nData3;
    int m_nData4;
    int m_nData5;
    public int nID { get { return m_nID; } }
    public int nClassify { get { return m_nClassify; } }
    public int nData1 { get { return m_nData1; } }
    public int nData2 { get { return m_nData2; } }
    public int nData3 { get { return m_nData3; } }
    public int nData4 { get { return m_nData4; } }
    public int nData5 { get { return m_nData5; } }
    public LeagueUnitConfig()
    {
    }
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Columns are read by position in this exact order, so the CSV must list ID, classify and
        // then the five data columns.
        int fieldIndex = 0;
        m_nID = td.GetValueI(fieldIndex++);
        m_nClassify = td.GetValueI(fieldIndex++);
        m_nData1 = td.GetValueI(fieldIndex++);
        m_nData2 = td.GetValueI(fieldIndex++);
        m_nData3 = td.GetValueI(fieldIndex++);
        m_nData4 = td.GetValueI(fieldIndex++);
        m_nData5 = td.GetValueI(fieldIndex++);
    }
}
