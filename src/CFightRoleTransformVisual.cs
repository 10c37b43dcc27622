/// <summary>
/// 角色变身外观类
/// </summary>
public class CFightRoleTransformVisual
{
    /// <summary>
    /// 角色
    /// </summary>
    CFightRole m_role;

    /// <summary>
    /// 是否变身
    /// </summary>
    bool m_isTransform = false;

    /// <summary>
    /// 变身持续时间
    /// </summary>
    float m_time = 0.0f;

    /// <summary>
    /// 模型名
    /// </summary>
    int m_roleVisualID = 0;

    /// <summary>
    /// 原始大小
    /// </summary>
    float m_roleScale = 1.0f;

    /// <summary>
    /// 完成的特效 -1没有特效
    /// </summary>
    int m_overEffect = 0;

    /// <summary>
    /// 构造
    /// </summary>
    public CFightRoleTransformVisual()
    {

    }

    /// <summary>
    /// 检查变身时间
    /// </summary>
    public void CheckTransformTime()
    {
        // Polls the absolute end time from TransformVisual and reverts the look once the clock
        // reaches it.
        if (m_isTransform == true)
        {
            if (UnityEngine.Time.time >= m_time)
            {
                SetTransformTimeUp();
            }
        }
    }

    /// <summary>
    /// 变身外观
    /// </summary>
    /// <param name="role"></param>
    public void TransformVisual(CFightRole role, int transformID, float transformScale)
    {
        // A second transform while one is active is ignored so the saved visual and scale are not
        // replaced by transformed ones.
        if (m_isTransform == true)
        {
            return;
        }
        if (role != null && role.life > 0)
        {
            CRoleTransformVisualUnitConfig transformConfig = CConfig.RoleTransformVisual.GetData(transformID);
            if (transformConfig != null)
            {
                m_role = role;

                // nTime is in milliseconds: 5000 ends the transform 5 s from now.
                m_time = UnityEngine.Time.time + (transformConfig.nTime * 0.001f);
                m_overEffect = transformConfig.nOverEffect;

                // Only the visual ID and scale are saved; the role's roleVisualID is not changed,
                // and the new model is loaded directly from transformConfig.nRoleVisual.
                m_roleVisualID = m_role.roleVisualID;
                m_roleScale = m_role.scale;

                m_role.scale = transformScale;

                // Adds another CStageRoleModelLoader component to the role's GameObject, as the
                // revert does too.
                m_role.gameObject.AddComponent<CStageRoleModelLoader>().Create(
                    transformConfig.nRoleVisual,
                    CModelManager.LOW_QUALITY,
                    m_role.layerID,
                    false,
                    true,
                    m_role);

                m_isTransform = true;

                if (CFightRole.controlRole != null)
                {
                    EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleChange", CFightRole.controlRole.roleID);
                }
            }
        }
    }

    /// <summary>
    /// 处理变身外观时间到了
    /// </summary>
    public void SetTransformTimeUp()
    {
        // The flag is cleared even when the role is dead, in which case the transformed model and
        // scale stay on the role.
        m_isTransform = false;

        if (m_role != null && m_role.life > 0)
        {
            // Writing the saved visual ID back also replaces any value assigned to the role while
            // the transform was active.
            m_role.roleVisualID = m_roleVisualID;
            m_role.scale = m_roleScale;

            m_role.gameObject.AddComponent<CStageRoleModelLoader>().Create(
                m_role.roleVisualID,
                CModelManager.LOW_QUALITY,
                m_role.layerID,
                false,
                true,
                m_role);

            // No end effect is shown for an m_overEffect of zero or below, such as -1.
            if (m_overEffect > 0)
            {
                CFightStage.singleton.CreateLightingEffect(
                   m_overEffect,
                   m_role.transform.position,
                   m_role.transform.rotation,
                   m_role.transform,
                   0.1f,
                   1.0f,
                   1.0f);
            }

            if (CFightRole.controlRole != null)
            {
                EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleChange", CFightRole.controlRole.roleID);
            }
        }
    }

    /// <summary>
    /// 处理剧情战斗中角色死亡事件--重置角色死亡数据
    /// </summary>
    public void ResetRoleDeadData()
    {

    }

    /// <summary>
    /// 是否变身
    /// </summary>
    public bool IsTransform()
    {
        // True from a successful TransformVisual until SetTransformTimeUp.
        return m_isTransform;
    }
}
