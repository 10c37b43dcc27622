/*
 * Loads a CSV into an ordered list of talk messages for the newbie fight guide. For each row, the
 * first column is read as an integer and discarded, and the second column is kept as text. A
 * failed parse leaves the previous list in place.
 */
using System.Collections.Generic;
using UnityEngine;

public class CNewbieGuideFightConfig : SingletonConfig<CNewbieGuideFightConfig>, IConfigLoader
{
    public string strFileName = "newbie_guide_fight.csv";
    private List<string> lstConfig = new List<string>();

    public CNewbieGuideFightConfig()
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

        lstConfig.Clear();
        foreach (var item in csvHelper.mapData)
        {
            CSVFileHelper.stTrunkData data = item.Value;
            int nIndex = 0;
            data.GetValueI(nIndex++);
            string strTalkMessage = data.GetValue(nIndex++);

            lstConfig.Add(strTalkMessage);
        }
    }

    public List<string> GetNewbieGuideFightList()
    {
        // Returns the stored list itself, so a caller's changes show up in later calls, and the
        // next reload clears the same list.
        return lstConfig;
    }
}
