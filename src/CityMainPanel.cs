/*
 * Drives the city main screen for CGlobalData.nowSelectCity: it fills the name, level, image,
 * background, master and faction labels and sends five menu buttons to their panels. Each button
 * first runs its own unlock checks. Work is driven by dispatcher events registered in Awake.
 * LoadUIComplete fills the screen, ShowUIToScreen starts music, requests fresh city data and arms
 * a short timer, and the city-list update rewrites the master and faction labels. When that timer
 * fires in Update, DisplayJumpPage opens the sub panel requested through the global auto-open
 * fields and then clears them, while player, drunkery and trade updates refresh the badges on the
 * menu buttons.
 */
using UnityEngine;
using System.Collections.Generic;

public class CityMainPanel : MonoBehaviour
{
    private const float kTimeDelayUpdateHideCityInfo = 0.1f;
    private const float kTimeDelayHideCityInfo = 1f;

    private GameObject goMainPanel;
    private GameObject goButtons;
    private GameObject goCityInfo;

    private CityMainMenuItem btnCityMaster;
    private CityMainMenuItem btnCityTrade;
    private CityMainMenuItem btnCityPub;
    private CityMainMenuItem btnBlackMarket;
    private CityMainMenuItem btnCityEscort;

    private UISprite textureCityImage;                  //城池图片
    private UITexture textureCityBackground;            //背景图片
    private UILabel txtCityLevel;                       // 城池等级
    private UILabel txtCityName;                        // 城池名称
    private UILabel txtCityMaster;                      // 城主
    private UILabel txtCityCorp;                        // 势力

    private CityMainSubTipsPanel subTipPanel;            // 军团入侵小界面
    private CityMainSubShopJumpPanel m_subJumpPanel;

    /// <summary>
    /// Per map ID, the layout positions of the menu buttons. Only the default world map entry is
    /// filled, using the positions the buttons have in the scene at Awake.
    /// </summary>
    private Dictionary<int , Dictionary<CityMainMenuItem , Vector2>> posList = new Dictionary<int, Dictionary<CityMainMenuItem, Vector2>>();

