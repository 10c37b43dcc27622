/*
 * Chooses and drives the HUD life bar for one fight role. UpdateLife sorts the role into a display
 * type, hides every sub-panel, shifts all child widget depths, then shows and fills the sub-panel
 * for that type. Later LifeChange and RoleDie calls go to the same sub-panel by the stored type,
 * and LifeChange looks the role up again by the stored role ID. Boss roles also get the normal bar
 * next to whichever panel their type selects. UpdateLife must run first, because it sets the role
 * ID, type and depth base that the other calls rely on.
 */
using UnityEngine;

/// <summary>
/// 故事线 - 人物血条UI
/// 包括 boss血条UI，NPC血条UI
/// </summary>
public class FightHudMainPanelSubLifeRole : MonoBehaviour 
{
    /// <summary>
    /// 怪物特殊标志
    /// </summary>
    private const int SHOW_BOSS_LIFE_FLAG = 1; //显示boss血条

    /// <summary>
    /// 人物血条显示的类型
    /// </summary>
    public enum LIFE_ROLE_TYPE
    {
        LIFE_ROLE_TYPE_NORMAL = 0,                                  //怪物
        LIFE_ROLE_TYPE_BOSS = 1,                                    //Boss
        LIFE_ROLE_TYPE_ARMY = 2,                                    //军队
        LIFE_ROLE_TYPE_DEFENCE_NPC = 3,                             //防守npc	
        LIFE_ROLE_TYPE_PURSUIT = 4,                                 //追捕npc
        LIFE_ROLE_TYPE_SINGLE_ARMY = 5,                             //单位个体战斗npc类型
        LIFE_ROLE_TYPE_RESCUE_NPC = 6,                              //救援npc类型
        LIFE_ROLE_TYPE_ESCORT = 7,                                  //护送npc类型
    };

    private FightHudMainPanelSubLifeRoleNormal m_uiSubNormal;               //普通血条UI部分脚本
    private FightHudMainPanelSubLifeRoleBoss m_uiSubBoss;                   //boos血条UI部分脚本
    private FightHudMainPanelSubLifeRoleDefenceNPC m_uiSubDefenceNPC;       //防守NPC窗口	
    private FightHudMainPanelSubLifeRoleRescueNPC m_uiSubRescueNPC;         //救援NPC窗口	

    /// <summary>
    /// Set only by UpdateLife and read by every routing method, so RoleDie and LifeChange follow
    /// whichever panel the last UpdateLife chose.
    /// </summary>
    private LIFE_ROLE_TYPE m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_NORMAL;          //人物状态

    private long m_nRoleID = 0;           //对应的roleid
    /// <summary>
    /// Depth offset already added to every child widget; UpdateLife applies only the change from
    /// this value.
    /// </summary>
    private int m_nDepthBase = 0;         //深度 悬浮的血条深度要增加这个值

    /// <summary>
    /// 加载组件
    /// </summary>
    private void Awake()
    {
        AttachUI();
    }

    /// <summary>
    /// 绑定组件
    /// </summary>
    private void AttachUI()
    {
        // Each sub-panel is found by a child path under this transform, so these four paths must
        // match the prefab hierarchy.
        Utils.AttachComponentByPath<FightHudMainPanelSubLifeRoleNormal>(ref m_uiSubNormal, transform, "NormalProLife");
        Utils.AttachComponentByPath<FightHudMainPanelSubLifeRoleBoss>(ref m_uiSubBoss, transform, "BossProLife");
        Utils.AttachComponentByPath<FightHudMainPanelSubLifeRoleDefenceNPC>(ref m_uiSubDefenceNPC, transform, "DefenceNPC");
        Utils.AttachComponentByPath<FightHudMainPanelSubLifeRoleRescueNPC>(ref m_uiSubRescueNPC, transform, "RescueNPC");
    }

    public long GetRoleID()
    {
        return m_nRoleID;
    }

    public LIFE_ROLE_TYPE GetLifeRoleType()
    {
        return m_nLifeRoleType;
    }

