/*
 * Shows one skill in an NGUI icon cell. It finds the child widgets once, resolves the icon through
 * the skill or talent config tables, and shows lock and level state. On click it opens the skill
 * detail panel with the attack totals last given to UpdateRoleInfo. The m_bCreateUI flag lets
 * SetData or ClearDisplay still find the widgets when called before Awake. m_saveSkillIcon
 * remembers the loaded icon ID, so repeated SetData calls with the same icon skip reloading.
 */
using UnityEngine;

public class RoleSkillIconObject : MonoBehaviour
{
	//背景是否随技能类型随变
	public bool AutoChangeBG = false;
	private UISprite m_sprBackground;
	private UITexture m_imgSkill;
	private UILabel m_labelSkillName;
	private UILabel m_labelSkillLevel;
	private UILabel m_labelDescTip;
	private GameObject m_goLocked;
	private ExButton m_btnSkillInfo;
	private GameObject m_goSelected;

	/// <summary>
	/// The skill returned by GetData and used by the click handler. It is null when no valid skill
	/// is shown.
	/// </summary>
	private RoleSkillInfo m_saveSkillInfo = null;
	private int m_saveTotalPhysicalAttack = 0;
	private int m_saveTotalMagicAttack = 0;
	/// <summary>
	/// 0 means no icon is loaded. ClearDisplay resets it, so the next SetData reloads the icon.
	/// </summary>
	private int m_saveSkillIcon = 0;
	
	private bool m_bCreateUI = true;
	
	private void Awake()
	{
		if( m_bCreateUI ==true)
		{
			CreateUI();
		}
	}
	
	private void CreateUI()
	{
		if(m_sprBackground == null)
		{
			m_sprBackground = this.GetComponent<UISprite>();
		}
		
		if(m_imgSkill == null)
		{
			// The "icon" child is looked up without a null check, so the prefab must have it. The
			// other children are optional.
			m_imgSkill = this.transform.FindChild("icon").GetComponent<UITexture>();
		}
		
		if(m_labelSkillName == null)
		{
			Transform tmpTf = this.transform.FindChild("txtName");
			if(tmpTf != null)
			{
				m_labelSkillName = tmpTf.GetComponent<UILabel>();
				m_labelSkillName.text = string.Empty;
			}
		}
		
		if(m_labelSkillLevel == null)
		{
			Transform tmpTf = this.transform.FindChild("txtLevel");
			if(tmpTf != null)
			{
				m_labelSkillLevel = tmpTf.GetComponent<UILabel>();
				m_labelSkillLevel.text = string.Empty;
				m_labelSkillLevel.gameObject.SetActive(false);
			}
		}
		
		if(m_labelDescTip == null)
		{
			Transform tmpTf = this.transform.FindChild("m_labelDescTip");
			if(tmpTf != null)
			{
				m_labelDescTip = tmpTf.GetComponent<UILabel>();
				m_labelDescTip.text = string.Empty;
			}
		}
		
		if(m_goLocked == null)
		{
			Transform tmpTf = this.transform.FindChild("sprLocked");
			if(tmpTf != null)
			{
				m_goLocked = tmpTf.gameObject;
				m_goLocked.SetActive(false);
			}
		}
		
		if(m_btnSkillInfo == null)
		{
			m_btnSkillInfo = this.GetComponent<ExButton>();
			if(m_btnSkillInfo != null)
			{
				m_btnSkillInfo.onClick.Add(new EventDelegate(onClickSkillIcon));
			}
		}
		
		if(m_goSelected == null)
		{
			Transform tmpTf = this.transform.FindChild("sprSelect");
			if(tmpTf != null)
			{
				m_goSelected = tmpTf.gameObject;
				m_goSelected.SetActive(false);
			}
		}
		
		// Marks the widgets as found, so later SetData and ClearDisplay calls skip the lookup.
		m_bCreateUI = false;
	}
	
	private void onClickSkillIcon()
	{
		if(m_saveSkillInfo != null)
		{
			// Uses the totals from UpdateRoleInfo, which stay 0 until it is called.
			CUIPanelContral.ShowRoleSkillDetailPanel(m_saveSkillInfo,0,m_saveTotalPhysicalAttack,m_saveTotalMagicAttack);
		}
	}
	
	public void UpdateRoleInfo(int nPhysicalAttack,int nMagicAttack)
	{
		m_saveTotalPhysicalAttack = nPhysicalAttack;
		m_saveTotalMagicAttack = nMagicAttack;
	}
	
	public void SetData(int nSkillTypeID)
	{
		// Builds an unlocked level 1 role skill and passes false, so a failed lookup leaves the
		// cell visible.
		SetData(new RoleSkillInfo(nSkillTypeID,1,true,RoleSkillInfo.SKILL_TYPE.TYPE_ROLE_SKILL),false);
	}
	
