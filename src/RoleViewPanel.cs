/*
 * Main view for the role type selected in CGlobalData.nowSelectRoleTypeID: name, profession icon,
 * star row and two sub-pages that share one spot. Content is filled when LoadUIComplete arrives
 * with the role detail panel ID, the avatar model is shown on ShowUIToScreen for the same ID, and
 * it is hidden again whenever this object is disabled. The base page and the detail page are
 * swapped by moving them between x = 0 and x = 500, in response to an event the base page
 * dispatches from its open button.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleViewPanel : MonoBehaviour
{
	/// <summary>
	/// Local x of whichever sub-page is visible; the other sits at PANEL_X_HIDDEN, and
	/// OnChangeDetailPanelVisibleEvent tells them apart by whether x is above 0.
	/// </summary>
	const int		PANEL_X_SHOW		= 0;
	const int		PANEL_X_HIDDEN		= 500;

	UISprite 					m_sprRoleProfressType	= null;
	UILabel 					m_labelRoleName			= null;
	GameObject					m_goDDTop				= null;
	RoleViewSubBaseInfoPanel 	m_roleBaseInfoPage      = null;
	RoleViewSubDetailInfoPanel 	m_roleDetailInfoPage    = null;
	ExButton 					m_btnStory				= null;
	ExButton 					m_btnProfressType 		= null;

	/// <summary>
	/// Seven star sprites, Star1 to Star7, found once in CreateUI.
	/// </summary>
	List<UISprite>				m_starList				= new List<UISprite>();

	//============================================================
	void Awake()
	{
		CreateUI();

		// All three registrations are removed in OnDestroy.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);

		EventDispatcher.GameWorld.Regist("strRoleViewChangeDetailPanelVisible", OnChangeDetailPanelVisibleEvent);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
		EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);

		EventDispatcher.GameWorld.UnRegist("strRoleViewChangeDetailPanelVisible", OnChangeDetailPanelVisibleEvent);
	}

	void CreateUI()
	{
		if (m_roleBaseInfoPage == null)
		{
			m_roleBaseInfoPage = transform.FindChild("Anchor-Right/GameObject/RoleBaseInfoPanel").GetComponent<RoleViewSubBaseInfoPanel>();
		}

		if (m_roleDetailInfoPage == null)
		{
			m_roleDetailInfoPage = transform.FindChild("Anchor-Right/GameObject/RoleDetailInfoPanel").GetComponent<RoleViewSubDetailInfoPanel>();
		}

		if (m_labelRoleName == null)
		{
			m_labelRoleName = transform.FindChild("Anchor-Bottom/GameObject/txtRoleName").GetComponent<UILabel>();
			m_labelRoleName.text = string.Empty;
		}
		
		if (m_sprRoleProfressType == null)
		{
			// m_btnProfressType is taken from this same child, so the button is hidden along with
			// the icon until UpdateUI shows it.
			m_sprRoleProfressType = transform.FindChild("Anchor-Bottom/GameObject/sprProfressIcon").GetComponent<UISprite>();
			m_sprRoleProfressType.gameObject.SetActive(false);
		}

		if (m_starList.Count == 0)
		{
			for (int i = 1; i <= 7; i++)
			{
				string strIconName = "Anchor-Bottom/GameObject/StarList/Star" + i;
				UISprite sprStar = transform.FindChild(strIconName).GetComponent<UISprite>();
				sprStar.gameObject.SetActive(false);
				m_starList.Add(sprStar);
			}
		}

		if (m_btnStory == null)
		{
			m_btnStory = transform.FindChild("Anchor-Bottom/GameObject/btnHelp").GetComponent<ExButton>();
			m_btnStory.onClick.Add(new EventDelegate(OnBtnStoryClick));
		}

		if (m_btnProfressType == null)
		{
			m_btnProfressType = transform.FindChild("Anchor-Bottom/GameObject/sprProfressIcon").GetComponent<ExButton>();
			m_btnProfressType.onClick.Add(new EventDelegate(OnBtnProfressTypeClickEvent));
		}

		if (m_goDDTop == null)
		{
			m_goDDTop = transform.FindChild("Anchor-Bottom/GameObject/sprDDTop").gameObject;
			m_goDDTop.SetActive(false);
		}
	}

	void OnBtnStoryClick()
	{
		//传记页面
		CUIPanelContral.ShowRoleBiographyPanel(CGlobalData.nowSelectRoleTypeID);
	}

	void OnBtnProfressTypeClickEvent()
	{
		CUIPanelContral.ShowRoleProfressTypePanel();
	}

	void OnEnable()
	{

	}

	/// <summary>
	/// Dispatching here hides the avatar model that ShowRoleModel put up.
	/// </summary>
	void OnDisable()
	{
		//隐藏武将模型
		EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
	}

	//------------------------------------------------------

	object OnLoadUICompleteEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
		
		if (nPanelID == (int)PanelID.Panel_RoleDetailInfoPanel)
		{
			UpdateUI();
		}
		
		return null;
	}

	object OnShowUIEvent(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

		if (nPanelID == (int)PanelID.Panel_RoleDetailInfoPanel)
		{
			ShowRoleModel();
		}
		
		return null;
	}

	object OnChangeDetailPanelVisibleEvent(params object[] objs)
	{
		Vector3 pos = new Vector3(PANEL_X_SHOW, 0, 0);
		Vector3 posHide = new Vector3(PANEL_X_HIDDEN, 0, 0);

		// A detail page at x > 0 counts as hidden, so it moves to 0 and resets via ResetPosition
		// while the base page moves to 500; otherwise the two swap back.
		if (m_roleDetailInfoPage.transform.localPosition.x > 0)
		{
			m_roleDetailInfoPage.transform.localPosition = pos;
			m_roleDetailInfoPage.ResetPosition();

			m_roleBaseInfoPage.transform.localPosition = posHide;
		}
		else
		{
			m_roleDetailInfoPage.transform.localPosition = posHide;

			m_roleBaseInfoPage.transform.localPosition = pos;
		}

		return null;
	}

	//---------------------------------

	void UpdateUI()
	{
		CreateUI();

		CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowSelectRoleTypeID);

		if (roleTypeConfig != null)
		{
			bool bShow = CConfig.Config.IsDDActiveTopRole(roleTypeConfig.nID);
			Utils.SetActiveSafety(m_goDDTop, bShow);
			
			m_sprRoleProfressType.gameObject.SetActive(true);
			m_sprRoleProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(roleTypeConfig.nProfressType);
			
			m_labelRoleName.text = CStringUtils.GetRoleName(roleTypeConfig.nID, 1);

			// Stars below the count use sprite "xx" and the rest "xx2": with RoleStar 4, Star1 to
			// Star4 get "xx" and Star5 to Star7 get "xx2".
			int star = roleTypeConfig.RoleStar;

			for (int i = 0; i < m_starList.Count; i++)
			{
				m_starList[i].gameObject.SetActive(true);
				m_starList[i].spriteName = (i < star) ? "xx" : "xx2";
			}
		}
		
		// This reset runs even when no config is found, so every refresh opens on the base page
		// with the detail page parked at x = 500.
		Vector3 posHide = new Vector3(PANEL_X_HIDDEN, 0, 0);
		
		m_roleDetailInfoPage.transform.localPosition = posHide; 
		m_roleBaseInfoPage.transform.localPosition = Vector3.zero;

		// Both sub-pages are refreshed on each update, the detail one by the selected role type
		// ID.
		m_roleBaseInfoPage.UpdateDisplay();

		m_roleDetailInfoPage.UpdateDisplayByConfig(CGlobalData.nowSelectRoleTypeID);

	}

	//---------------------------------
	void ShowRoleModel()
	{
		CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowSelectRoleTypeID);
		
		if (roleTypeConfig != null)
		{
			// The event carries the role type ID and its visual ID; nothing is sent when the type
			// is not in the config.
			EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingle", CGlobalData.nowSelectRoleTypeID, roleTypeConfig.nRoleVisualID);
		}
	}
}
