/// <summary>
/// eCityTaskPublishStateType, as its callers use it (CityTaskPublishListItem). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum eCityTaskPublishStateType
{
	PREVIEW = 0,
}
