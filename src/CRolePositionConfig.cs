/*
 * Loads position rows into a list in file order, keeping duplicates. It returns the Vector3
 * position list for generals by battle type, or for armies by battle type and army number. Each
 * query takes the first matching row in load order and returns what that row's GetPosList gives.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRolePositionConfig : SingletonConfig<CRolePositionConfig>, IConfigLoader
{
    /// <summary>
    /// These values are compared against each row's nRoleType to tell general rows from army rows.
    /// </summary>
    public const int ROLE_TYPE_GENERALS = 1;
    public const int ROLE_TYPE_ARMY = 2;

    public string strFileName = "role_position.csv";

    List<CRolePositionUnitConfig> configList = new List<CRolePositionUnitConfig>();

    public CRolePositionConfig()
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
        CSVFileHelper csvFileHelper = new CSVFileHelper();
        bool bOpen = csvFileHelper.open(buf);
        if (!bOpen)
        {
            return;
        }
        // The list is cleared only after the buffer opens, so a failed parse keeps the old rows.
        configList.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRolePositionUnitConfig unit = new CRolePositionUnitConfig();
            unit.Init(data.Value);
            AppendData(unit);
        }
    }

    public void AppendData(CRolePositionUnitConfig unit)
    {
        configList.Add(unit);
    }

    /// <summary>
    /// Takes the first row whose role type is generals and whose battle type matches. With no match
    /// it returns a new empty list, not null.
    /// </summary>
    public List<Vector3> GetGeneralsPosList(int battleType)
    {
        List<Vector3> retList = new List<Vector3>();
        for (int i = 0; i < configList.Count; i++)
        {
            if (configList[i].nRoleType == ROLE_TYPE_GENERALS && configList[i].nBattleType == battleType)
            {
                retList = configList[i].GetPosList();
                break;
            }
        }
        return retList;
    }

    /// <summary>
    /// Works like the generals lookup but also needs nArmyNumber to match. For example, battleType
    /// 3 with armyNumber 2 needs a row that has the army role type, battle type 3 and army number
    /// 2.
    /// </summary>
    public List<Vector3> GetArmyPosList(int battleType, int armyNumber)
    {
        List<Vector3> retList = new List<Vector3>();
        for (int i = 0; i < configList.Count; i++)
        {
            if (configList[i].nRoleType == ROLE_TYPE_ARMY && configList[i].nBattleType == battleType && configList[i].nArmyNumber == armyNumber)
            {
                retList = configList[i].GetPosList();
                break;
            }
        }
        return retList;
    }
}
