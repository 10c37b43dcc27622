/*
 * Holds the event_trigger.csv rows as CEventTriggerUnitConfig objects keyed by nID. LoaderSuccess
 * refills the table after a successful parse, and GetData reads from it.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// 事件触发器配置。
/// </summary>
public class CEventTriggerConfig : SingletonConfig<CEventTriggerConfig>, IConfigLoader
{
	// 配置文件名
	public string strFileName = "event_trigger.csv";
	
	// 触发器数据
	private Dictionary<int, CEventTriggerUnitConfig> mapConfig = new Dictionary<int, CEventTriggerUnitConfig>();
	
	public CEventTriggerConfig()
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
		// A failed parse leaves the old table in place, because the clear comes after this check.
		if (!bRet) return;
		
		mapConfig.Clear();
		
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CEventTriggerUnitConfig unitConfig = new CEventTriggerUnitConfig();
			unitConfig.Init(pair.Value);
			AppendData(unitConfig);
		}
	}
	
	
	/// <summary>
	/// 增加触发器数据
	/// </summary>
	/// <param name="unit">触发器数据</param>
	public void AppendData(CEventTriggerUnitConfig unit)
	{
		// The last row with a given nID wins.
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
	/// 根据触发ID取得触发器数据
	/// </summary>
	/// <param name="nID">触发ID</param>
	/// <returns>触发数据</returns>
	public CEventTriggerUnitConfig GetData(int nID)
	{
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		
		// Returns null for an unknown trigger ID, so callers must check before use.
		return null;
	}
	
}
