/*
 * Holds the ranked players shown for the world tour. SetData rebuilds the list from a network
 * response and raises worldTourDataUpdate. The readers return Clone results of the stored units,
 * never the stored instances.
 */
using System.Collections.Generic;
using Network;

public class CWorldTourData : Singleton<CWorldTourData>
{
	public const int ROLE_ID_ONE = 1;
	public const int ROLE_ID_TWO = 2;
	public const int ROLE_ID_THREE = 3;
	public const int ROLE_AMOUNT = 3;

	private List<CWorldTourUnitData> m_list = new List<CWorldTourUnitData>();

	public CWorldTourData()
	{

	}

	public void SetData(stTopPlayerShow st)
	{
		m_list.Clear();

		// Reads ucAmount entries from rankList. Each id is its 1-based position, so the first
		// entry gets id 1, which is the value GetDataByID matches.
		for (int i = 0; i < st.ucAmount; i++)
		{
			CWorldTourUnitData unit = new CWorldTourUnitData();
			unit.playerID = st.rankList[i].nUserID;
			unit.vip = st.rankList[i].nVip;
			unit.roleTypeID = st.rankList[i].nGeneralsTypeID;
			unit.roleSkinID = st.rankList[i].nGeneralSkinID;
			unit.playerName = st.rankList[i].szUserName;
			unit.id = i + 1;
			unit.Init();
			m_list.Add(unit);
		}

		EventDispatcher.GameWorld.DispatchEvent("worldTourDataUpdate");
	}

	/// <summary>
	/// 获取数据列表
	/// </summary>
	public List<CWorldTourUnitData> GetData()
	{
		List<CWorldTourUnitData> list = new List<CWorldTourUnitData>();
		for (int i = 0; i < m_list.Count; i++)
		{
			list.Add(m_list[i].Clone());
		}
		return list;
	}

	public CWorldTourUnitData GetDataByID(int id)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			if (m_list[i].id == id)
			{
				return m_list[i].Clone();
			}
		}
		return null;
	}

	public CWorldTourUnitData GetDataByPlayerID(long playerID)
	{
		for (int i = 0; i < m_list.Count; i++)
		{
			if (m_list[i].playerID == playerID)
			{
				return m_list[i].Clone();
			}
		}
		return null;
	}

	public bool HaveRole(long playerID)
	{
		// Same scan as GetDataByPlayerID, without cloning.
		for (int i = 0; i < m_list.Count; i++)
		{
			if (m_list[i].playerID == playerID)
			{
				return true;
			}
		}
		return false;
	}

	public void Clear()
	{
		m_list.Clear();
	}
}
