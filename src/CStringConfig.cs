/*
 * Loads key/value strings from string.csv into one dictionary and serves them by key. LoaderConfig
 * starts the load. LoaderSuccess reads column 0 as the key and column 1 as the value, then turns
 * literal backslash-n pairs into newlines and fills in the app placeholders. GetStr, GetStrI and
 * FormatStr all read that dictionary, and give empty text or 0 for a missing key.
 */
using System.Collections.Generic;

public class CStringConfig : SingletonConfig<CStringConfig>, IConfigLoader
{
	//配置文件名
	public  string strFileName = "string.csv";

	//数据词典
	Dictionary<string,string> dictKey = new Dictionary<string,string>();

	//预字符
	public string PRE_STRING_APPNAME = "{AppName}";
	/// <summary>
	/// These placeholders are public fields, so ReplaceEscapeCharacter uses whatever they hold when
	/// it runs. Each must stay non-null and non-empty, because string.Replace throws on a null or
	/// empty search string.
	/// </summary>
	public string PRE_STRING_APPPLATFORM = "{AppPlatform}";
	public string PRE_STRING_APPOS = "{AppOS}";
	public string PRE_STRING_APPVERSION = "{AppVersion}";

    public bool IsNeedConvertEncoding()
    {
        return true;
    }

    public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}

	public void LoaderSuccess(string strFileName,byte[] buf)
	{
		//打开文件
		CSVFileHelper csv = new CSVFileHelper();
		bool bIsOpenSuc = csv.open(buf);
		if(!bIsOpenSuc)
		{
			return;
		}
		// The dictionary is never cleared, so a second load keeps keys from earlier loads and
		// overwrites only the keys that appear again.
		foreach (KeyValuePair<int,CSVFileHelper.stTrunkData> pair in csv.mapData) 
		{
			CSVFileHelper.stTrunkData trunkData = pair.Value;
            int nCurCol = 0;

            string strKey = trunkData.GetValue(nCurCol++);
            string strValue = trunkData.GetValue(nCurCol++);
            CUtilsLocalize.singleton.ConvertLocalizeString(ref strValue);

			if(!string.IsNullOrEmpty(strValue))
			{
				//宏定义功能
				strValue = strValue.Replace("\\n","\n");
				strValue = ReplaceEscapeCharacter(strValue);
			}

			if(dictKey.ContainsKey(strKey))
			{
				dictKey[strKey] = strValue;
			}
			else
			{
				dictKey.Add(strKey,strValue);
			}			
		}
	}

	/// <summary>
	/// Replaces the escape character.
	/// </summary>
	/// <returns>The escape character.</returns>
	/// <param name="strValue">String value.</param>
	public string ReplaceEscapeCharacter(string strValue)
	{
		string strReturn = strValue;

		strReturn = strReturn.Replace(PRE_STRING_APPNAME,CurrentBundleVersion.productName);
		strReturn = strReturn.Replace(PRE_STRING_APPPLATFORM,CSDKInterface.singleton.GetPlatform().ToString());
		strReturn = strReturn.Replace(PRE_STRING_APPOS,CSDKInterface.singleton.GetOS());

		strReturn = strReturn.Replace(PRE_STRING_APPVERSION,CVersionManager.singleton.GetAppVersion());

		return strReturn;
	}

	private string GetValue(string strKey)
	{
		string strValue;

		if(dictKey.TryGetValue(strKey,out strValue))
		{
			return strValue;
		}

		return string.Empty;
	}

	public string GetStr(string strKey)
	{
		return GetValue(strKey);
	}

	public int GetStrI(string strKey)
	{
		string strValue;

		if(dictKey.TryGetValue(strKey,out strValue) && !string.IsNullOrEmpty(strValue))
		{
			// Missing or empty values return 0, but non-numeric text such as 12a makes
			// Convert.ToInt32 throw FormatException.
			return System.Convert.ToInt32 (strValue);
		}

		return 0;
	}

	/// <summary>
	/// Formats the string.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="strKey">String key.</param>
	/// <param name="objs">Objects.</param>
	public string FormatStr(string strKey, params object[] objs)
	{
		string strValue = GetStr(strKey);
		
		try
		{
			// For the value Lv {0} and the argument 5, the result is Lv 5. A missing value skips
			// formatting, and a format error such as {1} with one argument is swallowed; both give
			// an empty string.
			if(strValue.Length > 0)
				return string.Format(strValue,objs);
		}
		catch (System.Exception)
		{
		}

		return string.Empty;
	}
}
