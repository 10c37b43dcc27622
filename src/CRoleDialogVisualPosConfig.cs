/*
 * Stores role_dialog_visual_pos.csv rows as CRoleDialogVisualPosUnitConfig objects under a
 * combined key built from a visual ID and an arrow side. Both AppendData and GetRoleVisualPos
 * derive the key through GetIndex, so the two must keep using the same formula.
 */
using System.Collections.Generic;
using UnityEngine;

public class CRoleDialogVisualPosConfig : SingletonConfig<CRoleDialogVisualPosConfig>, IConfigLoader
{
    public const int ROLE_ARROW_LEFT = 1;
    public const int ROLE_ARROW_RIGHT = 2;

    public string strFileName = "role_dialog_visual_pos.csv";

    Dictionary<int, CRoleDialogVisualPosUnitConfig> mapConfig = new Dictionary<int, CRoleDialogVisualPosUnitConfig>();

    #region Load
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
        CSVFileHelper helper = new CSVFileHelper();

        // open
        bool bOpen = helper.open(buf);
        if (bOpen == false)
            return;

        mapConfig.Clear();

        // read data
        foreach (var item in helper.mapData)
        {
            // create unit
            CRoleDialogVisualPosUnitConfig unit = new CRoleDialogVisualPosUnitConfig();
            unit.Init(item.Value);
            //添加
            AppendData(unit);
        }
    }

    public void AppendData(CRoleDialogVisualPosUnitConfig unit)
    {
        // Null units are skipped. For equal combined keys the later row replaces the earlier one.
        if (unit != null)
        {
            int index = GetIndex(unit.nVisualID, unit.nArrow);
            if (mapConfig.ContainsKey(index))
            {
                mapConfig[index] = unit;
            }
            else
            {
                mapConfig.Add(index, unit);
            }
        }
    }

    /// <summary>
    /// Packs the visual ID into the tens and above and the arrow into the units digit. For example,
    /// nVisualID 7 with ROLE_ARROW_RIGHT (2) gives 72. Keys stay distinct only while nArrow lies in
    /// 0 to 9.
    /// </summary>
    public int GetIndex(int nVisualID, int nArrow)
    {
        return nVisualID * 10 + nArrow;
    }
    #endregion

    /// <summary>
    /// Returns null when the visual ID and arrow pair has no row.
    /// </summary>
    public CRoleDialogVisualPosUnitConfig GetRoleVisualPos(int nVisualID, int nArrow)
    {
        CRoleDialogVisualPosUnitConfig unit = null;
        int nIndex = GetIndex(nVisualID, nArrow);
        if (mapConfig.ContainsKey(nIndex))
        {
            unit = mapConfig[nIndex];
        }

        return unit;
    }

}
