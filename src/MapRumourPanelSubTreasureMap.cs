/*
 * Rumour item whose setup only marks itself created in Awake.
 */
using UnityEngine;

public class MapRumourPanelSubTreasureMap : MapRumourPanelSubItemBase
{
	private bool m_bCreateUI;

	private void Awake()
	{
		if (!m_bCreateUI)
		{
			CreateUI();
		}
	}

	private void CreateUI()
	{
		m_bCreateUI = true;
	}
}
