/*
 * Popup shown after a title upgrade, comparing the previous and next titles and listing what the
 * next one brings. When the TitleResult UI finishes loading, UpdateDisplay picks the two title IDs
 * and fills both TitleBaseInfoCell panels, the icon, the name sprite and the stars. It then fills
 * up to three groups in order: rewards, unlocked functions and privileges. Each nonempty group is
 * shown and collected, and the collected groups are stacked vertically around the position the
 * function group had at setup. Clicking the mask pops the panel.
 */
using UnityEngine;
using System.Collections.Generic;
public class TitleUpgradeResultPanel : MonoBehaviour 
{
	GameObject m_goMask;
	UITexture m_imgTitleIcon;
	UISprite m_sprTitleName;
	
	TitleBaseInfoCell m_prevTitleInfo;
	TitleBaseInfoCell m_nextTitleInfo;
	
	GameObject m_goPrivilage;
	GameObject m_goFunOpen;
	GameObject m_goAward;
	
	List<UISprite> m_starList = new List<UISprite>();
	
	List<TitlePrivalegeImage> m_privilageList = new List<TitlePrivalegeImage>();
	List<TitleFunOpenImage> m_funOpenList = new List<TitleFunOpenImage>();
	List<CommonAward> m_awardList = new List<CommonAward>();
	
	bool m_bCreateUI = false;
	
