/*
 * Loads dungeon info rows and indexes each one twice: by nDuplicateID in mapConfig, and by
 * ChapterID and then nDuplicateID in dicChatper. LoaderSuccess clears both indexes before
 * refilling them through AppendDuplicateData. Every chapter query goes through
 * GetDuplicateInfoListByChapter, which copies a chapter's entries and sorts them by ascending
 * nDuplicateID.
 */
using System;
using System.Collections.Generic;

public class CDuplicateInfoConfig : SingletonConfig<CDuplicateInfoConfig>, IConfigLoader
{
	public const int DUPLICATE_TYPE_NORMAL = 0;			//主线副本
	public const int DUPLICATE_TYPE_ESSENCE_BOSS = 1;			// 精英副本
	public const int DUPLICATE_TYPE_BOSS = 2;					// 世界BOSS

	public const int NORMAL_DUPLICATE_FIRST_CHAPTER = 101;	//第一章


    public const int BGMZ_DUPLICATE_INFO_ID = 1;//报国梅州副本info表的id
	public const int NMRQ_DUPLICATE_INFO1_ID = 21; //迷雾荣泉的四个副本的副本信息id 分别为21,22,23,24
	public const int NMRQ_DUPLICATE_INFO2_ID = 22;
	public const int NMRQ_DUPLICATE_INFO3_ID = 23;
	public const int NMRQ_DUPLICATE_INFO4_ID = 24;
	public const int NMRQ_DUPLICATE_INFO5_ID = 25;  //迷雾荣泉的第五层

	private const int PARAM1 = 1000;
	private const int PARAM2 = 10;
	
	public string strFileName = "duplicate_info.csv";
	private Dictionary<int, CDuplicateInfoUnitConfig> mapConfig = new Dictionary<int, CDuplicateInfoUnitConfig>();
	//章节对应的副本列表
	private Dictionary<int, Dictionary< int, CDuplicateInfoUnitConfig> > dicChatper = new Dictionary<int, Dictionary<int, CDuplicateInfoUnitConfig> >();
	#region IConfigLoader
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
		CSVFileHelper csv = new CSVFileHelper();
		bool bHaveRecord = csv.open(buf);
		if (!bHaveRecord)
		{
			return;
		}

		mapConfig.Clear();
		// Both maps are cleared together, so neither keeps rows from a previous load.
		dicChatper.Clear();
		foreach (KeyValuePair<int, CSVFileHelper.stTrunkData> kvp in csv.mapData)
		{
			CDuplicateInfoUnitConfig unitConfig = new CDuplicateInfoUnitConfig();
			unitConfig.Init(kvp.Value);
			AppendDuplicateData(unitConfig);	
		}
	}
	#endregion

	private void AppendDuplicateData(CDuplicateInfoUnitConfig unit)
	{
		if( mapConfig.ContainsKey( unit.nDuplicateID ) )
		{
			mapConfig[ unit.nDuplicateID ] = unit;
		}
		else
		{
			mapConfig.Add( unit.nDuplicateID, unit );
		}

		//章节列表
 		int eChapter = unit.ChapterID;
		// A chapter's inner map is created the first time one of its rows arrives.
		if (!dicChatper.ContainsKey(eChapter))
		{
			dicChatper.Add(eChapter, new Dictionary<int, CDuplicateInfoUnitConfig>());
		}
		
		Dictionary<int, CDuplicateInfoUnitConfig> dicDuplicate = dicChatper[eChapter];
		// A repeated nDuplicateID is replaced in mapConfig, but if the repeat has another
		// ChapterID, the earlier row stays listed under its old chapter.
		if( dicDuplicate.ContainsKey( unit.nDuplicateID ) )
		{
			dicDuplicate[ unit.nDuplicateID ] = unit;
		}
		else
		{
			dicDuplicate.Add( unit.nDuplicateID, unit );
		}
		
	}
	
	public CDuplicateInfoUnitConfig GetDuplicateInfoByID( int duplicateID )
	{
		if( mapConfig.ContainsKey( duplicateID ) )
		{
			return mapConfig[ duplicateID ];
		}
		return null;
	}

	//根据章节，获取副本列表
	public List<CDuplicateInfoUnitConfig> GetDuplicateInfoListByChapter( int nChapterID )
	{
		List<CDuplicateInfoUnitConfig> listConfig = new List<CDuplicateInfoUnitConfig>() ;

		if (dicChatper.ContainsKey(nChapterID))
		{
			// Copies the values so sorting never touches the stored map; an unknown chapter
			// returns the empty list made above.
			listConfig = new List<CDuplicateInfoUnitConfig>(dicChatper[nChapterID].Values);
			listConfig.Sort( SortByIndex );
		}
		return listConfig;
	}

	//排序
	private int SortByIndex( CDuplicateInfoUnitConfig cfg1, CDuplicateInfoUnitConfig cfg2 )
	{
		// Orders by ascending nDuplicateID, so IDs 10103, 10101 and 10102 come out as 10101,
		// 10102, 10103.
		if( cfg1.nDuplicateID < cfg2.nDuplicateID )
		{
			return -1;
		}
		else if( cfg1.nDuplicateID > cfg2.nDuplicateID )
		{
			return 1;
		}
		return 0;
	}

	//根据章节，获取副本数量
	public int GetDuplicateCountByChapter( int nChapterID )
	{
		// Builds and sorts the chapter list only to count it.
		return GetDuplicateInfoListByChapter(nChapterID).Count;
	}

	//根据章节，获取最大星星数量
	public int GetChapterMaxStarCount( int nChapterID )
	{
		int nCount = GetDuplicateCountByChapter( nChapterID );
		// Three stars per dungeon: a chapter with 8 dungeons gives 24, and an unknown chapter
		// gives 0.
		return nCount*3;
	}

	//根据章节，获取第一个副本的配置信息
	public CDuplicateInfoUnitConfig GetFirstDuplicateByChapter( int nChapterID )
	{
		List<CDuplicateInfoUnitConfig> listConfig = this.GetDuplicateInfoListByChapter( nChapterID );
		// Because the list is sorted, this is the dungeon with the lowest ID; the result is null
		// for an empty or unknown chapter.
		if( listConfig.Count > 0 )
		{
			return listConfig[0];
		}
		return null;													 
	}
}
