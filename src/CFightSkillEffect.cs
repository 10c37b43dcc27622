/// <summary>
/// Skill effect kinds as CFightRole reads them from a skill effect row (CWuSkillEffectUnitConfig:
/// nOperateType, nRangeType, nType). The code gives no numbers for the first two: each is numbered
/// from 1 in the order CFightRole checks it, 0 being a row that sets none.
/// </summary>
public static class CFightSkillEffect
{
	// nOperateType: how the target is chosen
	public const int OPERATE_SELECT_TYPE_FREE = 1;
	public const int OPERATE_SELECT_TYPE_ROLE = 2;
	public const int OPERATE_SELECT_TYPE_CHAIN_ROLE = 3;

	// nRangeType: the shape of the hit area
	public const int RANGE_TYPE_SELF_LINE = 1;
	public const int RANGE_TYPE_DRAW_LINE = 2;
	public const int RANGE_TYPE_THROW_LINE = 3;
	public const int RANGE_TYPE_SELF_SECTOR = 4;
	public const int RANGE_TYPE_THROW_SECTOR = 5;
	public const int RANGE_TYPE_SELF_ROUND = 6;
	public const int RANGE_TYPE_THROW_ROUND = 7;

	// nType: skills that move or change the caster, as CFightRoleSkill numbers them
	public const int SKILL_TYPE_CALL = CFightRoleSkill.SKILL_TYPE_CALL;
	public const int SKILL_TYPE_SPRINTING = CFightRoleSkill.SKILL_TYPE_RUSH;
	public const int SKILL_TYPE_MOVE_DAMAGE = CFightRoleSkill.SKILL_TYPE_MOVE_DAMAGE;
	public const int SKILL_TYPE_JUMP = CFightRoleSkill.SKILL_TYPE_JUMP;
	public const int SKILL_TYPE_REPEATEDLY_SPRINTING = CFightRoleSkill.SKILL_TYPE_REPEATEDLY_RUSH;
	public const int SKILL_TYPE_SHAPESHIFT = CFightRoleSkill.SKILL_SHAPESHIFT;
	public const int SKILL_TYPE_TRANSFORM_VISUAL = CFightRoleSkill.SKILL_TRANSFORM_VISUAL;
	public const int SKILL_TYPE_CONTINUE_RUN = CFightRoleSkill.SKILL_CONTINUE_NO_ATTACK;
}
