/*
 * Shows one expedition role row: icon, name, exp fill, an optional exp gain and, when requested,
 * remaining life with a dead marker. Get attaches the component when needed, and UpdateUI looks up
 * the children lazily before filling them from the role data.
 */
using UnityEngine;

public class FightResultPanelSubWinExpeditionRole : MonoBehaviour
{
    #region MonoBehaviour    
    #endregion
    #region Interface Method
	/// <summary>
	/// Returns the existing component or adds one; a null object gives null.
	/// </summary>
	public static FightResultPanelSubWinExpeditionRole Get(GameObject go)
	{
		FightResultPanelSubWinExpeditionRole obj = null;

		if (null != go)
		{
			obj = go.GetComponent<FightResultPanelSubWinExpeditionRole>();
			if (null == obj)
			{
				obj = go.AddComponent<FightResultPanelSubWinExpeditionRole>();
			}
		}
		
		return obj;
	}
	/// <summary>
	/// Looks up only the children still unset, so repeated UpdateUI calls reuse the cached ones.
	/// </summary>
	void CreateUI()
	{
		if(m_roleIcon == null)
		{
			m_roleIcon = Utils.FindChildComponentByPath<UIRoleIconObject>(gameObject,"UIRoleIconObject");
		}
		if(m_spriteExpBar == null)
		{
			m_spriteExpBar = Utils.FindChildComponentByPath<UISprite>(gameObject,"SpriteExp");
		}
		if(m_labelName == null)
		{
			m_labelName = Utils.FindChildComponentByPath<UILabel>(gameObject,"LabelName");
		}
		if(m_labelAdd == null)
		{
			m_labelAdd = Utils.FindChildComponentByPath<UILabel>(gameObject,"LabelAdd");
		}
		if(m_labelDead == null)
		{
			m_labelDead = Utils.FindChildComponentByPath<UILabel>(gameObject,"LabelDead");
		}		
	}

	public void UpdateUI(long roleId, int addExp,bool bShowDead = false)
	{
		CreateUI();

		// A role missing from CData.role hides the whole row.
		CRoleUnitData roleUnitData = CData.role.GetRoleByID(roleId);
        if (null != roleUnitData)
		{
			Utils.SetActiveSafety(gameObject,true);
			
 			m_roleIcon.roleID = roleId;
			if(bShowDead)
			{
 				// Life ratio for the icon; for example, 300 left of 1200 gives 0.25. At 0 or
 				// below, the icon turns gray and LabelDead becomes visible.
 				m_roleIcon.roleHp = (float)roleUnitData.nExpeditionLeftLife / (float)roleUnitData.nLife;
				if(roleUnitData.nExpeditionLeftLife <= 0)
				{
                    m_roleIcon.bGrayModel = true; 				
					if(m_labelDead != null)
					{
						m_labelDead.alpha = 1.0f;
					}
				}
				else
				{
                    m_roleIcon.bGrayModel = false; 				
					if(m_labelDead != null)
					{
						m_labelDead.alpha = 0.0f;
					}					
				}	
			}
			m_roleIcon.roleLevel = roleUnitData.nLevel;
			m_roleIcon.roleRank = roleUnitData.nRank;
			m_labelName.text = CStringUtils.GetRoleName(roleUnitData.nTypeID, 2, roleUnitData.nRank);
			// The gain label is hidden through alpha 0 and stays active.
			if(addExp == 0)
			{
				m_labelAdd.alpha = 0.0f;
			}
			else
			{
				m_labelAdd.alpha = 1.0f;		
				m_labelAdd.text = string.Format("+{0}",addExp);
			}
			// Roles use exp type 2, while the expedition panel uses type 1 for the player.
			int nMaxExp = CConfig.LevUp.GetEXPByType(2, roleUnitData.nLevel);
			m_spriteExpBar.fillAmount = (float)roleUnitData.nExp / (float)nMaxExp;			
		}
		else
		{
			Utils.SetActiveSafety(gameObject,false);
		}		
	}

    #endregion
	
    #region Date
    UIRoleIconObject m_roleIcon = null;
	UISprite m_spriteExpBar = null;
	UILabel m_labelName = null;
	UILabel m_labelAdd;
	UILabel m_labelDead;
	#endregion
}
