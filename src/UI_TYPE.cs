using UnityEngine;


public enum UI_TYPE
{
    //不要轻易变换它们的顺序
    UI_TYPE_BACKGROUND = 0,     //存储UI相对于场景不变的窗口
    UI_TYPE_NORMAL,             //存储UI相对于场景可变的窗口
    UI_TYPE_NORMAL_HUD,           //存储跟HpBar相似的窗口
    UI_TYPE_TOP,                //常驻的UI窗口（每个Scene均要附带此类型的UI窗口）
    UI_TYPE_TIP,                //小提示用窗口
    UI_TYPE_NEWBIEGUIDE,        //新手引导用
    UI_TYPE_MODEL,              //模态窗口（可随时覆盖所有窗口和引导在所有UI最上层而遮罩lock触控）
    // Used by CUIManager (depth bands: loading 400000, HUD tips 300000; battle panels share the
    // normal band) and CNewbieGuideManager (pop-ups and message boxes). Not given numbers by the
    // code: they follow the ones above.
    UI_TYPE_BATTLE,
    UI_TYPE_LOADING,
    UI_TYPE_HUD_TIP,
    UI_TYPE_POP,
    UI_TYPE_MSGBOX
}

public enum UI_DEPTH
{
    UI_DEPTH_BACKGROUND     = 1000,     //背景窗口
    UI_DEPTH_NORMAL         = 10000,    //主体窗口
    UI_DEPTH_TOP            = 100000,   //常驻窗口
    UI_DEPTH_TIP            = 200000,   //小提示用窗口
    UI_DEPTH_NEWBIEGUIDE    = 300000,   //引导类型窗口
    UI_DEPTH_MODEL          = 400000    //模态窗口
}

public enum UI_HUD_TOP_PANEL_TYPE
{
    UI_HUD_TOP_PANEL_TYPE_NONE              = 0,    //什么都不做
    UI_HUD_TOP_PANEL_TYPE_SHOW_WITH_NORETURN= 1,    //显示，但不将自身转身
    UI_HUD_TOP_PANEL_TYPE_SHOW_WITH_RETURN  = 2,    //显示且将自身动态转身到与主摄像机一样的方向
};
public enum UI_RECOVER_SCENE_PANEL_TYPE
{
    UI_RECOVER_SCENE_PANEL_TYPE_NONE        = 0,    //什么都不做
    UI_RECOVER_SCENE_PANEL_TYPE_FORCE_SHOW  = 1,    //强制显示
    UI_RECOVER_SCENE_PANEL_TYPE_FORCE_HIDE  = 2,    //强制隐藏
}

public enum UI_HUD_BACKGROUND_PANEL_TYPE
{
    UI_HUD_BACKGROUND_PANEL_TYPE_NONE       = 0,   //什么都不做
    UI_HUD_BACKGROUND_PANEL_TYPE_SHOW       = 1,   //显示
}


public enum QuestStatus
{
    Start,
    Done,
    Fail,
}

public enum NOTIFICATION_TYPE
{
    NOTIFICATION_TYPE_DELAY,
}
