/*
 * Draws the guild war minimap. On load it shows the tip only to corps positions 1 and 2, fills the
 * award value and interval labels for big, mid and tiny towers from config, and writes the
 * player's guild name. It then builds seven tower markers once by cloning a template. Every marker
 * and the player dot are placed with GetPos, which maps world x/z onto the map widget. LateUpdate
 * tracks the controlled role each frame. The tower brief info event refreshes owners and command
 * marks on existing markers, and the scoreboard event refreshes the guild's score and rank.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 攻受防地图
/// </summary>

public class GuildWarSubMapPanel : MonoBehaviour
{
    /// <summary>
    /// World extent per axis that GetPos divides by to normalise a position before scaling it to
    /// the widget size.
    /// </summary>
    private const float MAP_TERRAIN_SIZE_X = 90.0f;          //改为小地图真正的比例
    private const float MAP_TERRAIN_SIZE_Y = 80.0f;

    /// <summary>
    /// Tower ID to marker. UpdateTowersConfig fills it once and returns early when it is non-empty,
    /// so later loads reuse the same markers.
    /// </summary>
    private Dictionary<int, GuildWarSubMapTowerItem> m_dictTowers = new Dictionary<int, GuildWarSubMapTowerItem>();

    private UIWidget  m_widgetMapContent       = null;
    private Transform m_transPlayer            = null;
    private UILabel   m_labelTip               = null;
    private GameObject m_goTowerItem           = null;

    private UILabel m_labelScoreBig            = null;
    private UILabel m_labelSecondBig           = null;
    private UILabel m_labelScorMid             = null;
    private UILabel m_labelSecondMid           = null;
    private UILabel m_labelScoreTiny           = null;
    private UILabel m_labelSecondTiny          = null;
    private UILabel m_labelMyGuild             = null;
    private UILabel m_labelMyScore             = null;
    private UILabel m_labelMyRank              = null;

    //城堡View 视口
    public float m_nScaleX = 0.83f;
    /// <summary>
    /// Extra scale and offset applied after normalisation in GetPos. Being public, they can be
    /// tuned in the Inspector, and they move tower markers and the player dot alike.
    /// </summary>
    public float m_nScaleY = 1.2f;
    public float m_nAddX = -35f;
    public float m_nAddY = -160f;

    private void Awake()
    {
        CreateUI();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_tower_brief_info", OnEventQueryTowerBriefInfo);
        EventDispatcher.GameWorld.Regist("event_query_guild_war_score_board_success", OnEventQueryGuildWarScoreBoard);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_tower_brief_info", OnEventQueryTowerBriefInfo);
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_score_board_success", OnEventQueryGuildWarScoreBoard);
    }

    private void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_labelTip, transform, "LabelTip", false, true);
        Utils.AttachComponentByPath(ref   m_widgetMapContent, transform, "MapContent", false, true);
        Utils.AttachComponentByPath(ref   m_transPlayer, transform, "MapContent/Player", false, true);
        // The player dot and the tower template are parked at the disable position until placed.
        // The template stays there, and only its clones are moved onto the map.
        m_transPlayer.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        Utils.AttachGameObjectByPath(ref   m_goTowerItem, transform, "MapContent/TowerItem", false, true);
        m_goTowerItem.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        Utils.AttachComponentByPath(ref m_labelScoreBig, transform, "LabelScoreBig", false, true);
        Utils.AttachComponentByPath(ref m_labelSecondBig, transform, "LabelScoreBig/LabelSecond", false, true);
        Utils.AttachComponentByPath(ref m_labelScorMid, transform, "LabelScoreMid", false, true);
        Utils.AttachComponentByPath(ref m_labelSecondMid, transform, "LabelScoreMid/LabelSecond", false, true);
        Utils.AttachComponentByPath(ref m_labelScoreTiny, transform, "LabelScoreTiny", false, true);
        Utils.AttachComponentByPath(ref m_labelSecondTiny, transform, "LabelScoreTiny/LabelSecond", false, true);
        Utils.AttachComponentByPath(ref m_labelMyGuild, transform, "LabelMyGuild", false, true);
        Utils.AttachComponentByPath(ref m_labelMyScore, transform, "LabelMyGuild/LabelScore", false, true);
        Utils.AttachComponentByPath(ref m_labelMyRank, transform, "LabelMyGuild/LabelRank", false, true);

        Utils.UIOnClick(gameObject, "BtnClose", OnClickBtnClose, true);
        Utils.UIOnClick(gameObject, "Mask", OnClickBtnClose, true);

        Utils.UIOnClick(gameObject, "MapContent/TextureMap", OnClickMap, true);
    }

    private void LateUpdate()
    {
        if (CSocialRole.controlRole != null && m_transPlayer != null)
        {
            Utils.SetActiveSafety(m_transPlayer, true);
            // World x and z become map x and y. The factor 1000 cancels the 0.001 inside GetPos,
            // so the net scale is unchanged.
            m_transPlayer.localPosition = GetPos(CSocialRole.controlRole.transform.position.x * 1000.0f, CSocialRole.controlRole.transform.position.z * 1000.0f);
        }
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        switch (nPanelID)
        {
            case CUIIDDefine.UI_GUILD_WAR_SUB_MAP_PANEL:
                UpdateUIConfig();
                UpdateMyScore();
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
            case CUIIDDefine.UI_GUILD_WAR_SUB_BATTLE_FIELD_PANEL:
                OnClickBtnClose(null);
                break;
            default:
                break;
        }

        return null;
    }

    private object OnEventQueryTowerBriefInfo(params object[] objs)
    {
        // Refreshes only markers already built; if this arrives before the map panel has loaded,
        // there is nothing to update.
        if (m_dictTowers != null && m_dictTowers.Count > 0)
        {
            foreach (KeyValuePair<int, GuildWarSubMapTowerItem> pair in m_dictTowers)
            {
                if (pair.Value == null)
                {
                    continue;
                }

                // Passes -1 here, whereas the initial build passes the tower ID.
                pair.Value.SetData(CData.guildwar.GetTowerOwnerCorpsID(pair.Key), -1);
                // A tower is marked when it is the current attack or defend command target.
                if (pair.Key == CData.guildwar.nAttackCommandTowerID || pair.Key == CData.guildwar.nDefendCommandTowerID)
                {
                    pair.Value.bMark = true;
                }
                else
                {
                    pair.Value.bMark = false;
                }
            }
        }

        return null;
    }

    private object OnEventQueryGuildWarScoreBoard(params object[] objs)
    {
        UpdateMyScore();

        return null;
    }

    private void UpdateMyScore()
    {
        // Rank 0 leaves the labels untouched. The rank is 1-based, so rank 3 reads scoreboard
        // entry 2.
        if (CData.guildwar.nGuildScoreRank != 0)
        {
            CGuildWarSubScoreData scoreData = CData.guildwar.GetGuildScoreboardData(CData.guildwar.nGuildScoreRank - 1);
            if (scoreData != null)
            {
                m_labelMyScore.text = scoreData.nScore.ToString();
                m_labelMyRank.text = CData.guildwar.nGuildScoreRank.ToString();
            }
        }
    }

    private void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    private void OnClickMap(GameObject go)
    {
        // Broadcasts with -1 as its only argument; this panel stays open.
        EventDispatcher.GameWorld.DispatchEvent("event_guild_war_map_show_command", -1);
    }

    private void UpdateUIConfig()
    {
        int nPosition = CData.corps.GetMyPosition();
        // The tip is shown only to members whose corps position is 1 or 2; everyone else gets
        // alpha 0.
        if (nPosition == 1 || nPosition == 2)
        {
            m_labelTip.alpha = 1.0f;
        }
        else
        {
            m_labelTip.alpha = 0f;
        }

        m_labelScoreBig.text = CConfig.Config.nGuildWarBigTowerAwardValue.ToString();
        m_labelSecondBig.text = CConfig.Config.nGuildWarBigTowerAwardTime.ToString();

        m_labelScorMid.text = CConfig.Config.nGuildWarMidTowerAwardValue.ToString();
        m_labelSecondMid.text = CConfig.Config.nGuildWarMidTowerAwardTime.ToString();

        m_labelScoreTiny.text = CConfig.Config.nGuildWarTinyTowerAwardValue.ToString();
        m_labelSecondTiny.text = CConfig.Config.nGuildWarTinyTowerAwardTime.ToString();

        // The guild name goes through the "common_style_1" format and is then prefixed with an
        // NGUI colour tag.
        m_labelMyGuild.text = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("common_style_1", CData.playerInfo.strCorpName));

        UpdateTowersConfig();
    }

    private void UpdateTowersConfig()
    {
        if (m_dictTowers == null)
        {
            m_dictTowers = new Dictionary<int, GuildWarSubMapTowerItem>();
        }

        // Markers are built only once per panel instance.
        if (m_dictTowers.Count > 0)
        {
            return;
        }

        for (int i = 0; i <= 6; i++)
        {
            // A failed clone, or a clone without the tower item component, skips that ID, so the
            // dictionary can hold fewer than seven entries.
            GameObject go = NGUITools.AddChild(m_widgetMapContent.gameObject, m_goTowerItem);
            if (go == null)
            {
                continue;
            }

            GuildWarSubMapTowerItem item = go.GetComponent<GuildWarSubMapTowerItem>();
            if (item == null)
            {
                continue;
            }

            Vector3 vtPos = CConfig.Config.GetFamilyTowerColliderPos(i);
            item.transform.localPosition = GetPos(vtPos.x * 1000.0f, vtPos.z * 1000.0f);
            // Naming the clone after its tower ID makes each marker identifiable in the hierarchy.
            item.gameObject.name = i.ToString();
            // Unlike the brief info refresh, the initial build passes the real tower ID as the
            // second argument.
            item.SetData(CData.guildwar.GetTowerOwnerCorpsID(i), i);
            if (CData.guildwar.nAttackCommandTowerID == i || CData.guildwar.nDefendCommandTowerID == i)
            {
                item.bMark = true;
            }
            else
            {
                item.bMark = false;
            }

            if (!m_dictTowers.ContainsKey(i))
            {
                m_dictTowers.Add(i, item);
            }
        }
    }

    //计算塔的坐标
    private Vector3 GetPos(float x,float y)
    {
        // Example: with world x 45 passed as 45000 and a widget width of 400, the calculation is
        // 45000 × 0.001 / 90 = 0.5, then 0.5 × 400 × 0.83 = 166, then 166 − 35 = 131. With world z
        // 40 and a height of 300, it is 0.5 × 300 × 1.2 = 180, then 180 − 160 = 20. Z is always 0.
        float m_mapWidth = m_widgetMapContent.width;
        float m_mapHeigth = m_widgetMapContent.height;
        float xScaleRate = (x * 0.001f / MAP_TERRAIN_SIZE_X) * m_mapWidth * m_nScaleX;
        float yScaleRate = (y * 0.001f / MAP_TERRAIN_SIZE_Y) * m_mapHeigth * m_nScaleY;
        return new Vector3(xScaleRate + m_nAddX, yScaleRate + m_nAddY, 0);
    }

    //测试一下城市的位置X,Y
    private void TestCityPos()
    {
        // Re-places every built marker with the current scale and offset, for example after
        // changing them in the Inspector.
        if (m_dictTowers == null || m_dictTowers.Count == 0)
        {
            return;
        }

        for (int i = 0; i <= 6; i++)
        {
            GuildWarSubMapTowerItem item = m_dictTowers[i];
            if (item == null)
            {
                continue;
            }
            Vector3 vtPos = CConfig.Config.GetFamilyTowerColliderPos(i);
            // Uses the same position formula as the initial build.
            item.transform.localPosition = GetPos(vtPos.x * 1000.0f, vtPos.z * 1000.0f);
        }
    }
}
