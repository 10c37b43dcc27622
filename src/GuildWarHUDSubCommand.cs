/*
 * Shows attack and defend command buttons for guild-war towers. Both buttons and their hint flags
 * start fully transparent. A command event makes a button and its hint flag visible when the
 * matching tower ID in CData.guildwar is 0 or more, and hides the button when that ID is negative.
 * Clicking a button opens the command panel with 1 for attack or 2 for defend, and clears that
 * button's hint flag whether or not the panel opened.
 */
using UnityEngine;

/// <summary>
/// 城门攻防指令
/// </summary>
public class GuildWarHUDSubCommand : MonoBehaviour
{
    /// <summary>
    /// 显示指令持续时间
    /// </summary>
    private const float SHOW_COMMAND_TIME = 10.0f;

    /// <summary>
    /// 进攻指令组件
    /// </summary>
    private UIWidget m_widgetAtkHint = null;

    /// <summary>
    /// 防守指令组件
    /// </summary>
    private UIWidget m_widgetDefHint = null;

    /// <summary>
    /// 进攻按钮
    /// </summary>
    private UIWidget m_widgetBtnAtk = null;

    /// <summary>
    /// 防守按钮
    /// </summary>
    private UIWidget m_widgetBtnDef = null;

    /// <summary>
    /// 指令宽度，固定
    /// </summary>
    private int m_nWidth = 0;

    // Use this for initialization
    void Awake()
    {
        CreateUI();

        // 攻击指令
        EventDispatcher.GameWorld.Regist("event_guild_war_attack_tower_command", OnEventAttackTowerCommand);

        // 防守指令
        EventDispatcher.GameWorld.Regist("event_guild_war_defend_tower_command", OnEventDefendTowerCommand);
    }

    void OnDestroy()
    {
        // 攻击指令
        EventDispatcher.GameWorld.UnRegist("event_guild_war_attack_tower_command", OnEventAttackTowerCommand);

        // 防守指令
        EventDispatcher.GameWorld.UnRegist("event_guild_war_defend_tower_command", OnEventDefendTowerCommand);
    }

    private void CreateUI()
    {
        // 攻击按钮逻辑
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetBtnAtk, transform, "BtnCommandAtk");
        // Hidden by alpha rather than deactivated; it becomes visible only when an attack command
        // event arrives.
        m_widgetBtnAtk.alpha = 0.0f;

        // 守卫按钮逻辑
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetBtnDef, transform, "BtnCommandDef");
        m_widgetBtnDef.alpha = 0.0f;

        // 攻击指令
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetAtkHint, transform, "BtnCommandAtk/SpriteHint");
        // The hint is the SpriteHint child of the button and has its own alpha, so it can be
        // cleared while the button stays shown.
        m_widgetAtkHint.alpha = 0.0f;

        // 防守指令
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetDefHint, transform, "BtnCommandDef/SpriteHint");
        m_widgetDefHint.alpha = 0.0f;

        // 攻指令
        Utils.UIOnClick(gameObject, "BtnCommandAtk", OnClickBtnAtkCommand);

        // 防守指令
        Utils.UIOnClick(gameObject, "BtnCommandDef", OnClickBtnDefCommand);
    }

    /// <summary>
    /// 攻击指令
    /// </summary>
    private object OnEventAttackTowerCommand(params object[] objs)
    {
        // A negative tower ID means there is no attack command. The button is hidden, and the hint
        // alpha is left as it was.
        if (CData.guildwar.nAttackCommandTowerID >= 0)
        {
            // 显示命令
            m_widgetBtnAtk.alpha = 1.0f;
            // 添加提示小旗子
            m_widgetAtkHint.alpha = 1.0f;
        }
        else
            m_widgetBtnAtk.alpha = 0.0f;

        return null;
    }

    /// <summary>
    /// 防守指令
    /// </summary>
    private object OnEventDefendTowerCommand(params object[] objs)
    {
        // Same rule for defend: an ID of 0 or more shows both the button and the hint, and a
        // negative ID hides only the button.
        if (CData.guildwar.nDefendCommandTowerID >= 0)
        {
            // 显示命令
            m_widgetBtnDef.alpha = 1.0f;
            // 显示提示小旗子
            m_widgetDefHint.alpha = 1.0f;
        }
        else
            m_widgetBtnDef.alpha = 0.0f;

        return null;
    }

    private void OnClickBtnAtkCommand(GameObject go)
    {
        // The panel opens only while a command exists. The hint is cleared in both cases, marking
        // the command as seen.
        if (CData.guildwar.nAttackCommandTowerID >= 0)
            CUIPanelContral.ShowGuildWarCommandPanel(1);

        // 攻击指令清空
        m_widgetAtkHint.alpha = 0.0f;
    }

    private void OnClickBtnDefCommand(GameObject go)
    {
        // Argument 2 selects the defend command, matching 1 for attack above.
        if (CData.guildwar.nDefendCommandTowerID >= 0)
            CUIPanelContral.ShowGuildWarCommandPanel(2);

        // 防守指令清空
        m_widgetDefHint.alpha = 0.0f;
    }
}
