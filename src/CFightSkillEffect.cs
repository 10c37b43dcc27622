/// <summary>
/// Skill effect kinds as CFightRole reads them from a skill effect row (CWuSkillEffectUnitConfig:
/// nOperateType, nRangeType, nType). The code gives no numbers: each group is numbered from 1 in
/// the order CFightRole checks it, 0 being a row that sets none.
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

	// nType: skills that move or change the caster
	public const int SKILL_TYPE_CALL = 1;
	public const int SKILL_TYPE_SPRINTING = 2;
	public const int SKILL_TYPE_MOVE_DAMAGE = 3;
	public const int SKILL_TYPE_JUMP = 4;
	public const int SKILL_TYPE_REPEATEDLY_SPRINTING = 5;
	public const int SKILL_TYPE_SHAPESHIFT = 6;
	public const int SKILL_TYPE_TRANSFORM_VISUAL = 7;
	public const int SKILL_TYPE_CONTINUE_RUN = 8;
}