    #region 初始化等……
    void Awake()
    {
        goMainPanel = Utils.FindChildByPath(gameObject, "MenuPanel");
        goButtons = goMainPanel.transform.FindChild("Buttons").gameObject;
        goCityInfo = goMainPanel.transform.FindChild("CityInfo").gameObject;
        // Found under this object's BGPanel, not under MenuPanel.
        textureCityBackground = base.transform.FindChild("BGPanel/imgBackground").GetComponent<UITexture>();
        textureCityImage = goCityInfo.transform.FindChild("TextureWorld").GetComponent<UISprite>();
        txtCityLevel = goCityInfo.transform.FindChild("txtCityLevel").GetComponent<UILabel>();
        txtCityName = goCityInfo.transform.FindChild("txtCityName").GetComponent<UILabel>();
        txtCityMaster = goCityInfo.transform.FindChild("txtCityMaster/value").GetComponent<UILabel>();
        txtCityCorp = goCityInfo.transform.FindChild("txtCityCorp/value").GetComponent<UILabel>();

        //  一级菜单按钮
        btnCityMaster = goButtons.transform.FindChild("BtnCityMaster").GetComponent<CityMainMenuItem>();
        btnCityMaster.onBtnClickEvent = OnShowCityMasterPanel;
        btnCityTrade = goButtons.transform.FindChild("BtnCityTrade").GetComponent<CityMainMenuItem>();
        btnCityTrade.onBtnClickEvent = OnShowTradePanel;
        btnCityPub = goButtons.transform.FindChild("BtnCityPub").GetComponent<CityMainMenuItem>();
        btnCityPub.onBtnClickEvent = OnShowPubPanel;
        btnBlackMarket = goButtons.transform.FindChild("BtnBlackMarket").GetComponent<CityMainMenuItem>();
        btnBlackMarket.onBtnClickEvent = OnShowBlackMarketPanel;
        btnCityEscort = goButtons.transform.FindChild("BtnCityEscort").GetComponent<CityMainMenuItem>();
        btnCityEscort.onBtnClickEvent = OnShowEscortPanel;

        //子面板
        subTipPanel = base.transform.FindChild("TipPanel").GetComponent<CityMainSubTipsPanel>();
        Utils.SetActiveSafety(subTipPanel, false);


        Utils.AttachComponentByPath(ref m_subJumpPanel, transform, "ShopJumpPanel");
        Utils.SetActiveSafety(m_subJumpPanel, false);

        // Must run after the button lookups above, since it records their current positions.
        InitPosList();
        // Each handler here is removed in OnDestroy with the same name and delegate, so a new
        // subscription needs both halves.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.Regist("strCityListUpdate", OnQueryCityListEvent);
        EventDispatcher.GameWorld.Regist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("strQueryDrunkeryInfo", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("strQueryUserTradeInfo", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnEventUpdateUI);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
        EventDispatcher.GameWorld.UnRegist("strCityListUpdate", OnQueryCityListEvent);
        EventDispatcher.GameWorld.UnRegist("playerInfoAttribChange", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryDrunkeryInfo", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryUserTradeInfo", OnUpdateBaseDataEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnEventUpdateUI);
    }

    // 面板资源加载完成后调用
    object OnLoadUICompleteEvent(params object[] objs)
    {
        // These events are shared by all panels, so each handler first compares the panel ID in
        // the first argument with the city main interface.
        int panelID = EventDispatcher.GetParamValue<int>(0,objs);
        if(panelID == (int)ENInterfaceID.InterfaceID_CityMain)
        {
            InitScreen();
        }
        return null;
    }

    // 面板资源显示在界面up后调用
    object OnShowUIEvent(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (panelID == (int)ENInterfaceID.InterfaceID_CityMain)
        {
            //播放背景音乐
            CSoundManager.singleton.PlayMusic("city");

            if (CGlobalData.nowSelectCity != null)
            {
                //刷新城池信息
                CData.cityInfo.QueryCityInfoListSingleCity(CGlobalData.nowSelectCity.nID);
            }

            // Update polls this timer and runs DisplayJumpPage when ToNextTime reports true, so
            // auto-opened panels follow the main screen after the 0.2 delay.
            m_timerOpenSubPanel.Startup(0.2f);
        }

        return null;
    }

    object OnEventUpdateUI(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (panelID == (int)ENInterfaceID.InterfaceID_CityMain && CGlobalData.nowSelectCity != null)
        {
            // Same single-city refresh as OnShowUIEvent; the labels themselves change only when
            // OnQueryCityListEvent runs.
            CData.cityInfo.QueryCityInfoListSingleCity(CGlobalData.nowSelectCity.nID);
        }
        return null;
    }

    object OnQueryCityListEvent(params object[] objs)
    {
        if (CGlobalData.nowSelectCity != null)
        {
            CCityInfoUnitData cityInfo = CData.cityInfo.GetCityInfoByID(CGlobalData.nowSelectCity.nID);
            // An empty name is treated like missing data and shows the comm_key_no text. Length is
            // read directly, so both name strings must be non-null.
            if (cityInfo != null && cityInfo.strCorpName.Length > 0)
            {
                txtCityCorp.text = cityInfo.strCorpName;
            }
            else
            {
                txtCityCorp.text = CConfig.CString.GetStr("comm_key_no");
            }

            if (cityInfo != null && cityInfo.strPrefectName.Length > 0)
            {
                txtCityMaster.text = cityInfo.strPrefectName;
            }
            else
            {
                txtCityMaster.text = CConfig.CString.GetStr("comm_key_no");
            }
        }
        return null;
    }

    /// <summary>
    /// Armed in OnShowUIEvent and polled every frame by Update.
    /// </summary>
    private CTimer m_timerOpenSubPanel = new CTimer();
    void Update()
    {
        if (m_timerOpenSubPanel.ToNextTime())
        {
            DisplayJumpPage();
        }
    }

  
    /// <summary>
    /// 主面板显示，初始化界面
    /// </summary>
    void InitScreen()
    {
        if (CGlobalData.nowSelectCity != null)
        {
            txtCityName.text = CGlobalData.nowSelectCity.strName;
            // Master and faction start as the comm_key_no text. Only the faction is taken from
            // cached city data here; the master name waits for OnQueryCityListEvent.
            txtCityMaster.text = CConfig.CString.GetStr("comm_key_no");
            txtCityCorp.text = CConfig.CString.GetStr("comm_key_no");
            // 设置城池图片
            Vector3 scal = textureCityImage.transform.localScale;
            // The sprite name follows the level, so level 3 selects c3. The scale saved before
            // MakePixelPerfect is put back afterwards, so only the sprite's pixel size follows the
            // new sprite.
            textureCityImage.spriteName = "c" + CGlobalData.nowSelectCity.nLevel;
            textureCityImage.MakePixelPerfect();
            textureCityImage.transform.localScale = scal;

            CResManager.singleton.LoadCityBackgroundRes(textureCityBackground, CGlobalData.nowSelectCity.nLevel);


            // 设置城池等级
            txtCityLevel.text = CConfig.CityType.GetCityLevelText(CGlobalData.nowSelectCity.nLevel);

            //经纬 城池坐标跟随经纬变化
            SetCityPostion(CGlobalData.nowSelectCity.nMapID);

            // 设置城池势力和城主
            CCityInfoUnitData cityInfo = CData.cityInfo.GetCityInfoByID(CGlobalData.nowSelectCity.nID);
            if (cityInfo != null && cityInfo.strCorpName.Length > 0)
            {
                txtCityCorp.text = cityInfo.strCorpName;
            }

            UpdateBaseInfo();
        }
    }

    //更新数据 UI
    object OnUpdateBaseDataEvent(params object[] objs)
    {
        //刷新各种数据
        UpdateBaseInfo();
        return null;
    }

    #endregion

    //点击城主据点按钮的处理
    void OnShowCityMasterPanel()
    {
        //检测是否开放
        if (!CData.playerInfo.IsFunOpen((int)ENFunctionType.CityPrefect))
        {
            // A locked function shows only the unlock tip. If the function is open but no city is
            // selected, the click does nothing.
            CUIPanelContral.ShowFunOpenTipPanel((int)ENFunctionType.CityPrefect);
            return;
        }
        //互动检测
        if (CGlobalData.nowSelectCity != null)
        {
            //经纬度  城主没有时间限制（检测等级限制）
            //检测是否等级达到
            int nLevelLimit = CConfig.Config.GetCityBattleLevLimit(CGlobalData.nowSelectCity.nLevel);
            // Checks run in this order: function unlock, player level against the city's battle
            // level limit, then title. The first failure shows its tip and stops.
            if (nLevelLimit > CData.playerInfo.nLev)
            {
                CUIPanelContral.ShowTipByKey("city_act_level_not_enough", nLevelLimit);
                return;
            }

            //检测爵位是否达到
            int nTitleLimit = CData.cityInfo.CheckNowCityStationedPeerage();
            // If the peerage config for the required title is missing, no tip is shown, but the
            // panel still stays closed.
            if (CData.playerInfo.nTitle < nTitleLimit)
            {
                CPeerageTypeUnitConfig tempPeeragConfig = CConfig.PeerageType.GetPeerageUnitConfig(nTitleLimit);
                if(tempPeeragConfig != null)
                {
                    // The title name is wrapped in NGUI colour tags before it goes into the tip
                    // text.
                    string name = Utils.FormatString("[a2ff00]", tempPeeragConfig.GetPeerageName(true), "[-]");
                    CUIPanelContral.ShowTip(CConfig.CString.FormatStr("fun_open_tips_title_level", name));    
                }
                
                return;
            }

            //显示内城主据点界面
            CUIPanelContral.ShowCityBarrackPanel();
        }
    }

    // 点击贸易按钮的处理
    void OnShowTradePanel()
    {
        if (!CData.playerInfo.IsFunOpen((int)ENFunctionType.CityTrade))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)ENFunctionType.CityTrade);
            return;
        }
        CUIPanelContral.ShowCityTradePanel();
    }

    // 点击PUB按钮的处理
    void OnShowPubPanel()
    {
        if (!CData.playerInfo.IsFunOpen((int)ENFunctionType.CityPUB))
        {
            CUIPanelContral.ShowFunOpenTipPanel((int)ENFunctionType.CityPUB);
            return;
        }

        CUIPanelContral.ShowCityPubPanel();
    }

    // 点击城市神秘商店按钮
    void OnShowBlackMarketPanel()
    {
        // The shop opens only while the difference to the end time is positive and both the shop's
        // city config and a selected city exist. Every other case ends in the
        // tips_city_main_black_shop tip.
        int n = Utils.GetTimeDifference(CData.shop.nMySteryShopEndTime);
        if (n > 0)
        {
            CCityTypeUnitConfig cityUnit = CConfig.CityType.GetCityByID(CData.shop.nMySteryShopCityID);
            if (cityUnit != null && CGlobalData.nowSelectCity != null)
            {
                // The shop type is written to CGlobalData before the jump, which passes only the
                // interface and shop-kind IDs.
                CGlobalData.nowShopType = CData.shop.nMySteryShopType;
                Utils.JumpPanel((int)ENInterfaceID.InterfaceID_CityShop, (int)ENShopKindType.ShopKindType_CityShop);
                return;
            }
        }

        CUIPanelContral.ShowTipByKey("tips_city_main_black_shop");
    }

    // 点击城际押运按钮
    void OnShowEscortPanel()
    {
        // The escort button only shows a tip and opens no panel.
        CUIPanelContral.ShowTipByKey("tips_city_main_biaoju");
    }

    void UpdateBaseInfo()
    {
        //更新一级菜单势力信息
        UpdateFlag();
    }

    void UpdateFlag()
    {
        // Badges are recomputed only when a city is selected, and a locked function always clears
        // its badge. The escort badge is never set here, so it stays hidden as CityMainMenuItem
        // left it.
        if (CGlobalData.nowSelectCity != null)
        {
            //贸易
            if (CData.playerInfo.IsFunOpen((int)ENFunctionType.CityTrade))
            {
                bool bShow = CData.taskData.HasCityTradeTimes();
                btnCityTrade.showFlag = bShow;
            }
            else
            {
                btnCityTrade.showFlag = false;
            }

            //PUB
            if (CData.playerInfo.IsFunOpen((int)ENFunctionType.CityPUB))
            {
                bool bShow = CData.taskData.HasCityPubTimes();
                btnCityPub.showFlag = bShow;
            }
            else
            {
                btnCityPub.showFlag = false;
            }

            //城主据点 “新”高亮按钮
            if (CData.playerInfo.IsFunOpen((int)ENFunctionType.CityPrefect))
            {
                bool bShow = CData.cityInfo.CheckNowCityStationed();
                btnCityMaster.showFlag = bShow;
            }
            else
            {
                btnCityMaster.showFlag = false;
            }

            //城市神秘商店
            if (CData.playerInfo.IsFunOpen((int)ENFunctionType.CityMySteryShop))
            {
                // Same positive time-difference test as OnShowBlackMarketPanel, but without the
                // city config check.
                int n = Utils.GetTimeDifference(CData.shop.nMySteryShopEndTime);
                if (n > 0)
                {
                    btnBlackMarket.showFlag = true;
                }
                else
                {
                    btnBlackMarket.showFlag = false;
                }
            }
            else
            {
                btnBlackMarket.showFlag = false;
            }
        }
    }

    void InitPosList()
    {
        Dictionary<CityMainMenuItem, Vector2> tempList = new Dictionary<CityMainMenuItem, Vector2>();
        tempList.Add(btnCityMaster, btnCityMaster.transform.localPosition);
        tempList.Add(btnCityTrade, btnCityTrade.transform.localPosition);
        tempList.Add(btnCityPub, btnCityPub.transform.localPosition);
        tempList.Add(btnBlackMarket, btnBlackMarket.transform.localPosition);
        tempList.Add(btnCityEscort, btnCityEscort.transform.localPosition);

        // Keyed by CSocialData.DEFAULT_WORLD_MAP_ID. For any other map ID, SetCityPostion leaves
        // the buttons where they are.
        posList.Add(CSocialData.DEFAULT_WORLD_MAP_ID, tempList);
    }

    void SetCityPostion(int nMapID)
    {
      if(posList.ContainsKey(nMapID)){
          Dictionary<CityMainMenuItem, Vector2> curPosList = posList[nMapID];
          if (curPosList != null)
          {
              foreach (KeyValuePair<CityMainMenuItem , Vector2> pair in curPosList)
              {
                  if (pair.Key != null)
                  {
                      // Positions were stored as Vector2, so z is reset to 0 when they are
                      // restored.
                      pair.Key.transform.localPosition = new Vector3(pair.Value.x, pair.Value.y, 0);
                  }
              }
          }
      }
    }

    void DisplayJumpPage()
    {
        // 自动参加跳转
        if (CGlobalData.nowSelectCity != null && CGlobalData.nowAutoOpenCityID == CGlobalData.nowSelectCity.nID)     // 目前选择的城池正好是要打开为城市
        {
            // 开启界面的的自动参与(当有界面的ID对应)
            if (CGlobalData.nowAutoOpenCityActionPanel == (int)ENInterfaceID.InterfaceID_CityTrade)
            {
                OnShowTradePanel();
            }
            else if (CGlobalData.nowAutoOpenCityActionPanel == (int)ENInterfaceID.InterfaceID_CityAwardPub)
            {
                OnShowPubPanel();
            }
            else if (CGlobalData.nowAutoOpenCityActionPanel == (int)ENInterfaceID.InterfaceID_CityMaster)
            {
                OnShowCityMasterPanel();
            }
            else if (CGlobalData.nowAutoOpenCityActionPanel == (int)ENInterfaceID.InterfaceID_CityMySteryShop)
            {
                OnShowBlackMarketPanel();
            }
        }

        // Both fields are cleared whatever happened above, so a request is used up on the first
        // display even if no panel opened.
        CGlobalData.nowAutoOpenCityID = 0;           // 是否打开为城市的判断条件
        CGlobalData.nowAutoOpenCityActionPanel = 0;  // 开启界面的的自动参与(当有界面的ID对应)没有则不处理
    }


    /// <summary>
    /// 经纬度  移动城主据点时弹出此子面板
    /// </summary>
    void ShowCityMasterBattleTip()
    {
        // Shows the tip panel that Awake hid.
        subTipPanel.Show();

    }
}