	public void SetData(RoleSkillInfo sInfo,bool isAutoHidden = true)
	{
		if(m_bCreateUI ==true)
		{
			CreateUI();
		}
		if(sInfo != null)
		{
			// Treasure skills get the "zjd-1" background and a 60x70 icon. Other skills get
			// "bgSkill" and 60x60.
			if(AutoChangeBG == true)
			{
				if(m_sprBackground != null)
				{
					if(sInfo.nType == RoleSkillInfo.SKILL_TYPE.TYPE_TREASURE_SKILL)
					{
						m_sprBackground.spriteName = "zjd-1";
					}
					else
					{
						m_sprBackground.spriteName = "bgSkill";
					}
				}
				if(m_imgSkill != null)
				{
					if(sInfo.nType == RoleSkillInfo.SKILL_TYPE.TYPE_TREASURE_SKILL)
					{
						m_imgSkill.SetDimensions(60,70);
					}
					else
					{
						m_imgSkill.SetDimensions(60,60);
					}
				}
			}
			
			if(sInfo.nType != RoleSkillInfo.SKILL_TYPE.TYPE_TALENT)
			{
				CWuSkillUnitConfig tmpConfig = CConfig.Skill.GetWuSkillData(sInfo.nSkillTypeID);
				// The non-talent path needs both the skill config and its effect config. If the
				// skill config exists but the effect config is missing, the method returns without
				// changing the display or the saved skill.
				if(tmpConfig != null)
				{
					CWuSkillEffectUnitConfig tmpEffectConfig = CConfig.SkillEffect.GetWuSkillEffectData(tmpConfig.nWuSkillEffectID);
					if(tmpEffectConfig != null)
					{
						m_saveSkillInfo = sInfo;
						
						gameObject.SetActive(true);
						if(m_saveSkillIcon != tmpEffectConfig.nIcon)
						{
							m_saveSkillIcon = tmpEffectConfig.nIcon;
							m_imgSkill.mainTexture = null;
							CResManager.singleton.LoadSkillUIRes(m_imgSkill,tmpEffectConfig.nIcon,string.Empty);
						}
						if(m_goLocked != null)
						{
							m_goLocked.SetActive(!sInfo.isUnlocked);
							// A locked skill is drawn black with the lock overlay shown.
							m_imgSkill.color = sInfo.isUnlocked ? Color.white : Color.black;
						}
						if(m_btnSkillInfo != null)
						{
							m_btnSkillInfo.isGrayModel = !sInfo.isUnlocked;
							m_btnSkillInfo.isEnabled = true;
						}
						if(m_labelSkillLevel != null)
						{
							m_labelSkillLevel.gameObject.SetActive(true);
							m_labelSkillLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn",tmpConfig.nLevel);
						}
					}
					return;
				}
			}
			else if(sInfo.nType == RoleSkillInfo.SKILL_TYPE.TYPE_TALENT)
			{
				// The talent config ID is the skill type ID divided by 1000, for example 12005 /
				// 1000 = 12.
				int nID = sInfo.nSkillTypeID / 1000;
				CRoleTalentUnitConfig tmpConfig = CConfig.RoleTalent.GetConfigByID(nID);
				if(tmpConfig != null)
				{
					gameObject.SetActive(true);
					if(m_saveSkillIcon != tmpConfig.nIcon)
					{
						m_saveSkillIcon = tmpConfig.nIcon;
						m_imgSkill.mainTexture = null;
						CResManager.singleton.LoadSkillUIRes(m_imgSkill,tmpConfig.nIcon,string.Empty);
					}
					return;
				}
			}
		}
		
		// Reached for null input or a missing config. The saved skill is dropped, and the cell is
		// hidden if isAutoHidden is set.
		m_saveSkillInfo = null;
		if(isAutoHidden == true)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void ClearDisplay()
	{
		if(m_bCreateUI ==true)
		{
			CreateUI();
		}
		if(m_imgSkill != null)
		{
			m_imgSkill.mainTexture = null;
		}
		if(m_labelSkillName != null)
		{
			m_labelSkillName.text = string.Empty;
		}
		if(m_labelSkillLevel != null)
		{
			m_labelSkillLevel.text = string.Empty;
			m_labelSkillLevel.gameObject.SetActive(false);
		}
		if(m_goSelected != null)
		{
			m_goSelected.SetActive(false);
		}
		m_saveSkillIcon = 0;
		m_saveSkillInfo = null;
	}
	
	public bool isGrayModel
	{
		set
		{
			// Gray mode tints the background and icon black. m_sprBackground and m_imgSkill are
			// used here without null checks.
			Color tmpColor = value? Color.black : Color.white;
			m_sprBackground.color = tmpColor;
			m_imgSkill.color = tmpColor;
			ExButton btn = this.GetComponent<ExButton>();
			if(btn != null)
			{
				btn.isGrayModel = value;
			}
		}
	}
	
	public RoleSkillInfo GetData()
	{
		if(m_saveSkillInfo != null)
		{
			return m_saveSkillInfo;
		}
		return null;
	}
	
	public bool isEnabled
	{
		set
		{
			// Turns clicks off or on by toggling the BoxCollider, if there is one.
			BoxCollider collider = this.GetComponent<BoxCollider>();
			if(collider != null)
			{
				collider.enabled = value;
			}
		}
	}
	
	public bool isSelect
	{
		set
		{
			if(m_goSelected != null)
			{
				m_goSelected.SetActive(value);
			}
		}
	}
}
