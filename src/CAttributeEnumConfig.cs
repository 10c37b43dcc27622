/*
 * Maps attribute type IDs to display units loaded from CSV and turns a type and a value into
 * display text. Loading follows the usual path: parse, clear, then add each row, with a later
 * duplicate ID replacing the earlier one. GetAttribString looks up the type and picks integer or
 * percentage formatting from the unit's data type.
 */
using System.Collections.Generic;

public class CAttributeEnumConfig : SingletonConfig<CAttributeEnumConfig> 
    , IConfigLoader
{
    public string strFileName = "dict_attribute_enum.csv";
    private Dictionary<int, CAttributeEnumUnitConfig> mapConfig = new Dictionary<int, CAttributeEnumUnitConfig>();

    //interface impl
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
        CSVFileHelper csv	    = new CSVFileHelper();
        bool          bSuccess  = csv.open(buf);
        if (!bSuccess)
        {
            return;
        }
        mapConfig.Clear();

        foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> item in csv.mapData)
        {
            CAttributeEnumUnitConfig unit = new CAttributeEnumUnitConfig();
            unit.Init(item.Value);
            AppendData(unit);

        }
    }

    void AppendData(CAttributeEnumUnitConfig unit)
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

    #region Module Interface
    public CAttributeEnumUnitConfig GetAttribEnumConfigByID(int nID)
    {
        if (mapConfig.ContainsKey(nID))
        {
            return mapConfig[nID];
        }
        return null;
    }

    /// <summary>
    /// These are the values of the unit's nDataType, and any value other than PERCENTAGE is
    /// formatted as an integer.
    /// </summary>
    public enum DATA_DISPLAY_TYPE
    {
        INTEGER = 1,
        PERCENTAGE = 2
    }

    public string GetAttribString(int nType, int nValue, string strAdd = "", string strAdd2 = "")
    {
        CAttributeEnumUnitConfig dict = GetAttribEnumConfigByID(nType);
        if (dict != null)
        {
            if (dict.nDataType == (int)DATA_DISPLAY_TYPE.PERCENTAGE)
            {
                // Integer division drops the last digit, so a stored 125 is passed as 12, followed
                // by a percent-sign argument.
                return Utils.FormatString(strAdd, dict.strName, strAdd2, nValue / 10, "%");
            }
            return Utils.FormatString(strAdd, dict.strName, strAdd2, nValue);
        }

        // An unknown type yields an empty string rather than null.
        return string.Empty;
    }
    #endregion
}