	void Awake()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		EventDispatcher.GameWorld.Regist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
	}
	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete",new MyEventHandler(this.OnLoadUICompleteEvent));
	}
	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nUIID = EventDispatcher.GetParamValue<int>(0,objs);
		if(nUIID == (int)eUIID.UTUIName.TitleResult)
		{
			UpdateDisplay();
		}
		return null;
	}
	
	/// <summary>
	/// Set once in CreateUI and used as the center when stacking the groups.
	/// </summary>
	Vector3 m_posCenter = Vector3.zero;
	void UpdateDisplay()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		CSoundManager.singleton.PlayUpgradeMeaningEffect();
		
		int nPreID = CGlobalData.savePrevPeerageID;
		int nNextID = CGlobalData.saveNextPeerageID;
		// In auto-upgrade mode the IDs come from the player's current title and its next ID
		// instead of the saved ones, and a further upgrade starts when Utils.IsCanUpgradePeerage
		// allows it.
		if(CGlobalData.isPeerageAutoUpgradeModel)
		{
			CPeerageTypeUnitConfig peerageCfg = CConfig.PeerageType.GetPeerageUnitConfig(CData.playerInfo.nTitle);
			if(peerageCfg != null)
			{
				nPreID = peerageCfg.nID;
				nNextID = peerageCfg.nNextID;
				if(Utils.IsCanUpgradePeerage(peerageCfg))
				{
					CData.playerInfo.UpgradePeerage();
				}
			}
		}
		
		CPeerageTypeUnitConfig prevCfg = CConfig.PeerageType.GetPeerageUnitConfig(nPreID);
		CPeerageTypeUnitConfig nextCfg = CConfig.PeerageType.GetPeerageUnitConfig(nNextID);
		// Nothing on the panel is updated unless both configs exist.
		if(prevCfg != null && nextCfg != null)
		{
			m_prevTitleInfo.UpdateDisplay(prevCfg.nID);
			m_nextTitleInfo.UpdateDisplay(nextCfg.nID);
			
			m_imgTitleIcon.mainTexture = null;
            CResManager.singleton.LoadPeerageIconUIRes(m_imgTitleIcon, nextCfg.nIcon, string.Empty, true, false);
			
			// The name sprite is picked by type: peerageType 0 gives t1 and 2 gives t3.
			m_sprTitleName.spriteName = "t" + (nextCfg.peerageType + 1);
			
			
			for(int i = 0; i < m_starList.Count; i++)
			{
				// The stars follow the next title: indexes below its star count are white and the
				// rest black. All stars are hidden for an ID of 0 or less.
				if (nextCfg.nID > 0) 
				{
					Utils.SetActiveSafety(m_starList[i],true);
					m_starList[i].color = i < nextCfg.star?Color.white:Color.black;
				}
				else 
				{
					Utils.SetActiveSafety(m_starList[i],false);
				}
			}
			
			// Collects the visible groups, in the order award, function, privilege, for the layout
			// at the end.
			List<GameObject> goList = new List<GameObject>();
			
			//award info
			CAwardUnitConfig awardCfg = CConfig.Award.GetTitlePromotionPrizeAwardConfig(nextCfg.nID);
			// Without an award config the award group keeps its previous state and is left out of
			// the layout.
			if (awardCfg != null) 
			{
				List<AwardInfo> fileAwardList = awardCfg.GetAwardList(false);
				if (fileAwardList.Count > 0) 
				{
					Utils.SetActiveSafety(m_goAward,true);
					goList.Add(m_goAward);
				}
				else 
				{
					Utils.SetActiveSafety(m_goAward,false);
				}
				// Slots past the list's length are hidden and the rest are filled in order, so
				// with three award slots and one award only the first slot shows.
				for(int i = 0; i < m_awardList.Count; i++)
				{
					if(i >= fileAwardList.Count)
					{
						Utils.SetActiveSafety(m_awardList[i],false);
					}
					else
					{
						Utils.SetActiveSafety(m_awardList[i],true);
						m_awardList[i].InitAward(fileAwardList[i].awardTypeID,fileAwardList[i].awardValue);
					}
				}
			}
			
			//funopen info
			{
				List<CFunOpenUnitConfig> cfgList = CConfig.FunOpen.GetFunOpenByPeerageTypeID(nextCfg.nID);
				if(cfgList.Count > 0)
				{
					Utils.SetActiveSafety(m_goFunOpen,true);
					goList.Add(m_goFunOpen);
				}
				else
				{
					Utils.SetActiveSafety(m_goFunOpen,false);
				}
				for(int i = 0; i < m_funOpenList.Count; i++)
				{
					if(i >= cfgList.Count)
					{
						Utils.SetActiveSafety(m_funOpenList[i],false);
					}
					else
					{
						Utils.SetActiveSafety(m_funOpenList[i],true);
						m_funOpenList[i].SetData(cfgList[i].nID);
					}
				}
			}
			
			
			//right info
			{
				List<int> cfgRightList = nextCfg.GetPrivilegeList();
				
				if(cfgRightList.Count> 0)
				{
					Utils.SetActiveSafety(m_goPrivilage,true);
					goList.Add(m_goPrivilage);
				}
				else
				{
					Utils.SetActiveSafety(m_goPrivilage,false);
				}
				for(int i = 0; i < m_privilageList.Count; i++)
				{
					if(i >= cfgRightList.Count)
					{
						Utils.SetActiveSafety(m_privilageList[i],false);
					}
					else
					{
						Utils.SetActiveSafety(m_privilageList[i],true);
						m_privilageList[i].SetData(cfgRightList[i]);
					}
				}
			}
			
			int randY = 0;
			// Groups sit 95 apart, starting randY above the center. One group sits at the center,
			// two sit at +50 and -45, and three sit at +95, 0 and -95.
			switch(goList.Count)
			{
				case 0:
					randY = 0;
					break;
				case 1:
					randY = 0;
					break;
				case 2:
					randY = 50;
					break;
				default:
					randY = 95;
					break;
			}
			for(int i = 0; i < goList.Count; i++)
			{
				goList[i].transform.localPosition	= m_posCenter + new Vector3(0,randY - i*95,0);
			}
		}
	}
	
	void CreateUI()
	{
		m_bCreateUI = true;
		
		Utils.AttachGameObjectByPath(ref m_goMask,transform,"MaskPanel/sprMask",false,true);
		
		Utils.UIOnClick(m_goMask,OnClickMaskEvent);
		
		Utils.AttachComponentByPath<UITexture>(ref m_imgTitleIcon,transform,"MainPanel/TitleInfo/imgTitle",false,true);
		Utils.AttachComponentByPath<UISprite>(ref m_sprTitleName,transform,"MainPanel/TitleInfo/sprLevel",false,true);
		
		for(int i = 1; i <= 5;i++)
		{
			string strPath = "MainPanel/TitleInfo/StarList/Star" + i;
			UISprite star = transform.FindChild(strPath).GetComponent<UISprite>();
			if(star != null)
			{
				m_starList.Add(star);
				Utils.SetActiveSafety(star,false);
			}
		}
		
		Utils.AttachComponentByPath<TitleBaseInfoCell>(ref m_prevTitleInfo,transform,"MainPanel/UpgradeInfo/PrevPeerageInfo",false,true);
		Utils.AttachComponentByPath<TitleBaseInfoCell>(ref m_nextTitleInfo,transform,"MainPanel/UpgradeInfo/NextPeerageInfo",false,true);
		
		// Three award slots and three function slots are gathered by path, while i < 3 limits the
		// privilege slots to two. Each slot starts hidden.
		for(int i = 1; i <= 3; i++)
		{
			string strAwardPath 	= "MainPanel/AwardList/AwardItem_" + i;
			string strFunOpenPath 	= "MainPanel/FunOpenList/imgFunIcon_" + i;
			
			CommonAward award 		= transform.FindChild(strAwardPath).GetComponent<CommonAward>();
			TitleFunOpenImage funopen				= transform.FindChild(strFunOpenPath).GetComponent<TitleFunOpenImage>();
			if(award != null)
			{
				m_awardList.Add(award);
				Utils.SetActiveSafety(award,false);
			}
			if(funopen != null)
			{
				m_funOpenList.Add(funopen);
				Utils.SetActiveSafety(funopen,false);
			}
			
			if(i < 3)
			{
				string strRightPath = "MainPanel/PrivilegeList/imgPrivilegeIcon_" + i;
				
				TitlePrivalegeImage	right = transform.FindChild(strRightPath).GetComponent<TitlePrivalegeImage>();
				if(right != null)
				{
					m_privilageList.Add(right);
					Utils.SetActiveSafety(right,false);
				}
			}
		}
		Utils.AttachGameObjectByPath(ref m_goAward,transform,"MainPanel/AwardList",false,true);
		Utils.AttachGameObjectByPath(ref m_goFunOpen,transform,"MainPanel/FunOpenList",false,true);
		Utils.AttachGameObjectByPath(ref m_goPrivilage,transform,"MainPanel/PrivilegeList",false,true);
		
		
		Utils.SetActiveSafety(m_goAward,false);
		Utils.SetActiveSafety(m_goFunOpen,false);
		Utils.SetActiveSafety(m_goPrivilage,false);
		// Read here, before UpdateDisplay first moves the group, so the stacking center stays
		// fixed across every show.
		m_posCenter 	= m_goFunOpen.transform.localPosition;
	}
	
	void OnClickMaskEvent(GameObject go)
	{
		CUIManager.singleton.PopUIPanel(gameObject);
	}
	object OnPeerageUpgradeEvent(params object[] objs)
	{
		CData.playerInfo.SyncPeerageInfo();
		
		return null;
	}
	
}
