/*
 * Base-information page of the role view: five growth bars, up to three skill icons, six fate
 * labels, an aptitude badge, a description and the text of the treasures the role can equip.
 * UpdateDisplay reads the role type selected in CGlobalData and fills every part through
 * ShowSkills, ShowGrowInfo and ShowRoleFate. Its open button asks RoleViewPanel, through the
 * strRoleViewChangeDetailPanelVisible event, to swap this page with the detail page, and its fate
 * area opens the marriage panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoleViewSubBaseInfoPanel : MonoBehaviour
{
	UIShadeProgressBar 			m_barLife 				= null;
	UIShadeProgressBar 			m_barPower 				= null;
	UIShadeProgressBar 			m_barIntelligence 		= null;
	UIShadeProgressBar 			m_barDefense 			= null;
	UIShadeProgressBar 			m_barPolicy 			= null;
	UISprite					m_sprAptitude			= null;
	UILabel 					m_labelTreasurePos 		= null;
	UILabel 					m_labelRoleDesc 		= null;
	ExButton 					m_btnShowDetail 		= null;
	ExButton 					m_btnFate 				= null;

	/// <summary>
	/// Skill icons in slot order; a slot whose child lacks a RoleSkillIconObject is skipped, so the
	/// list can hold fewer than three.
	/// </summary>
	List<RoleSkillIconObject>	m_roleSkills			= new List<RoleSkillIconObject>();
	/// <summary>
	/// Six fate labels, txtFate1 to txtFate6; fates beyond six are not displayed.
	/// </summary>
	List<UILabel>				m_fateList				= new List<UILabel>();

	//=================================================
	void Awake()
	{
		//武将属性--------
		m_barLife = transform.FindChild("CapacityFactor/LifeFactor").GetComponent<UIShadeProgressBar>();
		m_barPower = transform.FindChild("CapacityFactor/PowerFactor").GetComponent<UIShadeProgressBar>();
		m_barIntelligence = transform.FindChild("CapacityFactor/IntelligenceFactor").GetComponent<UIShadeProgressBar>();
		m_barDefense = transform.FindChild("CapacityFactor/BoneFactor").GetComponent<UIShadeProgressBar>();
		m_barPolicy = transform.FindChild("CapacityFactor/SavvyFactor").GetComponent<UIShadeProgressBar>();

		//武将技能--------
		for (int i = 1; i <= 3; i++)
		{
			string strIconName = "RoleSkills/SkillIcon_" + i;
			RoleSkillIconObject sprSkillIcon = transform.FindChild(strIconName).GetComponent<RoleSkillIconObject>();

			if (sprSkillIcon != null)
				m_roleSkills.Add(sprSkillIcon);
		}

		//武将缘分
		for (int i = 1; i <= 6; i++)
		{
			string strLabelName = "RoleFate/txtFate" + i;
			UILabel labelFate = transform.FindChild(strLabelName).GetComponent<UILabel>();
			m_fateList.Add(labelFate);
		}

		m_btnFate = transform.FindChild("RoleFate").GetComponent<ExButton>();
		m_btnFate.onClick.Add(new EventDelegate(OnBtnFateClickEvent));

		//武将宝物位置
		m_labelTreasurePos = transform.FindChild("RoleSouls/txtDesc").GetComponent<UILabel>();
		m_labelTreasurePos.text = string.Empty;

		//描述
		m_sprAptitude = transform.FindChild("ForceAndLevel/sprApt").GetComponent<UISprite>();
		m_sprAptitude.gameObject.SetActive(false);
		
		m_labelRoleDesc = transform.FindChild("ForceAndLevel/txtRoleDesc/txtValue").GetComponent<UILabel>();
		m_labelRoleDesc.text = string.Empty;

		//显示详细属性的按钮
		m_btnShowDetail = transform.FindChild("btnOpen").GetComponent<ExButton>();
		m_btnShowDetail.onClick.Add(new EventDelegate(OnBtnDetailClick));
	}

	void OnBtnDetailClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("strRoleViewChangeDetailPanelVisible");
	}

	public void UpdateDisplay()
	{
		//更新显示
		CRoleTypeUnitConfig roleTypeConfig = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowSelectRoleTypeID);
		
		if (roleTypeConfig != null)
		{
			//武将可以装备的天书
			m_labelTreasurePos.text = CStringUtils.GetRoleTreasureFullGroupName(CGlobalData.nowSelectRoleTypeID);

			//武将资质（显示武将资质框）
			m_sprAptitude.gameObject.SetActive(true);
			m_sprAptitude.spriteName = Utils.GetRoleAptitudeImageName(roleTypeConfig.nID);

			// MakePixelPerfect resizes the badge to its new sprite; saving and restoring
			// localScale keeps that size while undoing any scale change it makes.
			Vector3 originalScale = m_sprAptitude.transform.localScale;

			m_sprAptitude.MakePixelPerfect();

			m_sprAptitude.transform.localScale = originalScale;
			
			//武将描述(根据游戏策划说时显示原始策划案的配置内容
			string strRoleDesc = CConfig.RoleOriginal.GetRoleDescInfo(roleTypeConfig.nPartnerType);
			// The description is looked up by nPartnerType, not by role type ID, and colored by
			// the role's aptitude.
			m_labelRoleDesc.text = CStringUtils.GetStringByRoleAptitude(strRoleDesc, roleTypeConfig.nAptitude);
			
			//显示技能
			ShowSkills(roleTypeConfig);

			//显示成长度
			ShowGrowInfo(roleTypeConfig);

			//武将缘分
			ShowRoleFate(roleTypeConfig);
		}
	}

	/// <summary>
	/// Stores the totals in CGlobalData and pushes them to every skill icon, replacing the base
	/// values ShowSkills set.
	/// </summary>
	public void UpdateTotalAttack(int nPhysicalAttack, int nMagicAttack)
	{
		CGlobalData.nowSelectRoleTotalPhysicalAttack = nPhysicalAttack;
		CGlobalData.nowSelectRoleTotalMagicAttack = nMagicAttack;

		for (int i = 0; i < m_roleSkills.Count; i++)
		{
			m_roleSkills[i].UpdateRoleInfo(nPhysicalAttack, nMagicAttack);
		}
	}

	//-------------------------------------------------
	void ShowSkills(CRoleTypeUnitConfig tConfig)
	{
		//武将技能
		if (tConfig == null)
		{
			return;
		}

		// Base attack values come from a fresh attribute record built from the role type, so the
		// skill icons start from the role's own stats before any UpdateTotalAttack call.
		CAttribUnitData attribSelfData = new CAttribUnitData().InitByRoleTypeID(tConfig.nID);
		List<RoleSkillInfo> skillList = Utils.GetRoleBaseSkills(tConfig.nID);

		//显示技能
		for (int i = 0; i < m_roleSkills.Count; i++)
		{
			if (attribSelfData != null)
			{
				m_roleSkills[i].UpdateRoleInfo(attribSelfData.nPhysicalAttack, attribSelfData.nMagicAttack);
			}

			if (i < skillList.Count)
			{
				m_roleSkills[i].SetData(skillList[i], true);
			}
			else
			{
				// Slots beyond the skill list are cleared with null; with two base skills the
				// third icon gets null.
				m_roleSkills[i].SetData(null, true);
			}
		}
	}

	//显示武将成长数值信息
	void ShowGrowInfo(CRoleTypeUnitConfig tConfig)
	{
		if (tConfig == null)
		{
			return;
		}
		
		float fValue = 0f;

		//生命
		fValue = tConfig.nLifeFactor / 100f;
		// Each factor is a percentage mapped to a bar fraction and clamped to 0..1: 85 gives 0.85,
		// 130 gives 1, -5 gives 0.
		fValue = (fValue > 1) ? 1 : (fValue < 0) ? 0 : fValue;
		m_barLife.value = fValue;
		// Labels are blanked so the bars show only their fill.
		m_barLife.label = string.Empty;

		//攻击
		fValue = tConfig.nPowerFactor / 100f;
		fValue = (fValue > 1) ? 1 : (fValue < 0) ? 0 : fValue;
		m_barPower.value = fValue;
		m_barPower.label = string.Empty;

		//智力
		fValue = tConfig.nIntelligenceFactor / 100f;
		fValue = (fValue > 1) ? 1 : (fValue < 0) ? 0 : fValue;
		m_barIntelligence.value = fValue;
		m_barIntelligence.label = string.Empty;

		//防御
		fValue = tConfig.nDefenseFactor / 100f;
		fValue = (fValue > 1) ? 1 : (fValue < 0) ? 0 : fValue;
		m_barDefense.value = fValue;
		m_barDefense.label = string.Empty;

		//政治
		fValue = tConfig.nPolicyFactor / 100f;
		fValue = (fValue > 1) ? 1 : (fValue < 0) ? 0 : fValue;
		m_barPolicy.value = fValue;
		m_barPolicy.label = string.Empty;
	}

	/// <summary>
	/// 显示武将缘分信息
	/// </summary>
	/// <param name="roleConfig"></param>
	void ShowRoleFate(CRoleTypeUnitConfig roleConfig)
	{
		// Fate compositions are listed by RoleType; the only caller, UpdateDisplay, passes a
		// config it has already checked for null.
		List<CRoleFateComposeUnitConfig> fateList = CData.role.GetAllFateComposeByID(roleConfig.RoleType);

		for (int i = 0; i < m_fateList.Count; i++)
		{
			if (i < fateList.Count)
			{
				CFateUnitData fd = CData.role.GetFateUnitByID(fateList[i].nID);

				// A fate that has unit data in CData.role is written with the [ffd97d] color tag,
				// one without it with [747474].
				if (fd != null)
				{
					m_fateList[i].text = Utils.FormatString("[ffd97d]", fateList[i].strName);
				}
				else
				{
					m_fateList[i].text = Utils.FormatString("[747474]", fateList[i].strName);
				}
			}
			else
			{
				// Labels with no matching fate are emptied so old text does not remain.
				m_fateList[i].text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Re-reads the selected role type rather than caching it and opens the marriage panel keyed by
	/// its nPartnerType; nothing opens for an unknown type.
	/// </summary>
	void OnBtnFateClickEvent()
	{
		CRoleTypeUnitConfig tConfig = CConfig.RoleType.GetRoleTypeByID(CGlobalData.nowSelectRoleTypeID);

		if (tConfig != null)
		{
			//婚配界面
			CUIPanelContral.ShowRoleMarriagePanel(tConfig.nPartnerType, true);
		}
	}
}
