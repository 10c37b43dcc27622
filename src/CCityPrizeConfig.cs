using System.Collections.Generic;

/// <summary>
/// City prizes from city_prize.csv. The row reads no ID column, so rows are kept in file order.
/// </summary>
public class CCityPrizeConfig : SingletonConfig<CCityPrizeConfig>, IConfigLoader
{
    public string strFileName = "city_prize.csv";

    private List<CCityPrizeUnitConfig> lstConfig = new List<CCityPrizeUnitConfig>();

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
        CSVFileHelper data = new CSVFileHelper();
        bool results = data.open(buf);
        if (results == false)
        {
            return;
        }

        lstConfig.Clear();
        foreach (var item in data.mapData)
        {
            CCityPrizeUnitConfig unit = new CCityPrizeUnitConfig();
            unit.Init(item.Value);
            lstConfig.Add(unit);
        }
    }
}
