/*
 * Shows a role's talent icon and opens the role skill detail panel on click. SetData maps the
 * talent type ID to its group config, may replace the group icon with one from the role's chosen
 * skill effect, and reloads the texture only when the icon ID changes. CreateUI finds children
 * lazily and is called from each entry point, so SetData and isLocked work even before Awake has
 * run.
 */
using UnityEngine;

public class UITalentIconObject : MonoBehaviour
{
    UISprite m_sprBackground;
    UITexture m_imgTalentIcon;
    GameObject m_goLocked;
    ExButton m_tmpExButton;

    int m_saveTalentTypeID;
    long m_saveRoleID;
    /// <summary>
    /// Icon ID last loaded; 0 means none, and an equal ID on the next SetData skips the reload.
    /// </summary>
    int m_saveIcon;
    
    void Awake()
    {
        CreateUI();
    }

    public void SetData(int nTalentTypeID, long nRoleID)
    {
        CreateUI();

        m_saveTalentTypeID = nTalentTypeID;
        m_saveRoleID = nRoleID;

        // Integer division, so for example talent type 12005 gives group 12.
        int nGroupID = m_saveTalentTypeID / 1000;
        CRoleTalentUnitConfig cfg = CConfig.RoleTalent.GetConfigByID(nGroupID);
        if (cfg != null)
        {
            int nIconID = cfg.nIcon;
            // Only when both skill slots of the group are set can the role's chosen skill supply
            // another icon; otherwise the group icon is used.
            if (cfg.nWuSkill_1 > 0 && cfg.nWuSkill_2 > 0)
            {
                CRoleUnitData role = CData.role.GetRoleByID(m_saveRoleID);
                if (role != null)
                {
                    CWuSkillUnitConfig skillCfg = role.GetSkillByTalentID(m_saveTalentTypeID);
                    if(skillCfg != null)
                    {
                        CWuSkillEffectUnitConfig effectCfg = CConfig.SkillEffect.GetWuSkillEffectData(skillCfg.nWuSkillEffectID);
                        if(effectCfg != null && effectCfg.nIcon > 0)
                        {
                            nIconID = effectCfg.nIcon;
                        }
                    }
                }
            }

            if(m_saveIcon != nIconID)
            {
                m_saveIcon = nIconID;
                m_imgTalentIcon.mainTexture = null;
                CResManager.singleton.LoadSkillUIRes(m_imgTalentIcon, m_saveIcon);
            }
        }
        else
        {
            m_saveIcon = 0;
            m_imgTalentIcon.mainTexture = null;
        }
    }

    public bool isLocked
    {
        set
        {
            CreateUI();
            if(m_goLocked != null)
            {
                m_goLocked.SetActive(value);
            }
            // A locked talent's icon is tinted black in addition to showing the lock marker.
            m_imgTalentIcon.color = (value ? Color.black : Color.white);
        }
    }
	
	private void CreateUI()
	{
	    if(m_sprBackground == null)
        {
            m_sprBackground = GetComponent<UISprite>();
        }
        if (m_imgTalentIcon == null)
        {
            // The "icon" child is required; it is used without a null check.
            m_imgTalentIcon = transform.FindChild("icon").GetComponent<UITexture>();
            m_imgTalentIcon.mainTexture = null;
        }
        if(m_goLocked == null)
        {
            Transform tmpTransform = transform.FindChild("sprLocked");
            if (tmpTransform != null)
            {
                m_goLocked = tmpTransform.gameObject;
                m_goLocked.SetActive(false);
            }
        }
        if (m_tmpExButton == null)
        {
            m_tmpExButton = GetComponent<ExButton>();
            if(m_tmpExButton != null)
            {
                // Added once, since m_tmpExButton is set here and later calls skip this block.
                m_tmpExButton.onClick.Add(new EventDelegate(OnTalentClick));
            }
        }
	}

    private void OnTalentClick()
    {
        // A talent type of 0 means no data was set, so the click is ignored.
        if (m_saveTalentTypeID != 0)
        {
            RoleSkillInfo skillInfo = new RoleSkillInfo(m_saveTalentTypeID, 0, false, RoleSkillInfo.SKILL_TYPE.TYPE_TALENT);
            skillInfo.nSkillRoleID = m_saveRoleID;
            CRoleUnitData tmpRole = CData.role.GetRoleByID(m_saveRoleID);
            if(tmpRole != null)
            {
                CUIPanelContral.ShowRoleSkillDetailPanel(skillInfo, tmpRole.nTypeID, tmpRole.nTotalPhysicalAttack, tmpRole.nTotalMagicAttack);
            }
            else
            {
                // Without a matching role the panel still opens, with type and attack values of 0.
                CUIPanelContral.ShowRoleSkillDetailPanel(skillInfo, 0, 0, 0);
            }
        }
    }
}
