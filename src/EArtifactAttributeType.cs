/// <summary>
/// EArtifactAttributeType, as its callers use it (ArtifactPanelAttrPageSingleAttribute, ArtifactPanelProgressTipAward, ArtifactPanelAttrPageUpgradeProgress). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EArtifactAttributeType
{
	Integer = 0,
	Float = 1,
	Length = 2,
}
