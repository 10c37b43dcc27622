/*
 * Shows a single attack or defend order that points at one tower, with a button to walk there. On
 * load, the command mode in CGlobalData picks the view. Mode 1 shows the attack label with the
 * attack command tower's name, and any other value shows the defend label with the defend command
 * tower's name. The chosen tower ID is kept so the Go button can move the role to it. The panel
 * pops itself on a mask click, after a successful Go, or when the battle field panel is shown.
 */
using UnityEngine;

/// <summary>
/// 攻受防指挥
/// </summary>
public class GuildWarSubCommandPanel : MonoBehaviour
{
    private const string SPRITE_ATK = "command_atk";
    private const string SPRITE_DEF = "command_def";

    /// <summary>
    /// Values of CGlobalData.nGuildWarCommandUIModel; only the attack value is tested, so 2 or any
    /// other value gives the defend view.
    /// </summary>
    public const int GUILD_WAR_COMMAND_ATK = 1;
    public const int GUILD_WAR_COMMAND_DEF = 2;

    private UISprite m_spriteTitle             = null;
    private UILabel  m_labelAtk                = null;
    private UILabel  m_labelDef                = null;

    /// <summary>
    /// Stays -1 until UpdateUI runs, which the Go button's range check rejects.
    /// </summary>
    private int m_nTargetTowerID               = -1;

    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_spriteTitle, transform, "SpriteTitle", false, true);
        Utils.AttachComponentByPath(ref m_labelAtk, transform, "LabelAtk", false, true);
        // Labels are hidden through alpha rather than deactivation; UpdateUI sets one of them to
        // 1.
        m_labelAtk.alpha = 0.0f;

        Utils.AttachComponentByPath(ref m_labelDef, transform, "LabelDef", false, true);
        m_labelDef.alpha = 0.0f;

        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose, true);
        Utils.UIOnClick(gameObject, "BtnGo", OnClickBtnGo, true);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nPanelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_SUB_COMMAND_PANEL:
                UpdateUI();
                break;
            default:
                break;
        }

        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nPanelID)
        {
            // Closes itself as soon as the battle field panel is shown.
            case CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL:
                OnClickBtnClose(null);
                break;
            default:
                break;
        }

        return null;
    }

    private void UpdateUI()
    {
        if (CGlobalData.nGuildWarCommandUIModel == GUILD_WAR_COMMAND_ATK)
        {
            m_spriteTitle.spriteName = SPRITE_ATK;
            m_labelAtk.alpha = 1.0f;
            m_labelDef.alpha = 0.0f;
            m_nTargetTowerID = CData.guildwar.nAttackCommandTowerID;
            m_labelAtk.text = CConfig.CString.FormatStr("guild_war_command_attack", CData.guildwar.GetTowerName(m_nTargetTowerID));
        }
        else
        {
            m_spriteTitle.spriteName = SPRITE_DEF;
            m_labelAtk.alpha = 0.0f;
            m_labelDef.alpha = 1.0f;
            m_nTargetTowerID = CData.guildwar.nDefendCommandTowerID;
            m_labelDef.text = CConfig.CString.FormatStr("guild_war_command_defend", CData.guildwar.GetTowerName(m_nTargetTowerID));
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    private void OnClickBtnGo(GameObject go)
    {
        // Only tower IDs 0 through 6 are accepted, the same seven towers the map panel builds.
        // With -1 or 7 the role does not move and the panel stays open.
        if (m_nTargetTowerID >= 0 && m_nTargetTowerID <= 6)
        {
            CSocialStage.singleton.MoveToFamilyTower(m_nTargetTowerID);

            OnClickBtnClose(null);
        }
    }
}
