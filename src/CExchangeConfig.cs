/*
 * Loads item_fragment_convert.csv into a table of CExchangeUnitConfig rows keyed by nID, and
 * answers lookups by ID or by conversion type. LoaderSuccess inserts rows directly, with no
 * separate append method.
 */
using System.Collections.Generic;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;


/// <summary>
/// 兑换配置。
/// </summary>
public class CExchangeConfig : SingletonConfig<CExchangeConfig>, IConfigLoader 
{
	// 物品转换类型
	public const int TYPE_EQUMENT = 1;				// 装备
	public const int TYPE_SOUL = 2;					// 武将
	public const int TYPE_WEAPON = 3;				// 武器
	public const int TYPE_ARMY_SOUL = 4;			//  兵种
	
	// 武将分组数量
	public const int SOUL_GROUP_AMOUNT = 30;
	
	

	// 配置文件名
	public string strFileName = "item_fragment_convert.csv";

	// 兑换数据
	private Dictionary<int, CExchangeUnitConfig> disConfig = new Dictionary<int, CExchangeUnitConfig>();
	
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
		// On a parse failure the earlier table is kept.
		if (!bRet) return;
		
		disConfig.Clear();
		
		foreach(KeyValuePair<int, CSVFileHelper.stTrunkData> pair in helper.mapData)
		{
			CExchangeUnitConfig unitConfig = new CExchangeUnitConfig();
			unitConfig.Init(pair.Value);
			// A repeated nID keeps the later row.
			if (disConfig.ContainsKey(unitConfig.nID))
			{
				disConfig[unitConfig.nID] = unitConfig;
			}
			else
			{
				disConfig.Add(unitConfig.nID, unitConfig);
			}
		}
	}
	
	/// <summary>
	/// 根据ID获取兑换数据
	/// </summary>
	/// <param name="nID">ID</param>
	/// <returns>兑换数据</returns>
	public CExchangeUnitConfig GetExchangeByID(int nID)
	{
		if (disConfig.ContainsKey(nID))
		{
			return disConfig[nID];
		}
		
		return null;
	}
	
	/// <summary>
	/// 根据类型获取兑换列表
	/// </summary>
	/// <param name="nTypeID">类型ID</param>
	/// <returns>兑换列表</returns>
	public List<CExchangeUnitConfig> GetExchangeListByTypeID(int nTypeID)
	{
		// The results follow dictionary enumeration order; no sort is applied.
		List<CExchangeUnitConfig> listRet = new List<CExchangeUnitConfig>();
		
		foreach(KeyValuePair<int, CExchangeUnitConfig> pair in disConfig)
		{
			if (pair.Value.nType == nTypeID)
			{
				listRet.Add(pair.Value);
			}
			
			// A request for TYPE_SOUL also collects TYPE_WEAPON and TYPE_ARMY_SOUL rows, so asking
			// for 2 returns types 2, 3 and 4 together. Each row has one nType, so it is added at
			// most once.
			if (nTypeID == TYPE_SOUL && pair.Value.nType == TYPE_WEAPON)
			{
				listRet.Add(pair.Value);
			}
			
			if (nTypeID == TYPE_SOUL && pair.Value.nType == TYPE_ARMY_SOUL)
			{
				listRet.Add(pair.Value);
			}
		}
		
		return listRet;
	}
}
