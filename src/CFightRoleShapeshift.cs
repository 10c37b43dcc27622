/// <summary>
/// 角色变身类
/// </summary>
public class CFightRoleShapeshift
{
    /// <summary>
    /// 角色
    /// </summary>
    CFightRole m_role;

    /// <summary>
    /// 是否变身
    /// </summary>
    bool m_isShapeshift = false;

    /// <summary>
    /// 变身持续时间
    /// </summary>
    float m_time = 0.0f;

    /// <summary>
    /// 角色伤害值类型 type 1 法伤 2 物理 3 平衡
    /// </summary>
    int m_roleDamageType = 0;

    /// <summary>
    /// 物理加成系数
    /// </summary>
    float m_physicalScale;

    /// <summary>
    /// 法术加成系数
    /// </summary>
    float m_magicScale;

    /// <summary>
    /// 第一段伤害比例
    /// </summary>
    float m_attackDamageIndex1 = 0.0f;

    /// <summary>
    /// 第二段伤害比例
    /// </summary>
    float m_attackDamageIndex2 = 0.0f;

    /// <summary>
    /// 第三段伤害比例
    /// </summary>
    float m_attackDamageIndex3 = 0.0f;

    /// <summary>
    /// 攻击速度
    /// </summary>
    float m_attackSpeed = 0.0f;

    /// <summary>
    /// 移动速度
    /// </summary>
    int m_moveSpeed = 0;

    /// <summary>
    /// 攻击范围类型
    /// </summary>
    int m_attackRangeType = 0;

    /// <summary>
    /// 攻击范围
    /// </summary>
    float m_attackRange = 0.0f;

    /// <summary>
    /// 技能1
    /// </summary>
    int m_skillID1 = 0;

    /// <summary>
    /// 技能2
    /// </summary>
    int m_skillID2 = 0;

    /// <summary>
    /// 技能3
    /// </summary>
    int m_skillID3 = 0;

    /// <summary>
    /// 领域技能1
    /// </summary>
    int m_ambitSkillID1 = 0;

    /// <summary>
    /// 领域技能2
    /// </summary>
    int m_ambitSkillID2 = 0;

    /// <summary>
    /// 领域技能3
    /// </summary>
    int m_ambitSkillID3 = 0;

    /// <summary>
    /// 是否3段连击
    /// </summary>
    int m_comboFlag = 0;

    /// <summary>
    /// 模型名
    /// </summary>
    int m_roleVisualID = 0;

    /// <summary>
    /// 动作时间
    /// </summary>
    int m_saveRoleMotionTimeID = 0;

    /// <summary>
    /// 攻击音效
    /// </summary>
    int m_roleAttackSoundID = 0;

    /// <summary>
    /// 攻击特效
    /// </summary>
    int m_roleAttackEffectID = 0;

    /// <summary>
    /// 普攻特效
    /// </summary>
    int m_saveRoleVisualEffectID = 0;

    /// <summary>
    /// AI类型
    /// </summary>
    int m_saveSkillOrderID = 0;

    /// <summary>
    /// 原始大小
    /// </summary>
    float m_roleScale = 1.0f;

    /// <summary>
    /// 1.0技能施法前摇时间
    /// </summary>
    float m_skillCastTime1 = 0.0f;

    /// <summary>
    /// 2.0技能施法前摇时间
    /// </summary>
    float m_skillCastTime2 = 0.0f;

    /// <summary>
    /// 3.0技能施法前摇时间
    /// </summary>
    float m_skillCastTime3 = 0.0f;

    /// <summary>
    /// 完成的特效 -1没有特效
    /// </summary>
    int m_overEffect = 0;

    /// <summary>
    /// 构造
    /// </summary>
    public CFightRoleShapeshift()
    {

    }

