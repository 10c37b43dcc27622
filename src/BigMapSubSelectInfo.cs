/*
 * Shows the details of the city picked on the big map and hides them again on request, driven by
 * two global events registered for this component's whole lifetime.
 * "event_big_map_show_select_city_info" carries a city id. The handler makes the panel visible,
 * loads the config and, by its type, fills either the attack-city sub-panel or the capital
 * sub-panel. That sub-panel reads owner data from CData.cityInfo or the top three from
 * CData.worldTour. "event_big_map_show_city_filter" hides the panel, and the Back button
 * dispatches that same event. The config of the last selection is kept for the Goto button.
 */
using System;
using UnityEngine;

/// <summary>
/// 选中城市的信息
/// </summary>
public class BigMapSubSelectInfo : MonoBehaviour
{
    #region const
    /// <summary>
    /// Formatted with 1 to 3 to find the three capital player slots.
    /// </summary>
    private const string PLAYER_INFO_NAME = "GoInfo/CapitalInfo/PlayerInfo_{0}";

    private const string SPRITE_CITY_1 = "c1";
    private const string SPRITE_CITY_2 = "c2";
    private const string SPRITE_CITY_3 = "c3";
    #endregion

    #region  变量

    /// <summary>
    /// 透明明度用的
    /// </summary>
    private UIWidget m_widget;

    /// <summary>
    /// All visibility changes use alpha on widgets, and no GameObject is turned off, so this object
    /// stays active and keeps receiving events.
    /// </summary>
    private UILabel m_labelCityName;
    /// <summary>
    /// 未解锁文本
    /// </summary>
    private UILabel m_labelUnlock;
    /// <summary>
    /// 占领文本
    /// </summary>
    private UILabel m_labelOccupy;
    /// <summary>
    /// 官职名称文本
    /// </summary>
    private UILabel m_labelOfficerName;
    /// <summary>
    /// 玩家等级
    /// </summary>
    private UILabel m_labelLevel;
    /// <summary>
    /// 军力
    /// </summary>
    private UILabel m_labelForce;
    /// <summary>
    /// 工会名称
    /// </summary>
    private UILabel m_labelGuildName;

    /// <summary>
    /// 城市等级图标
    /// </summary>
    private UISprite m_spriteCity;

    /// <summary>
    /// 城市信息界面
    /// </summary>
    private UIWidget m_widgetCityInfo;

    /// <summary>
    /// 单个城市时的玩家控件
    /// </summary>
    private BigMapSubSelectInfoSinglePlayer m_playerName;

    /// <summary>
    /// 首都信息界面
    /// </summary>
    private UIWidget m_widgetCapitalInfo;

    /// <summary>
    /// 首都城市名称
    /// </summary>
    private UILabel m_labelCapitalName;
    /// <summary>
    /// 点击前往按钮时备份选中的城市数据
    /// </summary>
    private CCityTypeUnitConfig m_config;

    /// <summary>
    /// 首都时 公示榜前3信息
    /// </summary>
    private BigMapSubSelectInfoSinglePlayer[] m_arrayWorldTourPlayer = new BigMapSubSelectInfoSinglePlayer[3];

    #endregion

    #region 方法

    /// <summary>
    /// 绘制
    /// </summary>
    private void Awake()
    {
        this.CreateUI();

        // Registered in Awake and removed in OnDestroy, so the dispatcher never holds handlers of
        // a destroyed instance.
        EventDispatcher.GameWorld.Regist("event_big_map_show_select_city_info", this.OnEventShowSelectCityInfo);
        EventDispatcher.GameWorld.Regist("event_big_map_show_city_filter", this.OnEventShowCityFilter);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("event_big_map_show_select_city_info", this.OnEventShowSelectCityInfo);
        EventDispatcher.GameWorld.UnRegist("event_big_map_show_city_filter", this.OnEventShowCityFilter);
    }

    /// <summary>
    /// 创建
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UIWidget>(ref this.m_widget, this.transform, "GoInfo");

