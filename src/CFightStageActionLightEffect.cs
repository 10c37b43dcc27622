/*
 * Creates and tracks light effects triggered by fight actions, keyed by a caller-supplied id and
 * parented under one container. Init makes that container and must run before any creation.
 * CreateLightingEffect places an effect from integer coordinates in thousandths of a unit and a
 * yaw in degrees, and optionally schedules its destruction after a time in milliseconds.
 * CreateRoleLightingEffect resolves a role's position and passes it through CreateLightingEffect.
 * ActionDestroyLightingEffect makes an effect destroy itself, while DestroyActionLightingEffect
 * only drops its dictionary entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightStageActionLightEffect
{
    #region Field
    //容器
    private GameObject m_actionLightEffectContainer = null;
    //特效字典 id为唯一标识
    private Dictionary<int, CFightActionLightingEffect> m_actionLightingEffectList = new Dictionary<int,CFightActionLightingEffect>();
    #endregion

    #region Function
    //初始化特效容器
    public void Init(GameObject fightContainer)
    {
        m_actionLightEffectContainer = new GameObject();
        m_actionLightEffectContainer.name = "actionLightEffectContainer";
        m_actionLightEffectContainer.transform.parent = fightContainer.transform;
    }

    //创建
    public void CreateLightingEffect(int id, int lightingEffectID, int xPos, int yPos, int zPos, int direction, int time)
    {
        //如果以前存在，则直接返回
        if (m_actionLightingEffectList.ContainsKey(id))
        {
            return;
        }
        // An effect ID of 0 or less creates and registers nothing.
        if (lightingEffectID > 0)
        {
            GameObject go = new GameObject();
            go.name = "skill";
            go.transform.parent = m_actionLightEffectContainer.transform;
            // Coordinates arrive in thousandths: xPos 1500 places the effect at x = 1.5.
            go.transform.position = new Vector3((float)xPos * 0.001f, (float)yPos * 0.001f, (float)zPos * 0.001f);
            // direction rotates only around the vertical axis, in degrees.
            go.transform.localEulerAngles = new Vector3(0, direction, 0);
            CFightActionLightingEffect actionLightingEffect = go.AddComponent<CFightActionLightingEffect>();
            actionLightingEffect.id = id;
            m_actionLightingEffectList.Add(id, actionLightingEffect);
            // time is in milliseconds: 2000 schedules destruction after 2.0 seconds, and 0 or less
            // leaves the effect until it is destroyed by id.
            if (time > 0)
            {
                actionLightingEffect.DelayDestroy((float)time * 0.001f);
            }
            go.AddComponent<CStageLightingEffectLoader>().Create(lightingEffectID, 1.0f, 1.0f, -1);
        }
    }

    //角色指定特效
    public void CreateRoleLightingEffect(int id, int lightingEffectID, int isControlRole, int roleIndex, int monsterMarkID, int direction, int time)
    {
        //如果以前存在，则直接返回
        if (m_actionLightingEffectList.ContainsKey(id))
        {
            return;
        }
        if (lightingEffectID > 0)
        {
            // If no role resolves, pos stays at the origin and the effect is still created there.
            Vector3 pos = Vector3.zero;
            //获得角色类型
            if (isControlRole != 0)
            {
                //操作角色
                if (CFightRole.controlRole != null)
                {
                    pos = CFightRole.controlRole.transform.position;
                }
            }
            else
            {
                // roleIndex 1 to 3 selects controlRole1 to controlRole3; other nonzero values
                // resolve no position.
                if (roleIndex != 0)
                {
                    //我方角色
                    if (roleIndex == 1 && CFightRole.controlRole1 != null)
                    {
                        pos = CFightRole.controlRole1.transform.position;
                    }
                    else if (roleIndex == 2 && CFightRole.controlRole2 != null)
                    {
                        pos = CFightRole.controlRole2.transform.position;
                    }
                    else if (roleIndex == 3 && CFightRole.controlRole3 != null)
                    {
                        pos = CFightRole.controlRole3.transform.position;
                    }
                }
                else
                {
                    // The monster lookup is used only when both flags are zero and monsterMarkID
                    // is positive.
                    if (monsterMarkID > 0)
                    {
                        //根据怪物标签id来获得怪物
                        CFightRole monsterRole = CFightStage.singleton.GetMonsterRoleByMarkID(monsterMarkID);
                        if (monsterRole != null)
                        {
                            pos = monsterRole.transform.position;
                        }
                    }
                }
            }
            // The position is converted back to thousandths and truncated, so detail below 0.001
            // is lost.
            CreateLightingEffect(id, lightingEffectID, (int)(pos.x * 1000), (int)(pos.y * 1000), (int)(pos.z * 1000), direction, time);
        }
    }

    //销毁特效
    public void ActionDestroyLightingEffect(int id)
    {
        if (m_actionLightingEffectList.ContainsKey(id))
        {
            // The effect destroys itself here, but its entry stays in the dictionary until
            // DestroyActionLightingEffect removes it.
            m_actionLightingEffectList[id].DestroySelf();
        }
    }

    //移除
    public void DestroyActionLightingEffect(int id)
    {
        if (m_actionLightingEffectList.ContainsKey(id))
        {
            m_actionLightingEffectList.Remove(id);
        }
    }
    #endregion
}
