/// <summary>
/// DataType, as its callers use it (ArtifactPanelArtifactListItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public static class DataType
{
	public const int DT_Percent = 0;
}
