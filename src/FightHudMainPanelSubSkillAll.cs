/*
 * Lays out skill buttons for up to three controlled roles, with two buttons per role in three
 * columns. On a role change it counts the roles that are still alive and packs them toward the
 * last column. Three living roles fill columns 0–2 in role order, two use columns 1 and 2, one
 * uses column 2, and none hides everything. Skill clicks are forwarded to the fight stage without
 * the newbie gating that FightHudMainPanelSubSkill applies.
 */
using UnityEngine;

public class FightHudMainPanelSubSkillAll : MonoBehaviour
{
    const int MAX_ROLE_AMOUNT = 3;
    /// <summary>
    /// Indexed by column. m_uiSkillItem1 holds each column's slot-3 button and m_uiSkillItem2 its
    /// slot-4 button, as UpdateSkill assigns them.
    /// </summary>
    FightHudMainPanelSubSkillItem[] m_uiSkillItem1 = new FightHudMainPanelSubSkillItem[MAX_ROLE_AMOUNT];
    FightHudMainPanelSubSkillItem[] m_uiSkillItem2 = new FightHudMainPanelSubSkillItem[MAX_ROLE_AMOUNT];


    private void Awake()
    {
        m_uiSkillItem1[0] = transform.FindChild("Skill11").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem1[1] = transform.FindChild("Skill21").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem1[2] = transform.FindChild("Skill31").GetComponent<FightHudMainPanelSubSkillItem>();

        m_uiSkillItem2[0] = transform.FindChild("Skill12").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem2[1] = transform.FindChild("Skill22").GetComponent<FightHudMainPanelSubSkillItem>();
        m_uiSkillItem2[2] = transform.FindChild("Skill32").GetComponent<FightHudMainPanelSubSkillItem>();

        EventDispatcher.GameWorld.Regist("fightHudPanelUIClickSkill", OnFighDataUIClickSkill);
        EventDispatcher.GameWorld.Regist("fightDataControlRoleChange", OnFighDataControlRoleChange);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightHudPanelUIClickSkill", OnFighDataUIClickSkill);
        EventDispatcher.GameWorld.UnRegist("fightDataControlRoleChange", OnFighDataControlRoleChange);
    }

    /// <summary>
    /// Ignored while the panel sits at the disabled position or is inactive; otherwise the target
    /// and subtype go on unchanged.
    /// </summary>
    private object OnFighDataUIClickSkill(params object[] objs)
    {
        // 自动战斗时该界面不可用
        if (transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            !gameObject.activeInHierarchy)
        {
            return null;
        }

        long nTargetIDRough = EventDispatcher.GetParamValue<long>(0, objs);
        int eSkillSubType = EventDispatcher.GetParamValue<int>(1, objs);

        CFightStage.singleton.SetControlSkillAttack(nTargetIDRough, eSkillSubType, true);
        return null;
    }
    private object OnFighDataControlRoleChange(params object[] objs)
    {
        UpdateUI();
        return null;
    }
    public void UpdateUI()
    {
        // 自动战斗时该界面不可用
        if (transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD ||
            !gameObject.activeInHierarchy)
        {
            return;
        }

        // Only roles that exist and have life above 0 are counted and placed.
        int nRoleAmount = 0;

        if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0)
            ++nRoleAmount;

        if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0)
            ++nRoleAmount;

        if (CFightRole.controlRole3 != null && CFightRole.controlRole3.life > 0)
            ++nRoleAmount;

        if (nRoleAmount == 3)
        {
            UpdateSkill(1, m_uiSkillItem1[0], m_uiSkillItem2[0], CFightRole.controlRole1);
            UpdateSkill(2, m_uiSkillItem1[1], m_uiSkillItem2[1], CFightRole.controlRole2);
            UpdateSkill(3, m_uiSkillItem1[2], m_uiSkillItem2[2], CFightRole.controlRole3);
        }
        else if (nRoleAmount == 2)
        {
            m_uiSkillItem1[0].bActive = false;
            m_uiSkillItem2[0].bActive = false;
            CFightRole role1 = null;
            CFightRole role2 = null;
            int index1 = 0;
            int index2 = 0;
            // Picks the two living roles in role order. Example: if controlRole2 is dead,
            // controlRole1 goes to column 1 with index 1 and controlRole3 to column 2 with index
            // 3.
            if (CFightRole.controlRole1 == null || CFightRole.controlRole1.life <= 0)
            {
                role1 = CFightRole.controlRole2;
                role2 = CFightRole.controlRole3;
                index1 = 2;
                index2 = 3;
            }
            else if (CFightRole.controlRole2 == null || CFightRole.controlRole2.life <= 0)
            {
                role1 = CFightRole.controlRole1;
                role2 = CFightRole.controlRole3;
                index1 = 1;
                index2 = 3;
            }
            else
            {
                role1 = CFightRole.controlRole1;
                role2 = CFightRole.controlRole2;
                index1 = 1;
                index2 = 2;
            }
            UpdateSkill(index1, m_uiSkillItem1[1], m_uiSkillItem2[1], role1);
            UpdateSkill(index2, m_uiSkillItem1[2], m_uiSkillItem2[2], role2);
        }
        else if (nRoleAmount == 1)
        {
            m_uiSkillItem1[0].bActive = false;
            m_uiSkillItem2[0].bActive = false;
            m_uiSkillItem1[1].bActive = false;
            m_uiSkillItem2[1].bActive = false;
            // The single living role always goes into column 2, keeping its own role index.
            if (CFightRole.controlRole1 != null && CFightRole.controlRole1.life > 0)
            {
                UpdateSkill(1, m_uiSkillItem1[2], m_uiSkillItem2[2], CFightRole.controlRole1);
            }
            else if (CFightRole.controlRole2 != null && CFightRole.controlRole2.life > 0)
            {
                UpdateSkill(2, m_uiSkillItem1[2], m_uiSkillItem2[2], CFightRole.controlRole2);
            }
            else
            {
                UpdateSkill(3, m_uiSkillItem1[2], m_uiSkillItem2[2], CFightRole.controlRole3);
            }
        }
        else
        {
            m_uiSkillItem1[0].bActive = false;
            m_uiSkillItem2[0].bActive = false;
            m_uiSkillItem1[1].bActive = false;
            m_uiSkillItem2[1].bActive = false;
            m_uiSkillItem1[2].bActive = false;
            m_uiSkillItem2[2].bActive = false;
        }
    }

    /// <summary>
    /// Shows both buttons and binds them to the role's third skill and to slot 4 with ID 0 and the
    /// extra flag. The role index passed in keeps the role's identity whatever column it sits in.
    /// If any argument is null, the buttons are left unchanged.
    /// </summary>
    private void UpdateSkill(int nRoleIndex, FightHudMainPanelSubSkillItem skill1, FightHudMainPanelSubSkillItem skill2, CFightRole role)
    {
        if (role == null || skill1 == null || skill2 == null)
        {
            return;
        }
        skill1.bActive = true;
        skill2.bActive = true;
        skill1.UpdateUI(nRoleIndex, role.roleID, 3, role.skillID3);
        skill2.UpdateUI(nRoleIndex, role.roleID, 4, 0, true);
    }
}
