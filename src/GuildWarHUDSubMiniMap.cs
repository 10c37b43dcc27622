/*
 * Runs the guild-war minimap. Each LateUpdate it converts the controlled role's world X and Z into
 * map coordinates with GetPos and scrolls the map texture by the negated result. When the HUD
 * load-complete event fires, it fades in and, only on the first call, clones seven tower markers
 * keyed 0 to 6 at configured positions and sets the tip and castle-name labels. Each tower brief
 * info reply then updates every marker with the ID of the corps that owns that tower. Clicking
 * anywhere on it opens the full guild-war map panel.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 地图导航
/// </summary>
public class GuildWarHUDSubMiniMap : MonoBehaviour
{
    /// <summary>
    /// X轴地图数值
    /// </summary>
    private const float MAP_TERRAIN_SIZE_X = 90.0f;

    /// <summary>
    /// Y轴地图数值
    /// </summary>
    private const float MAP_TERRAIN_SIZE_Y = 80.0f;

    /// <summary>
    /// x . y 坐标系转化比例
    /// </summary>
    private const float m_nScaleX = 0.83f;
    /// <summary>
    /// Extra stretch applied to Y after normalising, compared with 0.83 for X.
    /// </summary>
    private const float m_nScaleY = 1.2f;

    /// <summary>
    /// 修正值 X Y 轴
    /// </summary>
    private const float m_nAddX = -35.0f;
    /// <summary>
    /// Offsets added after scaling, in widget units.
    /// </summary>
    private const float m_nAddY = -160.0f;

    /// <summary>
    /// 通过文件中心点做一个动画平滑
    /// </summary>
    private UIWidget m_widget = null;

    /// <summary>
    /// 玩家UI
    /// </summary>
    private GameObject m_goPlayer = null;

    /// <summary>
    /// 城门UI
    /// </summary>
    private GameObject m_goTower = null;

    /// <summary>
    /// 整张地图组件
    /// </summary>
    private UIWidget m_widgetMap = null;

    /// <summary>
    /// 地图组件
    /// </summary>
    private Transform m_transMap = null;

    /// <summary>
    /// 提示文字Label
    /// </summary>
    private UILabel m_labelTip = null;

    /// <summary>
    /// 据点提示Label
    /// </summary>
    private UILabel m_labelMap = null;

    /// <summary>
    /// 存储小地图对应的塔
    /// </summary>
    private Dictionary<int, GuildWarHUDSubMiniMapSubTower> m_dictTowers = new Dictionary<int, GuildWarHUDSubMiniMapSubTower>();

    // Use this for initialization
    void Awake()
    {
        CreateUI();

        // 加载UI完成
        EventDispatcher.GameWorld.Regist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);

        // 获取数据的返回信息
        EventDispatcher.GameWorld.Regist("event_query_guild_war_tower_brief_info", OnEventQueryTowerBriefInfo);
    }

    void OnDestroy()
    {
        // 加载UI完成
        EventDispatcher.GameWorld.UnRegist("event_load_complete_guild_war_hud_main_panel_ui", OnLoadUICompleteEvent);

        // 获取数据的返回信息
        EventDispatcher.GameWorld.UnRegist("event_query_guild_war_tower_brief_info", OnEventQueryTowerBriefInfo);
    }

    private void CreateUI()
    {
        // 获取中心点组件
        Utils.AttachComponentByPath<UIWidget>(ref m_widget, transform, null);

        // 获取玩家组件
        Utils.AttachGameObjectByPath(ref m_goPlayer, transform, "MiniMapPanel/Player");

        // 获取城门组件
        Utils.AttachGameObjectByPath(ref m_goTower, transform, "MiniMapPanel/TextureMap/TowerItem");
        // The template marker is moved to the panel-disable position, and each clone placed in
        // UpdateUIConfig is given its own position.
        m_goTower.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        // 获取地图组件
        Utils.AttachComponentByPath<UIWidget>(ref m_widgetMap, transform, "MiniMapPanel/TextureMap");
        Utils.AttachComponentByPath<Transform>(ref m_transMap, transform, "MiniMapPanel/TextureMap");

        // 获取提示文字Label
        Utils.AttachComponentByPath<UILabel>(ref m_labelTip, transform, "LabelTip");

        // 获取据点提示Label
        Utils.AttachComponentByPath<UILabel>(ref m_labelMap, transform, "LabelMap");

        Utils.UIOnClick(gameObject, OnClickBtnMap);

        // 隐藏地图组件
        m_widget.alpha = 0.0f;
    }

    void LateUpdate()
    {
        if (CSocialRole.controlRole != null && m_transMap != null)
        {
            // Positions are scaled by 1000 here and by 0.001 inside GetPos, so the two cancel out.
            // The map texture is then moved by the negated result so that it scrolls as the role
            // moves.
            Vector3 vPos = GetPos(CSocialRole.controlRole.transform.position.x * 1000, CSocialRole.controlRole.transform.position.z * 1000);
            m_transMap.localPosition = new Vector3(-vPos.x, -vPos.y, 0.0f);
        }
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // 开启动画效果
        m_widget.alpha = 1.0f;

        UpdateUIConfig();

        return null;
    }

    private object OnEventQueryTowerBriefInfo(params object[] objs)
    {
        // Markers exist only after UpdateUIConfig has run; a reply that arrives before then
        // changes nothing.
        if (m_dictTowers != null && m_dictTowers.Count > 0)
        {
            foreach (KeyValuePair<int, GuildWarHUDSubMiniMapSubTower> item in m_dictTowers)
            {
                if (item.Value == null)
                    continue;

                // The dictionary key is the tower index, so each marker gets the owner corps ID of
                // its own tower.
                item.Value.SetData(CData.guildwar.GetTowerOwnerCorpsID(item.Key));
            }
        }

        return null;
    }

    /// <summary>
    /// 更新城门在地图上位置
    /// </summary>
    private void UpdateUIConfig()
    {
        if (m_dictTowers == null)
            m_dictTowers = new Dictionary<int, GuildWarHUDSubMiniMapSubTower>();

        // Returns early once markers exist. The tip and castle labels below are therefore set only
        // on the first load-complete event.
        if (m_dictTowers.Count > 0)
            return;

        // Tower indices 0 to 6 inclusive, which makes seven markers.
        for (int iTowerIndex = 0; iTowerIndex <= 6; iTowerIndex++)
        {
            GameObject go = NGUITools.AddChild(m_transMap.gameObject, m_goTower);
            if (go == null)
                continue;

            GuildWarHUDSubMiniMapSubTower item = GuildWarHUDSubMiniMapSubTower.Get(go);
            if (item == null)
                continue;

            Vector3 vPos=CConfig.Config.GetFamilyTowerColliderPos(iTowerIndex);
            // Tower positions go through the same GetPos as the player, so markers and the player
            // share one coordinate mapping.
            item.transform.localPosition = GetPos(vPos.x * 1000, vPos.z * 1000);

            // Every marker starts with owner 0 until tower brief info arrives.
            item.SetData(0,iTowerIndex);

            if (!m_dictTowers.ContainsKey(iTowerIndex))
            {
                m_dictTowers.Add(iTowerIndex, item);
            }
        }

        int iPlayerPos = CData.corps.GetMyPosition();
        // The command tip is visible only to the commander and deputy commander.
        if (iPlayerPos == (int)E_CorpsPosition.E_CorpsPosition_Commander || iPlayerPos == (int)E_CorpsPosition.E_CorpsPosition_DeputyCommander)
            m_labelTip.alpha = 1.0f;
        else
            m_labelTip.alpha = 0.0f;

        m_labelMap.alpha = 0.0f;
        // The castle name appears only for a positive castle ID that has a config entry; otherwise
        // the label stays hidden.
        if (CGlobalData.nGuildWarCastleID > 0)
        {
            CCorpsCastleUnitConfig tCastleConfig = CConfig.CorpsCastle.GetCorpsCastleUnitConfigByID(CGlobalData.nGuildWarCastleID);
            if (tCastleConfig != null)
            {
                m_labelMap.text = tCastleConfig.strName;
                m_labelMap.alpha = 1.0f;
            }
        }
    }

    private void OnClickBtnMap(GameObject go)
    {
        CUIPanelContral.ShowGuildWarMapPanel();
    }

    /// <summary>
    /// 修改位置
    /// </summary>
    private Vector3 GetPos(float x, float y)
    {
        float fPanelSizeX = m_widgetMap.width;
        float fPanelSizeY = m_widgetMap.height;
        float fPosX = x * 0.001f / MAP_TERRAIN_SIZE_X * fPanelSizeX * m_nScaleX;
        float fPosY = y * 0.001f / MAP_TERRAIN_SIZE_Y * fPanelSizeY * m_nScaleY;

        return new Vector3(fPosX + m_nAddX, fPosY + m_nAddY, 0.0f);
    }
}
