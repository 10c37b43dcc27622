/// <summary>
/// Picture quality setting as CLocalDataManager.GetDefiniton gives it (CStageLightingEffectLoader).
/// </summary>
public static class EQuality
{
	public const CommonDefine.DEFINITION_TYPE High = CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH;
}
