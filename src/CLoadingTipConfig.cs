/*
 * Keeps, for each loading-screen id, a CLoadingTipUnitConfig that gathers tip-string, background
 * image and sound keys by LOADING_TIP_TYPE. Built-in Default entries are added in the constructor
 * and again after each successful load. Because those entries are always present, GetData can fall
 * back to Default. Rows from loading_tip.csv give an id in column 0, a type in column 1 and a key
 * in column 2, and are added on top of the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

public class CLoadingTipConfig : SingletonConfig<CLoadingTipConfig>, IConfigLoader
{
    public enum LOADING_TIP_ID
    {
        Default,
        Login,
        World, Unknow1,
        Fight, Arena, Boss, TeamBoss, BGMZ, Treasure, Militray,
        NMRQ,                 //南蛮入侵
        FightBackroom,       //战斗回放
        RedCloudMoutain,      //红云山
        /// <summary>
        /// FamilyResBoss, FamilyResPvp and FamilyPvp share the value 14, so all three read and
        /// write one map entry.
        /// </summary>
        FamilyResBoss = 14,
        FamilyResPvp = 14,
        FamilyPvp = 14,
    }
    public enum LOADING_TIP_TYPE
    {
        TIP_STRING,
        BG_BMP,
        BG_SOUND,
    }
    public string strFileName = "loading_tip.csv";

    //配置数据
    private Dictionary<LOADING_TIP_ID, CLoadingTipUnitConfig> mapConfig = new Dictionary<LOADING_TIP_ID, CLoadingTipUnitConfig>();

    public CLoadingTipConfig()
    {
        Init();
    }

    private void Init()
    {
        AppendData(LOADING_TIP_ID.Default, LOADING_TIP_TYPE.TIP_STRING, "loading_tip_1");
        AppendData(LOADING_TIP_ID.Default, LOADING_TIP_TYPE.TIP_STRING, "loading_tip_2");
        AppendData(LOADING_TIP_ID.Default, LOADING_TIP_TYPE.TIP_STRING, "loading_tip_3");
        AppendData(LOADING_TIP_ID.Default, LOADING_TIP_TYPE.BG_BMP, "loading_00");
        AppendData(LOADING_TIP_ID.Default, LOADING_TIP_TYPE.BG_BMP, "loading_01");
    }

    #region 接口实现

    public bool IsNeedConvertEncoding()
    {
        return (true);
    }

    public void LoaderConfig()
    {
        LoadConfigData(strFileName);
    }

    public void LoaderSuccess(string strFileName, byte[] buf)
    {
        CSVFileHelper helper = new CSVFileHelper();
        bool ret = helper.open(buf);

        if (false == ret)
        {
            return;
        }

        mapConfig.Clear();
        // Re-adds the Default tips after clearing so the fallback entry survives a reload; file
        // rows for Default are appended to these.
        Init();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in helper.mapData)
        {
            //解析单条数据
            CSVFileHelper.stTrunkData stData = item.Value;
            // Column values are cast straight to the enums; a number outside the declared members
            // is still stored under that numeric id.
            AppendData((LOADING_TIP_ID)stData.GetValueI(0), (LOADING_TIP_TYPE)stData.GetValueI(1), stData.GetValue(2));
        }
    }
    #endregion

    #region 数据操作

    /// <summary>
    /// Creates the entry for an id on first use and appends to it afterwards, so repeated calls
    /// with one id accumulate keys rather than replace them.
    /// </summary>
    public void AppendData(LOADING_TIP_ID emTipID, LOADING_TIP_TYPE emTipType, string strTipKey)
    {
        CLoadingTipUnitConfig unitData = null;
        if (mapConfig.ContainsKey(emTipID))
        {
            unitData = mapConfig[emTipID];
        }
        else
        {
            unitData = new CLoadingTipUnitConfig();
            mapConfig.Add(emTipID, unitData);
        }

        unitData.AddTip(emTipType, strTipKey);
    }

    //获取LoadingTipID对应的数据
    public CLoadingTipUnitConfig GetData(LOADING_TIP_ID emTipType)
    {
        if (mapConfig.ContainsKey(emTipType))
        {
            return mapConfig[emTipType];
        }

        // Any id without an entry gets the Default entry.
        return mapConfig[LOADING_TIP_ID.Default];
    }

    #endregion
}
