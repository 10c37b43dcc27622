/*
 * Shows a title's name and a row of five stars for a peerage ID.
 */
using UnityEngine;
using System.Collections.Generic;
public class TitleBaseInfoCell : MonoBehaviour 
{
	UILabel m_labelPeerageName;
	
	List<UISprite> m_starList = new List<UISprite>();
	
	void Awake()
	{
		CreateUI();
	}
	
	public void UpdateDisplay(int nPeerageTypeID)
	{
		CreateUI();
		CPeerageTypeUnitConfig cfg = CConfig.PeerageType.GetPeerageUnitConfig(nPeerageTypeID);
		if(cfg != null)
		{
			m_labelPeerageName.text = cfg.GetPeerageName(true);
			for(int i = 0; i < m_starList.Count; i++)
			{
				m_starList[i].gameObject.SetActive(nPeerageTypeID > 0);
				// Stars below cfg.star are lit: with star 3, Star1 to Star3 are white and Star4
				// and Star5 black. All stars are hidden for an ID of 0 or less, and nothing
				// changes when no config exists.
				m_starList[i].color = i < cfg.star?Color.white:Color.black;
			}
		}
	}
	
	void CreateUI()
	{
		if(m_labelPeerageName == null)
		{
			m_labelPeerageName = transform.FindChild("txtPeerageName").GetComponent<UILabel>();
			m_labelPeerageName.text = string.Empty;
		}
		// Filling only an empty list lets UpdateDisplay call CreateUI again without adding
		// duplicate stars.
		if(m_starList.Count == 0)
		{
			for(int i= 1; i<=5;i++)
			{
				string strPath = "StarList/Star" + i;
				UISprite star = transform.FindChild(strPath).GetComponent<UISprite>();
				star.color = Color.black;
				m_starList.Add(star);
			}
		}
	}
}
