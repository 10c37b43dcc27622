/*
 * Loads newbie guide rows from a CSV file and answers three questions: which row to show for a
 * step and sub-step, which step a function unlock or a soft guide starts at, and which soft guides
 * a trigger sets off. LoaderSuccess fills three maps in one pass: rows grouped by step,
 * function-unlock ID to step, and soft-guide ID to step. It also records the highest step among
 * plain rows and takes a version from the first row that gives a nonzero one. GetSoftIDByTrigger
 * reads the step map through GetFirstNewbieGuideByStep, so it only finds soft guides whose
 * starting step has a row with nStepIndex 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class CNewbieGuideConfig : SingletonConfig<CNewbieGuideConfig>, IConfigLoader
{
    public const int MAX_NEW_GUIDE_STEP_INDEX = 99;
    public const int NEWBIE_GUIDE_TYPE_UIPANEL = 1;
    public const int NEWBIE_GUIDE_TYPE_SCENE_OBJ = 2;
    public const int NEWBIE_GUIDE_TYPE_DARMA = 3;
    public const int NEWBIE_GUIDE_TYPE_DUPLICATE_WIN = 4;
    public const int NEWBIE_GUIDE_TYPE_LOTTERY_GENERALS = 5;
    public const int NEWBIE_GUIDE_TYPE_EVENT = 6;
    public const int NEWBIE_GUIDE_TYPE_RETURN_MAINSCREEN = 7;
    public const int NEWBIE_GUIDE_TYPE_DARMA_ONLYSHOW = 8;
    public const int NEWBIE_GUIDE_TYPE_ROLE_ACTIVE = 9;

    public const int NEWBIE_GUIDE_PRE_TYPE_NO = 0;
    public const int NEWBIE_GUIDE_PRE_TYPE_YES = 1;

    public const int NEWBIE_FUN_OPEN_SCENE_TYPE_NORMAL = 0;
    public const int NEWBIE_FUN_OPEN_SCENE_TYPE_WORLD = 1;

    public const int NEWBIE_GUIDE_SOFT_TRIGGER_TYPE_FUN_OPEN = 1;
    public const int NEWBIE_GUIDE_SOFT_TRIGGER_TYPE_DUPLICATE = 2;
    public const int NEWBIE_GUIDE_SOFT_TRIGGER_TYPE_LEV = 3;

    public const int NEWBIE_GUIDE_SOFT_CANCEL_TYPE_SOFT = 1;
    public const int NEWBIE_GUIDE_SOFT_CANCEL_TYPE_DUPLICATE = 2;
    public const int NEWBIE_GUIDE_SOFT_CANCEL_TYPE_ESSENSE_DUPLICATE = 3;

    private int nMaxStep = 0; //最大的新手引导步数
    private int nVersion = 0; //本地新手配置表的版本号

    public string strFileName = "newbie_guide.csv";
    /// <summary>
    /// The key is nStep, and the value collects every row of that step in file order; the lookups
    /// below return the first row whose nStepIndex matches.
    /// </summary>
    private Dictionary<int, List<CNewbieGuideUnitConfig>> mapConfig = new Dictionary<int, List<CNewbieGuideUnitConfig>>();

    //功能开启对用的步骤
    private Dictionary<int, int> mapFunOpen = new Dictionary<int, int>();
    //软引导对应的步骤
    private Dictionary<int, int> mapSoft = new Dictionary<int, int>();

    public CNewbieGuideConfig()
    { }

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
        CSVFileHelper csvHelper = new CSVFileHelper();
        bool bSuccess = csvHelper.open(buf);

        if (!bSuccess)
        {
            return;
        }

        mapConfig.Clear();
        mapFunOpen.Clear();
        mapSoft.Clear();
        foreach (var item in csvHelper.mapData)
        {
            CSVFileHelper.stTrunkData data = item.Value;
            CNewbieGuideUnitConfig unit = new CNewbieGuideUnitConfig();
            unit.Init(data);
            // Only plain rows, with neither nFunOpen nor nSoft set, count toward the maximum step;
            // for example, plain steps 1..12 plus a soft guide at step 50 give 12.
            if (unit.nFunOpen == 0 && unit.nSoft == 0 && unit.nStep > nMaxStep)
            {
                nMaxStep = unit.nStep;
            }

            // When several rows share a function-unlock or soft ID, the first row read keeps its
            // step and later ones are ignored, unlike mapConfig, which keeps every row.
            if (unit.nFunOpen != 0 && !mapFunOpen.ContainsKey(unit.nFunOpen))
            {
                mapFunOpen.Add(unit.nFunOpen, unit.nStep);
            }

            if (unit.nSoft != 0 && !mapSoft.ContainsKey(unit.nSoft))
            {
                mapSoft.Add(unit.nSoft, unit.nStep);
            }

            // nVersion stays 0 until a row carries a nonzero version, and then keeps that value
            // for the rest of the pass.
            if (nVersion == 0)
            {
                nVersion = unit.nVersion;
            }

            AppendData(unit);
        }
    }

    private void AppendData(CNewbieGuideUnitConfig unit)
    {
        if (mapConfig.ContainsKey(unit.nStep))
        {
            List<CNewbieGuideUnitConfig> list = mapConfig[unit.nStep];
            list.Add(unit);
        }
        else
        {
            List<CNewbieGuideUnitConfig> list = new List<CNewbieGuideUnitConfig>();
            list.Add(unit);
            mapConfig.Add(unit.nStep, list);
        }
    }

    public CNewbieGuideUnitConfig GetNewbieGuideByStepAndIndex(int nStep, int nStepIndex)
    {
        if (!mapConfig.ContainsKey(nStep))
        {
            return null;
        }

        List<CNewbieGuideUnitConfig> list = mapConfig[nStep];
        foreach (CNewbieGuideUnitConfig var in list)
        {
            // The nStep test repeats the key match, since AppendData files each row under its own
            // nStep.
            if (var.nStep == nStep && var.nStepIndex == nStepIndex)
            {
                return var;
            }
        }
        return null;
    }

    private CNewbieGuideUnitConfig GetFirstNewbieGuideByStep(int nStep)
    {
        if (!mapConfig.ContainsKey(nStep))
        {
            return null;
        }

        List<CNewbieGuideUnitConfig> list = mapConfig[nStep];
        foreach (CNewbieGuideUnitConfig var in list)
        {
            if (var.nStep == nStep && var.nStepIndex == 1)
            {
                return var;
            }
        }
        return null;
    }

    /*
     * 根据买个功能，取得对应开启的步骤
     */
    public int GetStepByFunOpen(int nFunOpen)
    {
        if (mapFunOpen.ContainsKey(nFunOpen))
        {
            return mapFunOpen[nFunOpen];
        }
        return 0;
    }


    /*
     * 根据练功对应的步骤
     */
    public int GetStepBySoft(int nSoft)
    {
        if (mapSoft.ContainsKey(nSoft))
        {
            return mapSoft[nSoft];
        }
        return 0;
    }

    /*
     * 根据 1: 类型 2:类型数值 查找对应的练功
     * 如果nTriggerType = 3 等级练功，那么数值是通过 大于本级 且 不强制走上一等练功的情况
     */
    public List<int> GetSoftIDByTrigger(int nTriggerType, int nTriggerData, int nTriggerDataLast = 0)
    {
        // Stays null when no soft guide matches, so callers get null rather than an empty list.
        List<int> list = null;
        foreach (KeyValuePair<int, int> var in mapSoft)
        {
            // The trigger type and data are read from the row with nStepIndex 1 of each soft
            // guide's starting step; a step without such a row is skipped.
            CNewbieGuideUnitConfig uNonfig = GetFirstNewbieGuideByStep(var.Value);
            if (uNonfig == null)
            {
                continue;
            }

            if (uNonfig.nSoft != 0 && uNonfig.nSoftTritggerType == nTriggerType)
            {
                switch (nTriggerType)
                {
                    // Types 1 and 2 need an exact match on the trigger data and ignore
                    // nTriggerDataLast.
                    case 1:
                    case 2:
                        //相同的直接塞入引导队列
                        if (uNonfig.nSoftTritggerData == nTriggerData)
                        {
                            if (list == null)
                            {
                                list = new List<int>();
                            }
                            list.Add(uNonfig.nSoft);
                        }

                        break;
                    case 3:
                        // Type 3 matches only when the value crosses the threshold. With a
                        // threshold of 10, a move from 9 to 11 (nTriggerDataLast 9, nTriggerData
                        // 11) matches, while a move from 11 to 12 does not, because 11 is not
                        // below 10.
                        if (nTriggerData >= uNonfig.nSoftTritggerData && nTriggerDataLast < uNonfig.nSoftTritggerData)
                        {
                            if (list == null)
                            {
                                list = new List<int>();
                            }
                            list.Add(uNonfig.nSoft);
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        return list;
    }

    public int GetMaxNewbieGuideStep()
    {
        return nMaxStep;
    }

    public int GetVersion()
    {
        return nVersion;
    }
}
