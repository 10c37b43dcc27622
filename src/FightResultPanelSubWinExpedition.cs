/*
 * Shows the expedition win result: player name, level and exp fill, plus up to three role rows
 * that show remaining life. Awake collects the Role_0 to Role_2 children, hidden, as row
 * components. UpdateUI fills them from the player's fight roles and dispatches
 * fightHudPanelResultTweenFinish right away, since nothing is animated.
 */
using UnityEngine;
using System.Collections.Generic;

public class FightResultPanelSubWinExpedition : MonoBehaviour
{
    #region MonoBrhaviour
    void Awake()
	{
		CreateUI();
	}
    #endregion
    #region Method
	void CreateUI()
	{
		for (int i = 0; i < 3; i++)
		{
			string objName = "Role_" + i;
			GameObject uiObject = Utils.FindChildByPath(gameObject, objName);
			if (uiObject != null)
			{ 
				Utils.SetActiveSafety(uiObject, false);                     
				// Get adds the row component when the child lacks one, so every child that is
				// found gets a row.
				FightResultPanelSubWinExpeditionRole ui = FightResultPanelSubWinExpeditionRole.Get(uiObject);
				if (ui != null)
				{				
					m_lstRoles.Add(ui);	
				}
			}
		}     
	}

	public void UpdateUI()
	{
		UILabel uiLabel;       
		uiLabel = Utils.FindChildComponentByPath<UILabel>(gameObject, "LabelPlayerName");      
		uiLabel.text = CData.playerInfo.strPlayerName;
		   
		uiLabel = Utils.FindChildComponentByPath<UILabel>(gameObject, "LabelPlayerLevel");		
		uiLabel.text = CConfig.CString.FormatStr("comm_level_en",CData.playerInfo.nLev);		
		
		int nMaxExp = CConfig.LevUp.GetEXPByType(1, CData.playerInfo.nLev);

		UISprite sprite;
		sprite  = Utils.FindChildComponentByPath<UISprite>(gameObject, "SpritePlayerExp"); 
		sprite.fillAmount = (float)CData.playerInfo.nExp / (float)nMaxExp;

		uiLabel = Utils.FindChildComponentByPath<UILabel>(gameObject, "LabelPlayerExpAdd");		
		// The exp gain label is always hidden in this view.
		uiLabel.gameObject.SetActive(false);
		
		List<CFightRoleUnitData> lstSelfRole;
		lstSelfRole = CData.fight.GetSelfRole(false);
		if (null != lstSelfRole && lstSelfRole.Count > 0)
		{
			for (int i = 0; i < lstSelfRole.Count; i++)
			{
				CFightRoleUnitData roleUnitData = lstSelfRole[i];
				if (null == roleUnitData)
				{ 
					continue;
				}
				// Rows are matched by list index, so a skipped role leaves its row hidden rather
				// than passing it on, and roles past the last row are ignored.
				if (i >= m_lstRoles.Count)
				{
					continue;
				}
				if(m_lstRoles[i] == null)
				{
					continue;
				}
				if (roleUnitData.IsCallRole() || roleUnitData.IsAttendant())
				{
					continue;
				}
				if (roleUnitData.roleID == 0)
				{  
					continue;
				}
				  // Exp gain is passed as 0 so the row hides its add label, and true turns on the
				  // life and dead display.
				  m_lstRoles[i].UpdateUI(roleUnitData.roleID, 0, true);   
			}                
			lstSelfRole.Clear();
		}
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
	}
	void OnBtnExitClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
	}
    #endregion
    #region Data
    List<FightResultPanelSubWinExpeditionRole> m_lstRoles = new List<FightResultPanelSubWinExpeditionRole>();
    #endregion
}