    /// <summary>
    /// 检查变身时间
    /// </summary>
    public void CheckShapeshiftTime()
    {
        // Compares the clock with the absolute end time set by Shapeshife and restores the role
        // once it is reached; nothing happens while no shapeshift is active.
        if (m_isShapeshift == true)
        {
            if (UnityEngine.Time.time >= m_time)
            {
                SetShapeshiftTimeUp();
            }
        }
    }

    /// <summary>
    /// 变身
    /// </summary>
    /// <param name="role"></param>
    public void Shapeshife(CFightRole role, int shapeshiftID, float shapeshifeScale)
    {
        // A second shapeshift while one is active is ignored; letting it through would overwrite
        // the saved originals with already shapeshifted values.
        if (m_isShapeshift == true)
        {
            return;
        }
        // Null or dead roles and unknown shapeshiftIDs are ignored, and m_role is only replaced
        // once a config is found.
        if (role != null && role.life > 0)
        {
            CRoleShapeshiftUnitConfig shapeshiftConfig = CConfig.RoleShapeshift.GetData(shapeshiftID);
            if (shapeshiftConfig != null)
            {
                m_role = role;

                // nTime is in milliseconds: 8000 ends the shapeshift 8 s from now.
                m_time = UnityEngine.Time.time + (shapeshiftConfig.nTime * 0.001f);
                m_overEffect = shapeshiftConfig.nOverEffect;

                // Cast times of skill slots 1 to 3 are saved here and written back on expiry after
                // SetInitData has run.
                m_skillCastTime1 = m_role.roleSkill.GetSkillCastTime(1);
                m_skillCastTime2 = m_role.roleSkill.GetSkillCastTime(2);
                m_skillCastTime3 = m_role.roleSkill.GetSkillCastTime(3);

                // Every role field below is copied before being overwritten; these fields are the
                // only record used to restore the role in SetShapeshiftTimeUp and
                // ResetRoleDeadData.
                m_roleDamageType = m_role.roleDamageType;
                m_physicalScale = m_role.physicalScale;
                m_magicScale = m_role.magicScale;
                m_attackDamageIndex1 = m_role.attackDamageIndex1;
                m_attackDamageIndex2 = m_role.attackDamageIndex2;
                m_attackDamageIndex3 = m_role.attackDamageIndex3;
                m_attackSpeed = m_role.attackSpeed;
                m_moveSpeed = m_role.moveSpeed;
                m_attackRangeType = m_role.attackRangeType;
                m_attackRange = m_role.attackRange;
                m_skillID1 = m_role.skillID1;
                m_skillID2 = m_role.skillID2;
                m_skillID3 = m_role.skillID3;
                m_ambitSkillID1 = m_role.ambitSkillID1;
                m_ambitSkillID2 = m_role.ambitSkillID2;
                m_ambitSkillID3 = m_role.ambitSkillID3;
                m_comboFlag = m_role.comboFlag;
                m_roleVisualID = m_role.roleVisualID;
                m_saveRoleMotionTimeID = m_role.roleMotionTimeID;
                m_roleAttackSoundID = m_role.roleAttackSoundID;
                m_roleAttackEffectID = m_role.roleAttackEffectID;
                m_saveRoleVisualEffectID = m_role.roleVisualEffectID;
                m_saveSkillOrderID = m_role.skillOrderID;
                // m_roleScale is the size before the shapeshift and becomes the role's scale again
                // on restore.
                m_roleScale = m_role.scale;

                m_role.roleDamageType = shapeshiftConfig.nDamageType;
                // Transfer and step factors are stored in thousandths, so 1500 becomes 1.5; attack
                // speed and move speed are copied without scaling.
                m_role.physicalScale = shapeshiftConfig.nAttackTranferFactor * 0.001f;
                m_role.magicScale = shapeshiftConfig.nIntelligenceTranferFactor * 0.001f;
                m_role.attackDamageIndex1 = shapeshiftConfig.nAttackStepFactor1 * 0.001f;
                m_role.attackDamageIndex2 = shapeshiftConfig.nAttackStepFactor2 * 0.001f;
                m_role.attackDamageIndex3 = shapeshiftConfig.nAttackStepFactor3 * 0.001f;
                m_role.attackSpeed = shapeshiftConfig.nAttackSpeed;
                m_role.moveSpeed = shapeshiftConfig.nMoveSpeed;
                m_role.attackRangeType = shapeshiftConfig.nRangeFlag;
                // Attack distance is also scaled by 0.001, so 3000 gives a range of 3.0.
                m_role.attackRange = shapeshiftConfig.nAttackDistance * 0.001f;
                m_role.skillID1 = shapeshiftConfig.nWuSkill1;
                m_role.skillID2 = shapeshiftConfig.nWuSkill2;
                m_role.skillID3 = shapeshiftConfig.nWuSkill3;
                // Ambit skill IDs are overwritten too; their originals are saved above for
                // restore on expiry.
                m_role.ambitSkillID1 = shapeshiftConfig.nWuSkill1;
                // Only ambit slots 1 to 3 are replaced and saved; ambitSkillID4 keeps its value
                // throughout.
                m_role.ambitSkillID2 = shapeshiftConfig.nWuSkill2;
                m_role.ambitSkillID3 = shapeshiftConfig.nWuSkill3;
                m_role.comboFlag = shapeshiftConfig.nThreeAttackFlag;
                m_role.roleVisualID = shapeshiftConfig.nRoleVisual;
                m_role.roleMotionTimeID = shapeshiftConfig.nRoleMotionTime;
                m_role.roleAttackSoundID = shapeshiftConfig.nRoleAttackSound;
                m_role.roleAttackEffectID = shapeshiftConfig.nRoleAttackEffect;
                m_role.roleVisualEffectID = shapeshiftConfig.nRoleVisualEffect;
                m_role.skillOrderID = shapeshiftConfig.nAIID;
                // The new scale comes from the caller's shapeshifeScale, not from the config.
                m_role.scale = shapeshifeScale;

                // SetInitData runs only after every field has been replaced, so it sees the
                // complete shapeshift set.
                m_role.SetInitData();

                // Each shapeshift and each expiry adds another CStageRoleModelLoader component to
                // the role's GameObject, loading the model for the now-current roleVisualID.
                m_role.gameObject.AddComponent<CStageRoleModelLoader>().Create(
                    m_role.roleVisualID,
                    CModelManager.LOW_QUALITY,
                    m_role.layerID,
                    false,
                    true,
                    m_role);

                // The flag is raised only after the swap succeeds, so a missing config leaves the
                // shapeshift inactive and CheckShapeshiftTime idle.
                m_isShapeshift = true;

                if (CFightRole.controlRole != null)
                {
                    // The event carries the controlled role's id and is sent whenever a controlled
                    // role exists, whether or not it is the one that changed.
                    EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleChange", CFightRole.controlRole.roleID);
                }
            }
        }
    }

