/// <summary>
/// Event names of the activity replies (NetworkMgr, gift code award): the names PlayerOptionPanel
/// registers.
/// </summary>
public class CActionEvent
{
	public class GiftCodeEvent
	{
		public const string strActGiftCodeAwardSuccess = "strActGiftCodeAwardSuccess";
		public const string strActGiftCodeAwardFail = "strActGiftCodeAwardFail";
	}
}
