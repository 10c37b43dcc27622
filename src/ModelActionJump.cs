/// <summary>
/// The module that EventDefine hands the jumps between the HUDs to (JUMP_TO_ACTION_PANEL,
/// "strJumpToPanel"): a daily task's go button sends its require type, and the task data's jump for
/// that type (CTaskData.jumpToActionDic) opens its panel; a type with no jump does nothing.
/// </summary>
public class ModelActionJump : Singleton<ModelActionJump>
{
    public void Init()
    {
        EventDispatcher.GameWorld.Regist(EventDefine.JUMP_TO_ACTION_PANEL, OnJumpToPanel);
    }

    private object OnJumpToPanel(params object[] objs)
    {
        EventDelegate.Callback callback;
        if (CData.taskData.jumpToActionDic.TryGetValue(EventDispatcher.GetParamValue<int>(0, objs), out callback))
        {
            callback();
        }
        return null;
    }
}
