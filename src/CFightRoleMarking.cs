/*
 * Manages the fight markers: the ring of the controlled role, the enemy ring, the attendant rings
 * and the arrow above the controlled role. The constructor subscribes to the fightDataRoleDie
 * event so a dying role's enemy ring is cleared, and the finalizer unsubscribes. Init creates the
 * marker objects once, only when CData.fight.GetControlRole() is true, and creates the arrow only
 * when a light effect is configured. Every other method null-checks its marker, so calls before
 * Init or without a control role do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class CFightRoleMarking
{
    #region Field
    //主角光圈
    private CFightSelfRoleRound m_roleRound = null;
    //敌人光圈
    private CFightEnemyRoleRound m_enemyRoleRound = null;
    //随从光圈
    private List<CFightRoleAttendantRound> m_roleAttendantList = new List<CFightRoleAttendantRound>();
    //主角上方箭头
    private CFightRoleDirectionArrow m_roleDirectionArrow = null;
    #endregion

    #region Function
    public CFightRoleMarking()
    {
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", OnRoleDeadHandler);
    }

    ~CFightRoleMarking()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", OnRoleDeadHandler);
    }


    //角色死亡事件处理
    object OnRoleDeadHandler(params object[] objs)
    {
        //获得发射死亡事件角色的唯一id
        long roleServerID = EventDispatcher.GetParamValue<long>(0, objs);
        if (m_enemyRoleRound != null)
        {
            m_enemyRoleRound.ClearEnemyRound(roleServerID);
        }
        return null;
    }

    public void Init()
    {
        if (CData.fight.GetControlRole())
        {
            // The null checks make repeated Init calls reuse existing markers instead of creating
            // duplicates.
            if (m_roleRound == null)
            {
                GameObject roundGameObject = new GameObject();
                roundGameObject.name = "roleRound";
                roundGameObject.AddComponent<CFightRoleRoundLoader>().Create();
                m_roleRound = roundGameObject.AddComponent<CFightSelfRoleRound>();
            }
            if (m_enemyRoleRound == null)
            {
                GameObject roundGameObject = new GameObject();
                roundGameObject.name = "enemyRoleRound";
                roundGameObject.AddComponent<CFightEnemyRoleRoundLoader>().Create();
                m_enemyRoleRound = roundGameObject.AddComponent<CFightEnemyRoleRound>();
            }
        }
        //主角上方箭头
        if (CData.fight.GetControlRole())
        {
            if (m_roleDirectionArrow == null)
            {
                int directionArrowEffect = CConfig.Config.GetFightDirectionArrowLightEffect();
                // An effect ID of 0 or less creates no arrow, leaving m_roleDirectionArrow null
                // and all arrow methods as no-ops.
                if (directionArrowEffect > 0)
                {
                    GameObject roleDirectionArrowGameObject = new GameObject();
                    roleDirectionArrowGameObject.name = "roleDirectionArrow";
                    // The arrow is parented under the fight container, unlike the two rings, which
                    // stay at scene root.
                    roleDirectionArrowGameObject.transform.parent = CFightStage.singleton.GetFightContainer().transform;
                    m_roleDirectionArrow = roleDirectionArrowGameObject.AddComponent<CFightRoleDirectionArrow>();
                    roleDirectionArrowGameObject.AddComponent<CStageLightingEffectLoader>().Create(directionArrowEffect, 1.0f, 1.0f, -1);
                }
            }
        }
    }

    //设置主角光圈
    public void SetSelfRoleRound()
    {
        if (m_roleRound != null)
        {
            m_roleRound.Reset();
        }
    }

    //设置随从光圈
    public void SetRoleAttendantRound()
    {
        // Attendant rings are handled only when exactly six slots exist; with any other count the
        // method does nothing.
        if (m_roleAttendantList.Count == 6)
        {
            int i = 0;
            int j = 0;
            // With no controlled role or a dead one, j stays 0 and all six slots are hidden below.
            if (CFightRole.controlRole != null && CFightRole.controlRole.life > 0)
            {
                List<CFightRole> currentRoleAttendantList = CFightStage.singleton.GetRoleAttendant(CFightRole.controlRole.roleID);
                for (i = 0; i < currentRoleAttendantList.Count; i++)
                {
                    // j advances only when a slot is filled, so attendants bind to slots in order;
                    // four attendants bind slots 0-3 and leave j at 4.
                    if (m_roleAttendantList[j] != null)
                    {
                        m_roleAttendantList[j].SetToRole(currentRoleAttendantList[i]);
                        j++;
                    }
                }
            }
            // Slots from j up to 5 have no attendant and are hidden; with four attendants, slots 4
            // and 5 are hidden.
            i = j;
            for (; i < 6; i++)
            {
                //隐藏退下场的伙伴
                if (m_roleAttendantList[i] != null)
                {
                    m_roleAttendantList[i].Hide();
                }
            }
        }
    }

    //设置主角箭头
    public void SetRoleDirectionArrow()
    {
        if (m_roleDirectionArrow != null)
        {
            // Show is distinct from ShowRoleDirectionArrow, which only reactivates the GameObject.
            m_roleDirectionArrow.Show();
        }
    }

    //显示主角箭头
    public void ShowRoleDirectionArrow()
    {
        if (m_roleDirectionArrow != null)
        {
            m_roleDirectionArrow.gameObject.SetActive(true);
        }
    }

    //隐藏主角箭头
    public void HideRoleDirectionArrow()
    {
        if (m_roleDirectionArrow != null)
        {
            m_roleDirectionArrow.gameObject.SetActive(false);
        }
    }

    //设置敌方光圈
    public void SetEnemyRound(CFightRole role)
    {
        if (m_enemyRoleRound != null)
        {
            m_enemyRoleRound.SetEnemyRound(role);
        }
    }

    //清除敌方光圈
    public void ClearEnemyRound()
    {
        if (m_enemyRoleRound != null)
        {
            m_enemyRoleRound.ClearEnemyRound();
        }
    }

    //清除主角光圈
    public void ClearSelfRound()
    {
        if (m_roleRound != null)
        {
            m_roleRound.ClearSelfRound();
        }
    }

    //主角切换
    public void UpdateForChangeControlRole()
    {
        // The self ring, attendant rings and arrow are refreshed together so all markers follow
        // the newly controlled role.
        this.SetSelfRoleRound();
        this.SetRoleAttendantRound();
        this.SetRoleDirectionArrow();
    }
    #endregion
}
