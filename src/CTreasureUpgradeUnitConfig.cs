/*
 * Holds one row of a treasure-upgrade table, filled from a parsed CSV row by Init and afterwards
 * read only through getters. Init takes 26 columns in a fixed order and turns escaped line breaks
 * in the description into real ones. GetMaterials then turns the six consume slots into a list of
 * AwardInfo entries. Init must run before GetMaterials or any getter; until then every number is 0
 * and the description is empty.
 */
using System;
using System.Collections.Generic;

public class CTreasureUpgradeUnitConfig
{
	/// <summary>
	/// Only Init writes these fields, and there are no setters, so a row keeps the values it was
	/// read with until Init runs again.
	/// </summary>
	private int m_nID;
	private int m_nNextID;
	private int m_nItemTypeID;
	private int m_nStar;
	private int m_nCondition;
	private int m_nEffectType;
	private int m_nRate;
	private int m_nUseType;
	private int m_nSkillID;
	private int m_nAttribID;
	private int m_nBattleIcon;
	/// <summary>
	/// There are six consume slots, each a type ID and an amount; only slot 1 also has a star
	/// column.
	/// </summary>
	private int m_nConsumeItemTypeID1;
	private int m_nConsumeItemAmount1;
	private int m_nConsumeItemStar1;
	private int m_nConsumeItemTypeID2;
	private int m_nConsumeItemAmount2;
	private int m_nConsumeItemTypeID3;
	private int m_nConsumeItemAmount3;
	private int m_nConsumeItemTypeID4;
	private int m_nConsumeItemAmount4;
	private int m_nConsumeItemTypeID5;
	private int m_nConsumeItemAmount5;
	private int m_nConsumeItemTypeID6;
	private int m_nConsumeItemAmount6;
	private int m_nForce;
	private string m_strDesc = string.Empty;
	public int nID
	{
		get
		{
			return this.m_nID;
		}
	}
	public int nNextID
	{
		get
		{
			return this.m_nNextID;
		}
	}
	public int nItemTypeID
	{
		get
		{
			return this.m_nItemTypeID;
		}
	}
	public int nStar
	{
		get
		{
			return this.m_nStar;
		}
	}
	public int nCondition
	{
		get
		{
			return this.m_nCondition;
		}
	}
	public int nEffectType
	{
		get
		{
			return this.m_nEffectType;
		}
	}
	public int nRate
	{
		get
		{
			return this.m_nRate;
		}
	}
	public int nUseType
	{
		get
		{
			return this.m_nUseType;
		}
	}
	public int nSkillID
	{
		get
		{
			return this.m_nSkillID;
		}
	}
	public int nAttribID
	{
		get
		{
			return this.m_nAttribID;
		}
	}
	public int nBattleIcon
	{
		get
		{
			return this.m_nBattleIcon;
		}
	}
	public int nConsumeItemTypeID1
	{
		get
		{
			return this.m_nConsumeItemTypeID1;
		}
	}
	public int nConsumeItemAmount1
	{
		get
		{
			return this.m_nConsumeItemAmount1;
		}
	}
	public int nConsumeItemStar1
	{
		get
		{
			return this.m_nConsumeItemStar1;
		}
	}
	public int nConsumeItemTypeID2
	{
		get
		{
			return this.m_nConsumeItemTypeID2;
		}
	}
	public int nConsumeItemAmount2
	{
		get
		{
			return this.m_nConsumeItemAmount2;
		}
	}
	public int nConsumeItemTypeID3
	{
		get
		{
			return this.m_nConsumeItemTypeID3;
		}
	}
	public int nConsumeItemAmount3
	{
		get
		{
			return this.m_nConsumeItemAmount3;
		}
	}
	public int nConsumeItemTypeID4
	{
		get
		{
			return this.m_nConsumeItemTypeID4;
		}
	}
	public int nConsumeItemAmount4
	{
		get
		{
			return this.m_nConsumeItemAmount4;
		}
	}
	public int nConsumeItemTypeID5
	{
		get
		{
			return this.m_nConsumeItemTypeID5;
		}
	}
	public int nConsumeItemAmount5
	{
		get
		{
			return this.m_nConsumeItemAmount5;
		}
	}
	public int nConsumeItemTypeID6
	{
		get
		{
			return this.m_nConsumeItemTypeID6;
		}
	}
	public int nConsumeItemAmount6
	{
		get
		{
			return this.m_nConsumeItemAmount6;
		}
	}
	public int nForce
	{
		get
		{
			return this.m_nForce;
		}
	}
	public string strDesc
	{
		get
		{
			return this.m_strDesc;
		}
	}
	/// <summary>
	/// Reads the row by a running column index, so the order of the reads below is the column
	/// layout, and moving or adding one read shifts every later column. The layout does not follow
	/// the field order: the consume star sits at column 11, before the first consume type ID at 12
	/// and its amount at 13.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nID = td.GetValueI(nIndex++);
		this.m_nNextID = td.GetValueI(nIndex++);
		this.m_nItemTypeID = td.GetValueI(nIndex++);
		this.m_nStar = td.GetValueI(nIndex++);
		this.m_nCondition = td.GetValueI(nIndex++);
		this.m_nEffectType = td.GetValueI(nIndex++);
		this.m_nRate = td.GetValueI(nIndex++);
		this.m_nUseType = td.GetValueI(nIndex++);
		this.m_nSkillID = td.GetValueI(nIndex++);
		this.m_nAttribID = td.GetValueI(nIndex++);
		this.m_nBattleIcon = td.GetValueI(nIndex++);
		this.m_nConsumeItemStar1 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID1 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount1 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID2 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount2 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID3 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount3 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID4 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount4 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID5 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount5 = td.GetValueI(nIndex++);
		this.m_nConsumeItemTypeID6 = td.GetValueI(nIndex++);
		this.m_nConsumeItemAmount6 = td.GetValueI(nIndex++);
		// The description is column 24, and the nForce value is column 25, the last one read.
		this.m_strDesc = td.GetValue(nIndex++);
		this.m_nForce = td.GetValueI(nIndex++);
		// This runs after all reads. Each two-character pair of backslash and n in the description
		// becomes a newline, so table text like a\nb shows as two lines.
		this.m_strDesc = this.m_strDesc.Replace("\\n", "\n");
	}
	/// <summary>
	/// Builds a new list on each call, walking slots 1 to 6 in order. A slot is kept only when both
	/// its type ID and its amount are above 0, so a slot with type 5 and amount 0, or with any
	/// negative value, is skipped. Only slot 1 passes its star; the rest pass 0. With no filled
	/// slot the list is empty, never null.
	/// </summary>
	public List<AwardInfo> GetMaterials()
	{
		List<AwardInfo> list = new List<AwardInfo>();
		if (this.nConsumeItemTypeID1 > 0 && this.nConsumeItemAmount1 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID1, this.nConsumeItemAmount1, this.nConsumeItemStar1));
		}
		if (this.nConsumeItemTypeID2 > 0 && this.nConsumeItemAmount2 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID2, this.nConsumeItemAmount2, 0));
		}
		if (this.nConsumeItemTypeID3 > 0 && this.nConsumeItemAmount3 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID3, this.nConsumeItemAmount3, 0));
		}
		if (this.nConsumeItemTypeID4 > 0 && this.nConsumeItemAmount4 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID4, this.nConsumeItemAmount4, 0));
		}
		if (this.nConsumeItemTypeID5 > 0 && this.nConsumeItemAmount5 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID5, this.nConsumeItemAmount5, 0));
		}
		if (this.nConsumeItemTypeID6 > 0 && this.nConsumeItemAmount6 > 0)
		{
			list.Add(new AwardInfo(this.nConsumeItemTypeID6, this.nConsumeItemAmount6, 0));
		}
		return list;
	}
}