    /// <summary>
    /// 处理变身时间到了
    /// </summary>
    public void SetShapeshiftTimeUp()
    {
        // The flag is cleared first and unconditionally; if the role died meanwhile nothing is
        // restored here and its fields stay shapeshifted until ResetRoleDeadData is called.
        m_isShapeshift = false;

        // Restoring needs a living role; m_role is null if no shapeshift ever began.
        if (m_role != null && m_role.life > 0)
        {
            m_role.roleDamageType = m_roleDamageType;
            m_role.physicalScale = m_physicalScale;
            m_role.magicScale = m_magicScale;
            m_role.attackDamageIndex1 = m_attackDamageIndex1;
            m_role.attackDamageIndex2 = m_attackDamageIndex2;
            m_role.attackDamageIndex3 = m_attackDamageIndex3;
            m_role.attackSpeed = m_attackSpeed;
            m_role.moveSpeed = m_moveSpeed;
            m_role.attackRangeType = m_attackRangeType;
            m_role.attackRange = m_attackRange;
            m_role.skillID1 = m_skillID1;
            m_role.skillID2 = m_skillID2;
            m_role.skillID3 = m_skillID3;
            m_role.comboFlag = m_comboFlag;
            m_role.roleVisualID = m_roleVisualID;
            m_role.roleMotionTimeID = m_saveRoleMotionTimeID;
            m_role.roleAttackSoundID = m_roleAttackSoundID;
            m_role.roleAttackEffectID = m_roleAttackEffectID;
            m_role.roleVisualEffectID = m_saveRoleVisualEffectID;
            m_role.skillOrderID = m_saveSkillOrderID;
            m_role.scale = m_roleScale;
            // The three ambit slot IDs are restored last among the fields, before SetInitData
            // runs.
            m_role.ambitSkillID1 = m_ambitSkillID1;
            m_role.ambitSkillID2 = m_ambitSkillID2;
            m_role.ambitSkillID3 = m_ambitSkillID3;

            // SetInitData sees the restored fields, and the saved cast times are written after it,
            // so they are the last values set.
            m_role.SetInitData();

            m_role.roleSkill.SetSkillCastTime(1, m_skillCastTime1);
            m_role.roleSkill.SetSkillCastTime(2, m_skillCastTime2);
            m_role.roleSkill.SetSkillCastTime(3, m_skillCastTime3);

            // The model is reloaded from the restored roleVisualID.
            m_role.gameObject.AddComponent<CStageRoleModelLoader>().Create(
                m_role.roleVisualID,
                CModelManager.LOW_QUALITY,
                m_role.layerID,
                false,
                true,
                m_role);

            // An m_overEffect of zero or below, including -1, shows no end effect.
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
                // Dispatched after the restore and end effect, again with the controlled role's
                // id.
                EventDispatcher.GameWorld.DispatchEvent("fightDataControlRoleChange", CFightRole.controlRole.roleID);
            }
        }
    }

    /// <summary>
    /// 处理剧情战斗中角色死亡事件--重置角色死亡数据
    /// </summary>
    public void ResetRoleDeadData()
    {
        // Writes the saved fields back without checking life or the shapeshift flag, without
        // reloading the model or cast times, and without clearing m_isShapeshift; if no shapeshift
        // ever started m_role is null and nothing happens, and after a normal expiry it rewrites
        // the same saved values.
        if (m_role != null)
        {
            m_role.roleDamageType = m_roleDamageType;
            m_role.physicalScale = m_physicalScale;
            m_role.magicScale = m_magicScale;
            m_role.attackDamageIndex1 = m_attackDamageIndex1;
            m_role.attackDamageIndex2 = m_attackDamageIndex2;
            m_role.attackDamageIndex3 = m_attackDamageIndex3;
            m_role.attackSpeed = m_attackSpeed;
            m_role.moveSpeed = m_moveSpeed;
            m_role.attackRangeType = m_attackRangeType;
            m_role.attackRange = m_attackRange;
            m_role.skillID1 = m_skillID1;
            m_role.skillID2 = m_skillID2;
            m_role.skillID3 = m_skillID3;
            m_role.comboFlag = m_comboFlag;
            m_role.roleVisualID = m_roleVisualID;
            m_role.roleMotionTimeID = m_saveRoleMotionTimeID;
            m_role.roleAttackSoundID = m_roleAttackSoundID;
            m_role.roleAttackEffectID = m_roleAttackEffectID;
            m_role.roleVisualEffectID = m_saveRoleVisualEffectID;
            m_role.skillOrderID = m_saveSkillOrderID;
            m_role.scale = m_roleScale;
            m_role.ambitSkillID1 = m_ambitSkillID1;
            m_role.ambitSkillID2 = m_ambitSkillID2;
            m_role.ambitSkillID3 = m_ambitSkillID3;
        }
    }

    /// <summary>
    /// 是否变身
    /// </summary>
    public bool IsShapeshift()
    {
        // Reads true from a successful Shapeshife until SetShapeshiftTimeUp.
        return m_isShapeshift;
    }
}
