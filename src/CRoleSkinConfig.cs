/*
 * Groups skin rows into lists keyed by nRoleID and answers queries by role type ID. A role type ID
 * is first resolved through CConfig.RoleType to its GeneralType, and that value is the key into
 * the skin map, so the nRoleID column has to hold GeneralType values. Each list keeps file order
 * and keeps duplicates.
 */
using System.Collections.Generic;

public class CRoleSkinConfig : SingletonConfig<CRoleSkinConfig>, IConfigLoader 
{
    public string strFileName = "role_skin.csv";
    private Dictionary<int, List<CRoleSkinUnitConfig>> mapConfig = new Dictionary<int, List<CRoleSkinUnitConfig>>();


    public CRoleSkinConfig()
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
        // Cleared only after the buffer opens, so a failed parse keeps the previous skins.
        mapConfig.Clear();
        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> data in csvFileHelper.mapData)
        {
            CRoleSkinUnitConfig unit = new CRoleSkinUnitConfig();
            unit.Init(data.Value);
            AppendRoleSkinData(unit);
        }
    }

    void AppendRoleSkinData(CRoleSkinUnitConfig unit)
    {
        // Skips null units so no null entry is created by this method.
        if (unit == null)
        {
            return;
        }

        // Rows are appended and never replaced. Two rows with the same nRoleID and nSkinID are
        // both kept, and lookups return the first.
        if (mapConfig.ContainsKey(unit.nRoleID))
        {
            List<CRoleSkinUnitConfig> skinList = mapConfig[unit.nRoleID];
            skinList.Add(unit);
        }
        else
        {
            List<CRoleSkinUnitConfig> skinList = new List<CRoleSkinUnitConfig>();
            skinList.Add(unit);
            mapConfig.Add(unit.nRoleID, skinList);
        }
    }

    /// <summary>
    /// Returns the first skin in the role's list whose nSkinID matches. It returns null when the
    /// role type is unknown, when it has no skin list, or when no skin matches.
    /// </summary>
    public CRoleSkinUnitConfig GetRoleTypeByID(int nGeneralTypeID, int nSkinID)
    {
        CRoleTypeUnitConfig gtype = CConfig.RoleType.GetRoleTypeByID(nGeneralTypeID);
        if (gtype != null)
        {
            if (mapConfig.ContainsKey(gtype.GeneralType))
            {
                List<CRoleSkinUnitConfig> skinList = mapConfig[gtype.GeneralType];
                foreach (var info in skinList)
                {
                    if (info != null && info.nSkinID == nSkinID)
                    {
                        return info;
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Copies the non-null entries into a new list, so callers can change the result without
    /// changing the stored list. It returns an empty list when the role type or its skins are
    /// missing.
    /// </summary>
    public List<CRoleSkinUnitConfig> GetSkinList(int nGeneralTypeID)
    {
        List<CRoleSkinUnitConfig> retSkinList = new List<CRoleSkinUnitConfig>();
        CRoleTypeUnitConfig gtype = CConfig.RoleType.GetRoleTypeByID(nGeneralTypeID);
        if (gtype != null)
        {
            if (mapConfig.ContainsKey(gtype.GeneralType))
            {
                List<CRoleSkinUnitConfig> skinList = mapConfig[gtype.GeneralType];
                foreach (var info in skinList)
                {
                    if (info != null)
                    {
                        retSkinList.Add(info);
                    }
                }
            }
        }
        return retSkinList;
    }
}
