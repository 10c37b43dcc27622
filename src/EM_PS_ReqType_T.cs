/// <summary>
/// EM_PS_ReqType_T, as its callers use it (ActionTaskQuestionPanel). The code gives no numbers for these:
/// the question panel runs only for the task the HUD opens it for, an action task whose require type is
/// the question talk (CTaskTemplateConfig.ACTION_TASK_TALK_QUESTION, 302; MainHUDMainPanel.CheckActionTaskNextStep).
/// </summary>
public enum EM_PS_ReqType_T
{
	REQ_TYPE_CONTINUE_TALK_COUNT = 302,
}
