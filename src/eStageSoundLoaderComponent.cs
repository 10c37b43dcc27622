/// <summary>
/// eStageSoundLoaderComponent, as its callers use it (CSocialStageSound). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eStageSoundLoaderComponent
{
	Social_Stage = 0,
}
