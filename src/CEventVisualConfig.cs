/*
 * Keeps the event_visual.csv rows as CEventVisualUnitConfig objects keyed by nID. LoaderSuccess
 * refills the table after a successful parse, and GetEventVisual reads from it.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

/// <summary>
/// 事件显示表。
/// </summary>
public class CEventVisualConfig : SingletonConfig<CEventVisualConfig>, IConfigLoader
{
	// 配置文件名
	public string strFileName = "event_visual.csv";
	
	// 事件数据
	private Dictionary<int, CEventVisualUnitConfig> mapConfig = new Dictionary<int, CEventVisualUnitConfig>();
	
	public CEventVisualConfig()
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
		// A failed parse returns before the clear, so the earlier rows remain.
		if (!bRet) return;
		
		mapConfig.Clear();
		
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CEventVisualUnitConfig unitConfig = new CEventVisualUnitConfig();
			unitConfig.Init(pair.Value);
			AppendData(unitConfig);
		}
	}
	
	
	/// <summary>
	/// 增加数据
	/// </summary>
	/// <param name="unit">数据</param>
	public void AppendData(CEventVisualUnitConfig unit)
	{
		// A repeated nID overwrites the earlier row.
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
	/// 获取数据
	/// </summary>
	/// <param name="nID">编号</param>
	/// <returns>数据</returns>
	public CEventVisualUnitConfig GetEventVisual(int nID)
	{
		if (mapConfig.ContainsKey(nID))
		{
			return mapConfig[nID];
		}
		
		// Unknown IDs give null.
		return null;
	}
}
