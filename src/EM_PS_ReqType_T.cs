/// <summary>
/// EM_PS_ReqType_T, as its callers use it (ActionTaskQuestionPanel). The code gives no numbers for these:
/// they are numbered in the order the callers use them.
/// </summary>
public enum EM_PS_ReqType_T
{
	REQ_TYPE_CONTINUE_TALK_COUNT = 0,
}
