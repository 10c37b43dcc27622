/*
 * Caches the wash results for one item. UpdateWashData replaces the stored item ID and the
 * per-entry results from a network response. It then writes the highest refine count among those
 * entries back onto the matching item in CData.item. HasWashInfo and IsSingleWash read this cache,
 * and Clear resets it.
 */
using System.Collections.Generic;

public class CTreasureWashData : Singleton<CCorpsData>
{
	//玩家洗炼的物品ID
	public long nItemID = 0;
	public List<CTreasureWashUnitData> subDataList = new List<CTreasureWashUnitData>() ;

	public CTreasureWashData()
	{

	}

	//清理数据
	public void Clear()
	{
		nItemID = 0;
		subDataList.Clear();
	}

	//更新洗炼数据
	public void UpdateWashData(Network.stItemRealResponse st)
	{
		if (st != null)
		{
			nItemID = st.nItemID;
			// Tracks the largest nRefineCnt across the entries. Counts 2, 5 and 3 leave 5; an
			// empty sub list leaves 0, and that 0 is still written to the item.
			int refineCount = 0;
			subDataList.Clear();
			for (int i = 0; i < st.subList.Count; ++i)
			{
				CTreasureWashUnitData td = new CTreasureWashUnitData();
				td.nRefineCnt = st.subList[i].nRefineCnt;
				td.nType_1 = st.subList[i].nType_1;
				td.nValue_1 = st.subList[i].nValue_1;
				td.nType_2 = st.subList[i].nType_2;
				td.nValue_2 = st.subList[i].nValue_2;
				td.nType_3 = st.subList[i].nType_3;
				td.nValue_3 = st.subList[i].nValue_3;
				td.nType_4 = st.subList[i].nType_4;
				td.nValue_4 = st.subList[i].nValue_4;
				td.nType_5 = st.subList[i].nType_5;
				td.nValue_5 = st.subList[i].nValue_5;
				subDataList.Add(td);

				if ( td.nRefineCnt > refineCount )
				{
					refineCount = td.nRefineCnt;
				}
			}
				
			CItemUnitData td2 = CData.item.GetItemByID(nItemID);
			// If the item is not found, the cache is still updated but no refine count is written
			// back.
			if ( td2 != null )
			{
				td2.nRefineCnt = refineCount;
			}
		}
	}

	//是否洗炼了
	public bool HasWashInfo()
	{
		return nItemID > 0 && subDataList.Count > 0;
	}

	//是否按单条倍洗炼
	public bool IsSingleWash()
	{
		return nItemID > 0 && subDataList.Count == 1;
	}
}
