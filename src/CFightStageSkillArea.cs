/*
 * Spawns skill area objects for skills whose effect config names an area. Init creates the
 * container, which Create uses for areas that stay in place. Areas that follow the attacker or a
 * target are parented to that role instead. After placement and rotation are chosen from
 * nFollowFlag and nSkillRangeType, a CFightSkillArea component receives a fresh id, the attacker,
 * the skill and the config, and is initialized.
 */
using UnityEngine;
//技能区
public class CFightStageSkillArea
{
    #region Const
    //跟随物体标志
    //0：固定位置;1：跟随攻击角色;2：跟随敌人
    public const int FOLLOW_FLAG_ENEMY_TARGET = 0;
    public const int FOLLOW_FLAG_SELF = 1;
    public const int FOLLOW_FLAG_ENEMY = 2;
    #endregion

    #region Field
    //技能区对象
    private GameObject m_skillAreaContainer = null;
    #endregion

    #region Function
    //初始化
    public void Init(GameObject fightContainer)
    {
        m_skillAreaContainer = new GameObject();
        m_skillAreaContainer.name = "skillAreaContainer";
        m_skillAreaContainer.transform.parent = fightContainer.transform;
    }

    public void Create(Vector3 pos, CFightRole attackRole, CFightRole targetRole, CFightSkill skill)
    {
        // Nothing is spawned unless the attacker exists and passes CanBeEnemy, and the skill
        // exists and passes Correct.
        if (attackRole != null
            && attackRole.CanBeEnemy()
            && skill != null
            && skill.Correct())
        {
            CSkillAreaUnitConfig skillAreaCfg = CConfig.SkillArea.GetData(skill.skillEffectCfg.nAreaNo);
            // A skill whose nAreaNo has no config spawns nothing.
            if (skillAreaCfg != null)
            {
                int id = CFightSkillArea.GetID();
                //技能区对象
                GameObject skillArea = new GameObject();
                skillArea.name = "skillArea" + id.ToString();

                if (skillAreaCfg.nFollowFlag == FOLLOW_FLAG_ENEMY_TARGET)
                {
                    // Range types 1 and 3 anchor the area at the attacker's position and ignore
                    // pos; all other types use pos.
                    if (skillAreaCfg.nSkillRangeType == 1
                        || skillAreaCfg.nSkillRangeType == 3)
                    {
                        skillArea.transform.parent = m_skillAreaContainer.transform;
                        skillArea.transform.position = attackRole.transform.position;
                        //技能区与攻击者方向一致
                        skillArea.transform.localEulerAngles = attackRole.transform.localEulerAngles;
                    }
                    else
                    {
                        skillArea.transform.parent = m_skillAreaContainer.transform;
                        skillArea.transform.position = pos;
                        //技能区与攻击者方向一致
                        skillArea.transform.localEulerAngles = attackRole.transform.localEulerAngles;
                    }
                }
                else if (skillAreaCfg.nFollowFlag == FOLLOW_FLAG_SELF)
                {
                    // As a child with zero local position and rotation, the area moves and turns
                    // with the attacker.
                    skillArea.transform.parent = attackRole.transform;
                    skillArea.transform.localPosition = Vector3.zero;
                    //技能区方向和角色位置一致
                    skillArea.transform.localEulerAngles = Vector3.zero;
                    
                }
                else if(skillAreaCfg.nFollowFlag == FOLLOW_FLAG_ENEMY)
                {
                    //敌方
                    if (targetRole != null)
                    {
                        skillArea.transform.parent = targetRole.transform;
                        skillArea.transform.localPosition = Vector3.zero;
                        //技能区方向和角色位置一致
                        skillArea.transform.localEulerAngles = Vector3.zero;
                    }
                    else
                    {
                        // Without a target the area falls back to a fixed spot at pos, facing the
                        // same way as the attacker.
                        skillArea.transform.parent = m_skillAreaContainer.transform;
                        skillArea.transform.position = pos;
                        //技能区方向和角色位置一致
                        skillArea.transform.localEulerAngles = attackRole.transform.localEulerAngles;
                    }
                }
                // For an nFollowFlag other than 0, 1 or 2, no parent or transform is set, yet the
                // component is still added.
                CFightSkillArea area = skillArea.AddComponent<CFightSkillArea>();
                area.id = id;
                area.attackRole = attackRole;
                area.skill = skill;
                area.skillAreaCfg = skillAreaCfg;
                // Init runs last, after the id, attacker, skill and config are assigned.
                area.Init();
            }
        }
    }
    #endregion
}
