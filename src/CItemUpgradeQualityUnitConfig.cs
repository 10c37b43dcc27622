/*
 * Holds one upgrade-quality row. It has id, item type, quality, an extra name text, force, rate,
 * four consumed item and amount pairs and an attribute id. Init fills the fields from one CSV row,
 * and GetMaterials turns the filled consume pairs into AwardInfo entries.
 */
using System.Collections.Generic;
using UnityEngine;

///内容配置数据类
 public class CItemUpgradeQualityUnitConfig
{
	int m_nID;
	int m_nItemTypeID;
	int m_nQuality;
	int m_nForce;
	int m_nRate;
	int m_nConsumeItem1;
	int m_nConsumeItemAmount1;
	int m_nConsumeItem2;
	int m_nConsumeItemAmount2;
	int m_nConsumeItem3;
	int m_nConsumeItemAmount3;
	int m_nConsumeItem4;
	int m_nConsumeItemAmount4;
	int m_nAttribTypeID;
	string m_strNameEX = string.Empty;

	public CItemUpgradeQualityUnitConfig ()
	{
	}

	public int nID {
		get {
			return m_nID;
		}
	}

	public int nItemTypeID {
		get {
			return m_nItemTypeID;
		}
	}

	public int nQuality {
		get {
			return m_nQuality;
		}
	}

	public string strNameEX {
		get {
			return m_strNameEX;
		}
	}

	public int nForce {
		get {
			return m_nForce;
		}
	}

	public int nRate {
		get {
			return m_nRate;
		}
	}

	public int nConsumeItem1 {
		get {
			return m_nConsumeItem1;
		}
	}

	public int nConsumeItemAmount1 {
		get {
			return m_nConsumeItemAmount1;
		}
	}

	public int nConsumeItem2 {
		get {
			return m_nConsumeItem2;
		}
	}

	public int nConsumeItemAmount2 {
		get {
			return m_nConsumeItemAmount2;
		}
	}

	public int nConsumeItem3 {
		get {
			return m_nConsumeItem3;
		}
	}

	public int nConsumeItemAmount3 {
		get {
			return m_nConsumeItemAmount3;
		}
	}

	public int nConsumeItem4 {
		get {
			return m_nConsumeItem4;
		}
	}

	public int nConsumeItemAmount4 {
		get {
			return m_nConsumeItemAmount4;
		}
	}

	public int nAttribTypeID {
		get {
			return m_nAttribTypeID;
		}
	}

	/// <summary>
	/// Reads 15 columns: id 0, item type 1, quality 2, the name text at 3 via GetValue, force 4,
	/// rate 5, consume pairs 6 to 13 and attribute id 14. The single text column sits between
	/// integers, so adding or removing a column before it shifts both text and numbers.
	/// </summary>
	public void Init (CSVFileHelper.stTrunkData td)
	{
		//to use member
		int iIndex = 0;
		m_nID = td.GetValueI (iIndex++);
		m_nItemTypeID = td.GetValueI (iIndex++);
		m_nQuality = td.GetValueI (iIndex++);
		m_strNameEX = td.GetValue (iIndex++);
		m_nForce = td.GetValueI (iIndex++);
		m_nRate = td.GetValueI (iIndex++);
		m_nConsumeItem1 = td.GetValueI (iIndex++);
		m_nConsumeItemAmount1 = td.GetValueI (iIndex++);
		m_nConsumeItem2 = td.GetValueI (iIndex++);
		m_nConsumeItemAmount2 = td.GetValueI (iIndex++);
		m_nConsumeItem3 = td.GetValueI (iIndex++);
		m_nConsumeItemAmount3 = td.GetValueI (iIndex++);
		m_nConsumeItem4 = td.GetValueI (iIndex++);
		m_nConsumeItemAmount4 = td.GetValueI (iIndex++);
		m_nAttribTypeID = td.GetValueI (iIndex++);
	}

    /// <summary>
    /// Returns a new list each call, keeping slot order and only pairs with a positive item and
    /// amount. Example: (601, 5), (602, 0), (0, 0), (603, 2) give 601 x5 then 603 x2. A row with no
    /// filled slot gives an empty list. The filter is the same one GetConsumes applies to
    /// break-through rows.
    /// </summary>
    public List<AwardInfo> GetMaterials()
    {
        var consumes = new List<AwardInfo>();
        if (m_nConsumeItem1 > 0 && m_nConsumeItemAmount1 > 0)
        {
            consumes.Add(new AwardInfo(m_nConsumeItem1, m_nConsumeItemAmount1, 0));
        }
        if (m_nConsumeItem2 > 0 && m_nConsumeItemAmount2 > 0)
        {
            consumes.Add(new AwardInfo(m_nConsumeItem2, m_nConsumeItemAmount2, 0));
        }
        if (m_nConsumeItem3 > 0 && m_nConsumeItemAmount3 > 0)
        {
            consumes.Add(new AwardInfo(m_nConsumeItem3, m_nConsumeItemAmount3, 0));
        }
        if (m_nConsumeItem4 > 0 && m_nConsumeItemAmount4 > 0)
        {
            consumes.Add(new AwardInfo(m_nConsumeItem4, m_nConsumeItemAmount4, 0));
        }
        return consumes;
    }
}