        Utils.AttachComponentByPath<UIWidget>(ref this.m_widgetCityInfo, this.transform, "GoInfo/CityInfo");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelCityName, this.transform, "GoInfo/CityInfo/LabelCityName");
        Utils.AttachComponentByPath<BigMapSubSelectInfoSinglePlayer>(ref this.m_playerName, this.transform, "GoInfo/CityInfo/PlayerInfo");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelUnlock, this.transform, "GoInfo/CityInfo/LabelUnlock");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelOccupy, this.transform, "GoInfo/CityInfo/LabelOccupy");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelOfficerName, this.transform, "GoInfo/CityInfo/LabelOfficerName");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelLevel, this.transform, "GoInfo/CityInfo/LabelLevel");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelForce, this.transform, "GoInfo/CityInfo/LabelForce");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelGuildName, this.transform, "GoInfo/CityInfo/LabelGuildName");
        Utils.AttachComponentByPath<UISprite>(ref this.m_spriteCity, this.transform, "GoInfo/CityInfo/SpriteCity");

        Utils.AttachComponentByPath<UIWidget>(ref this.m_widgetCapitalInfo, this.transform, "GoInfo/CapitalInfo");
        Utils.AttachComponentByPath<UILabel>(ref this.m_labelCapitalName, this.transform, "GoInfo/CapitalInfo/LabelCityName");

        // Slots whose path is missing stay null, and ShowCapitalInfo skips them.
        for (int i = 0; i < 3; i++)
        {
            string strPath =string.Format( PLAYER_INFO_NAME,i+1);
            Utils.AttachComponentByPath<BigMapSubSelectInfoSinglePlayer>(ref this.m_arrayWorldTourPlayer[i], this.transform,strPath);
        }

        // The panel starts hidden until a city is selected.
        this.HideInfo();

        Utils.UIOnClick(this.gameObject, "GoInfo/AnchorBottomRight/BtnGoto", this.OnClickBtnGoto);
        Utils.UIOnClick(this.gameObject, "GoInfo/AnchorBottomRight/BtnBack", this.OnClickBtnBack);
    }

    /// <summary>
    /// 转到相关界面
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnGoto(GameObject go)
    {
        // Uses the config from the last selection, so it does nothing before any city is chosen.
        if (this.m_config != null)
        {
            CGlobalData.nowAutoOpenCityID = this.m_config.nID;
            Utils.JumpPanel(6, 11);
        }
    }

    /// <summary>
    /// 接收城市被点击的事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private System.Object OnEventShowSelectCityInfo(params System.Object[] objs)
    {
        // The first event argument is the city id sent by BigMapSubCityItem.OnClickCity.
        int nCityID = EventDispatcher.GetParamValue<int>(0, objs);
        // The panel is made visible before the lookup. For an unknown id, or a type that is
        // neither AttackCity nor Capital, neither sub-panel is switched, so both keep their alpha
        // from the previous selection.
        this.ShowInfo();
        this.m_config = CConfig.CityType.GetCityByID(nCityID);
        if (this.m_config != null)
        {
            if (this.m_config.nType == (int)(BigMapFilter.CityFilter.AttackCity))
            {
                this.ShowCityInfo();
            }
            else if (this.m_config.nType == (int)(BigMapFilter.CityFilter.Capital))
            {
                this.ShowCapitalInfo();
            }
        }

        return null;
    }

    /// <summary>
    /// 接收大地图过滤按钮被点击的事件
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private System.Object OnEventShowCityFilter(params System.Object[] objs)
    {
        // Hiding the panel keeps m_config, so the Goto button still refers to the last city.
        this.HideInfo();
        return null;
    }

    /// <summary>
    /// 返回城市列表界面
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBtnBack(GameObject go)
    {
        // This component also hears this event, so Back hides the panel through
        // OnEventShowCityFilter. Any other listener of the event also reacts.
        EventDispatcher.GameWorld.DispatchEvent("event_big_map_show_city_filter");
    }

    private void HideInfo()
    {
        this.m_widget.alpha = 0;
    }
    private void ShowInfo()
    {
        this.m_widget.alpha = 1;
    }


    /// <summary>
    /// Called only after m_config is set, but it checks for null again before reading it.
    /// </summary>
    private void ShowCityInfo()
    {
        if (this.m_config == null)
        {
            return;
        }

        // Shows the attack-city sub-panel and hides the capital sub-panel.
        this.m_widgetCityInfo.alpha = 1;
        this.m_widgetCapitalInfo.alpha = 0;

        
        if (this.m_config.nLevel == 1)
        {
            this.m_spriteCity.spriteName = SPRITE_CITY_1;
        }
        else if (this.m_config.nLevel == 2)
        {
            this.m_spriteCity.spriteName = SPRITE_CITY_2;
        }
        else
        {
            this.m_spriteCity.spriteName = SPRITE_CITY_3;
        }

        this.m_labelCityName.text = string.Format("{0}.{1}", CConfig.CityType.GetCityLevelText(this.m_config.nLevel), this.m_config.strName);

        this.m_labelOfficerName.text = CConfig.Officer.GetOfficerName(this.m_config.nLevel, 1);

        // The unlock label is shown when the player's title is below the city's required peerage.
        // For example, a title of 2 against a requirement of 4 shows the locked state.
        if (CData.playerInfo.nTitle < this.m_config.nPeerageRequest && this.m_config.nType == 1)
        {
            this.m_labelUnlock.alpha = 1;
            this.m_labelOccupy.alpha = 0;

            CPeerageTypeUnitConfig peerage = CConfig.PeerageType.GetPeerageUnitConfig(this.m_config.nPeerageRequest);

            // With no peerage config, the unlock text keeps the value from the previous selection.
            if (peerage != null)
            {
                this.m_labelUnlock.text = Utils.FormatString("[ff3131]", peerage.GetPeerageName(true));
            }
        }
        else
        {
            this.m_labelUnlock.alpha = 0;
            this.m_labelOccupy.alpha = 1;
        }

        CCityInfoUnitData pCityInfo = CData.cityInfo.GetCityInfoByID(this.m_config.nID);

        if (pCityInfo != null && pCityInfo.n64PrefectID != 0)
        {
            this.m_playerName.SetData(pCityInfo.n64PrefectID, pCityInfo.strPrefectName);

            this.m_labelLevel.text = CConfig.CString.FormatStr("comm_level_en", pCityInfo.ucLev);

            // An owner with no guild gets the same "none" string used for an empty city.
            if (string.IsNullOrEmpty(pCityInfo.strCorpName))
            {
                this.m_labelGuildName.text = CConfig.CString.GetStr("comm_key_no");
            }
            else
            {
                this.m_labelGuildName.text = pCityInfo.strCorpName;
            }

            this.m_labelForce.text = pCityInfo.nForce.ToString();
        }
        else
        {
            // Id 0 makes the single-player widget show the "none" string and ignore clicks,
            // because it only opens a panel for an id above 0.
            this.m_playerName.SetData(0, null);

            this.m_labelLevel.text = null;
            this.m_labelGuildName.text = CConfig.CString.GetStr("comm_key_no");
            this.m_labelForce.text = "0";
        }
    }

    private void ShowCapitalInfo()
    {
        if (this.m_config == null)
        {
            return;
        }

        this.m_widgetCityInfo.alpha = 0;
        this.m_widgetCapitalInfo.alpha = 1;

        this.m_labelCapitalName.text = this.m_config.strName;

        // Slot i shows the world-tour entry with id i + 1. For example, slot 0 reads entry 1.
        for (int i = 0; i < 3; i++)
        {
            if (this.m_arrayWorldTourPlayer[i] == null)
            {
                continue;
            }

            int nOfficerId = i + 1;
            CWorldTourUnitData pWorldTour = CData.worldTour.GetDataByID(nOfficerId);

            if (pWorldTour != null)
            {
                this.m_arrayWorldTourPlayer[i].SetData(pWorldTour.playerID, pWorldTour.playerName);
            }
            else
            {
                // A missing entry clears the slot, so players from an earlier refresh are not left
                // on screen.
                this.m_arrayWorldTourPlayer[i].SetData(0, null);
            }
        }
    }
    #endregion
}
