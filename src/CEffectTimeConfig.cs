/*
 * Loads effect_time.csv into a table of CEffectTimeUnitConfig rows keyed by each row's nID, and
 * serves lookups from it. LoaderSuccess parses the bytes and clears the table only after a
 * successful parse. It then routes each row through AppendData, and GetData reads the result
 * afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// 生效时间配置。
/// </summary>
public class CEffectTimeConfig : SingletonConfig<CEffectTimeConfig>, IConfigLoader
{
	// 配置文件名
	public string strFileName = "effect_time.csv";
	
	// 生效时间数据
	private Dictionary<int, CEffectTimeUnitConfig> mapConfig = new Dictionary<int, CEffectTimeUnitConfig>();
	
	public CEffectTimeConfig()
	{
		
	}
	
	/// <summary>
	/// 当前文件需要转化编码
	/// </summary>
	/// <returns>需要</returns>
	public bool IsNeedConvertEncoding()
	{
		return true;
	}
	
	/// <summary>
	/// 加载配置 
	/// </summary>
	public void LoaderConfig()
	{
		LoadConfigData(strFileName);
	}
	
	/// <summary>
	/// 加载配置成功
	/// </summary>
	/// <param name="strFileName">文件名</param>
	/// <param name="buf">内容</param>
	public void LoaderSuccess(string strFileName, byte[] buf)
	{
		CSVFileHelper helper = new CSVFileHelper();
		bool bRet = helper.open(buf);
		// A parse failure returns before the clear, keeping the previously loaded rows.
		if (!bRet) return;
		
		mapConfig.Clear();
		
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CEffectTimeUnitConfig unitConfig = new CEffectTimeUnitConfig();
			unitConfig.Init(pair.Value);
			AppendData(unitConfig);
		}
	}
	
	
	/// <summary>
	/// 增加数据
	/// </summary>
	/// <param name="unit">数据</param>
	public void AppendData(CEffectTimeUnitConfig unit)
	{
		// When two rows share an nID, the row read last is kept.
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
	/// 根据id获取数据
	/// </summary>
	/// <param name="nID">ID</param>
	/// <returns>数据</returns>
	public CEffectTimeUnitConfig GetData(int nID)
	{
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		
		// Unknown IDs give null.
		return null;
	}


	
}