    public bool IsNormalLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_NORMAL);
    }

    public bool IsBossLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_BOSS);
    }

    public bool IsArmyLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_ARMY);
    }

    public bool IsDefenceNPCLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_DEFENCE_NPC);
    }

    public bool IsPursuitLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_PURSUIT);
    }

    public bool IsSingleArmy()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_SINGLE_ARMY);
    }

    public bool IsRescueNPCLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_RESCUE_NPC);
    }

    public bool IsEscortNPCLife()
    {
        return (m_nLifeRoleType == LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_ESCORT);
    }

    /// <summary>
    /// 人物死亡
    /// </summary>
    public void RoleDie()
    {
        // Escort roles reuse the rescue-NPC panel; the normal-type bar gets no death call here.
        if (IsBossLife())
        {
            m_uiSubBoss.Die();
        }
        else if (IsDefenceNPCLife())
        {
            m_uiSubDefenceNPC.Die();
        }
        else if(IsRescueNPCLife())
        {
            m_uiSubRescueNPC.Die();
        }
        else if (IsEscortNPCLife())
        {
            m_uiSubRescueNPC.Die();
        }
    }

    /// <summary>
    /// 更新怪物血条 
    /// </summary>
    public void UpdateLife(int nDepth, CFightRole role)
    {    
        if (null == role)
        {
            return;
        }

        m_nRoleID = role.roleID;
        // Binds the sub-panels here as well, because Unity runs Awake only once the object is
        // first active, and this method can be called before that.
        AttachUI();

        // All four panels are hidden before the activity check, so an inactive HUD leaves every
        // bar hidden and keeps the previous type.
        Utils.SetActiveSafety(m_uiSubNormal, false);
        Utils.SetActiveSafety(m_uiSubBoss, false);
        Utils.SetActiveSafety(m_uiSubDefenceNPC, false);
        Utils.SetActiveSafety(m_uiSubRescueNPC, false);

        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_NORMAL;

        // The order of checks settles overlaps: a boss with showLifeFlag 1 takes the boss type
        // over any ability, while a boss with another flag falls through to the ability checks,
        // e.g. a guard-ability boss with flag 0 becomes DEFENCE_NPC.
        if (role.roleType == CFightRole.ROLE_TYPE_BOSS && role.showLifeFlag == SHOW_BOSS_LIFE_FLAG) //boss类型显示 boss血条
        {
            m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_BOSS;
        }
        else if (role.roleAbility == CFightRole.ROLE_ABILITY_TYPE_GUARD)
        {
            m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_DEFENCE_NPC;
        }
        else if (role.roleAbility == CFightRole.ROLE_ABILITY_TYPE_RESCUE_NPC)
        {
            m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_RESCUE_NPC;
        }
        else if (role.roleAbility == CFightRole.ROLE_ABILITY_TYPE_ESCORT)
        {
            m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_ESCORT;
        }      
        else
        {
            m_nLifeRoleType = LIFE_ROLE_TYPE.LIFE_ROLE_TYPE_NORMAL;
        }

        // Example: a first call with nDepth 10 adds 10 to every widget and stores 10; a later call
        // with 15 adds only 5.
        int nDepthDelta = nDepth - m_nDepthBase;
        m_nDepthBase = nDepth;
        // The true argument includes inactive children, so hidden sub-panels are shifted too and
        // stay in step when they are shown later.
        UIWidget[] widgets = gameObject.GetComponentsInChildren<UIWidget>(true);
        foreach (UIWidget wdiget in widgets)
        {
            // Only the difference from the previous base is applied, so repeated calls keep the
            // widgets at their original depth plus nDepth.
            wdiget.depth += nDepthDelta;
        }

        if (IsBossLife())
        {
            Utils.SetActiveSafety(m_uiSubBoss, true);
            m_uiSubBoss.UpdateLife(role);
        }
        else if (IsDefenceNPCLife())
        {
            Utils.SetActiveSafety(m_uiSubDefenceNPC, true);
            m_uiSubDefenceNPC.UpdateLife(role);
        }
        else if (IsRescueNPCLife())
        {
            Utils.SetActiveSafety(m_uiSubRescueNPC, true);
            m_uiSubRescueNPC.UpdateLife(role);
        }
        else if (IsEscortNPCLife())
        {
            Utils.SetActiveSafety(m_uiSubRescueNPC, true);
            m_uiSubRescueNPC.UpdateLife(role);
        }
        else
        {
            Utils.SetActiveSafety(m_uiSubNormal, true);
            m_uiSubNormal.UpdateLife(role);
        }

        //boss 模式下小怪也要和boss 显示法
        if (role.roleType == CFightRole.ROLE_TYPE_BOSS)
        {
            // For a boss role the normal bar is shown as well; when the boss panel was not chosen
            // (flag not 1), this repeats the update already done by the else branch.
            Utils.SetActiveSafety(m_uiSubNormal, true);
            m_uiSubNormal.UpdateLife(role);
        }
    }

    /// <summary>
    /// 更新单位战斗中 个人血条
    /// </summary>
    public void UpdateLifeSingeleArmy(int nDepth, CFightRole role)
    {
        if (null == role)
        {
            return;
        } 
    }

    /// <summary>
    /// 怪物血量改变
    /// </summary>
    public void LifeChange(int nLifeType, int nValue)
    {
        // Changes that arrive while the HUD is inactive are not animated; the next UpdateLife sets
        // the bar from the role's current life.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        // The role is fetched again by the ID stored in UpdateLife; if it is no longer on the
        // stage, nothing is updated.
        CFightRole flightRole = CFightStage.singleton.GetRole(m_nRoleID);
        if (null == flightRole)
        {
            return;
        }

        if (IsBossLife())
        {
            m_uiSubBoss.LifeChange(nLifeType, nValue);
        }
        else if (IsDefenceNPCLife())
        {
            m_uiSubDefenceNPC.LifeChange(nLifeType, nValue);
        }
        else if (IsRescueNPCLife())
        {
            m_uiSubRescueNPC.LifeChange(nLifeType, nValue);
        }
        else if (IsEscortNPCLife())
        {
            m_uiSubRescueNPC.LifeChange(nLifeType, nValue);
        }
        else
        {
            m_uiSubNormal.LifeChange(nLifeType, nValue);
        }

        //boss 模式下小怪也要和boss 显示法
        if (flightRole.roleType == CFightRole.ROLE_TYPE_BOSS)
        {
            // Mirrors UpdateLife: boss roles also feed the normal bar, so a boss that shows the
            // boss panel updates two bars.
            m_uiSubNormal.LifeChange(nLifeType, nValue);
        }
    }

    /// <summary>
    /// 更新军队数量
    /// </summary>
    public void UpdateArmyAmount()
    {
        
    }
}
