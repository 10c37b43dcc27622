/*
 * Small floating tip whose content depends on CGlobalData.simpleTipsPanelOpenModel: 1 and 2 show
 * strength or proactive points with purchase counts and recovery timers, 3 and 4 show the two
 * money balances. InitScreen runs when "LoadUIComplete" reports this panel. It fills the text,
 * sizes the background to the text and positions the tip at the mouse or at a given base position.
 * For modes 1 and 2 it also asks the player data to query purchase counts; the reply events land
 * in OnUpdateBuyTimes, which stores the count and redraws. Update redraws those two modes
 * periodically so the countdowns keep moving.
 */
using UnityEngine;

public class SimpleTipsPanel : MonoBehaviour {

    GameObject goTipsMain;
    UILabel txtTips;
    UISprite sprBackground;
    /// <summary>
    /// Purchases used, taken from the last query reply. Both reply events write this one field.
    /// </summary>
    int nBuyTimes;
    /// <summary>
    /// Mode already built; it stops InitScreen from rebuilding the same mode twice.
    /// </summary>
    int m_actModel;
    /// <summary>
    /// Used here as a frame counter for the periodic redraw in Update.
    /// </summary>
    int nDepth;
    int nSceneHeight;   //当前场景高度
    int nSceneWidth;    //当前场景宽度

	void Awake () 
    {
        goTipsMain = transform.FindChild("TipsMain").gameObject;
        sprBackground = goTipsMain.GetComponent<UISprite>();
        txtTips = goTipsMain.transform.FindChild("txtDesc").GetComponent<UILabel>();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strengthQueryBuyTimes", OnUpdateBuyTimes);
        EventDispatcher.GameWorld.Regist("proactivehQueryBuyTimes", OnUpdateBuyTimes);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strengthQueryBuyTimes", OnUpdateBuyTimes);
        EventDispatcher.GameWorld.UnRegist("proactivehQueryBuyTimes", OnUpdateBuyTimes);
    }

    void Update()
    {
        // Only the timer modes need periodic redraws; money tips are static once built.
        if (CGlobalData.simpleTipsPanelOpenModel == 1 ||   // 体力
            CGlobalData.simpleTipsPanelOpenModel == 2)     // 精力
        {
            // The test happens before the increment, so the counter reaches 30 on the 31st frame,
            // resets and redraws, i.e. once every 31 frames.
            if (nDepth++ >= 30)
            {
                nDepth = 0;

                UpdateState();
            }
        }
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int id = EventDispatcher.GetParamValue<int>(0, objs);
        if (id == (int)CUIManager.CPanelId.CP_SimpleTipsPanel)
        {
            InitScreen();
        }
        return null;
    }

    object OnUpdateBuyTimes(params object[] objs)
    {
        // The count is only replaced when the reply carries data, but the text is redrawn either
        // way.
        Network.stStrengthOpt opt = EventDispatcher.GetParamValue<Network.stStrengthOpt>(0, objs);
        if ( opt != null )
        {
            nBuyTimes = opt.ucData1;
        }
        UpdateState();
        return null;
    }

    void InitScreen()
    {
        // Skips rebuilding when the same non-zero mode was already shown. A new mode replaces
        // m_actModel and rebuilds.
        if (m_actModel > 0 && m_actModel == CGlobalData.simpleTipsPanelOpenModel)
        {
            return;
        }
        m_actModel = CGlobalData.simpleTipsPanelOpenModel;

        if (CGlobalData.simpleTipsPanelOpenModel == 3)          // 金币
        {
            txtTips.text = CConfig.CString.FormatStr("simple_tip_money", "[ffd97d]" + CData.playerInfo.nMoney + "[-]");
        }
        else if (CGlobalData.simpleTipsPanelOpenModel == 4)     // 元宝
        {
            txtTips.text = CConfig.CString.FormatStr("simple_tip_emoney", "[ffd97d]" + CData.playerInfo.nEMoney + "[-]");
        }
        else if (CGlobalData.simpleTipsPanelOpenModel == 1)     // 体力
        {
            // Draws at once with the current nBuyTimes; the purchase count is corrected when the
            // query reply event arrives.
            CData.playerInfo.QueryStrenthTimes();
            UpdateState();
        }
        else if (CGlobalData.simpleTipsPanelOpenModel == 2)     // 精力
        {
            CData.playerInfo.QueryProactiveTimes();
            UpdateState();
        }
       
        // Runs after the text is set, so the background gets 30 units of padding around the new
        // label height.
        sprBackground.height = txtTips.height + 30;

        ChangePanelPlace();
    }

    /// <summary>
    /// 改变面板位置
    /// </summary>
    void ChangePanelPlace()
    {
        // The scene size is computed once and cached. A zero in either dimension retries the
        // lookup on a later call.
        if (nSceneHeight == 0 || nSceneWidth == 0)
        {
            //取得场景的高度
            UIRoot uiRoot = UIRoot.list[0];
            if (null != uiRoot)
            {
                nSceneHeight = Mathf.RoundToInt(UICamera.mainCamera.pixelHeight * uiRoot.pixelSizeAdjustment);
                nSceneWidth = Mathf.RoundToInt(UICamera.mainCamera.pixelWidth * uiRoot.pixelSizeAdjustment);
            }
        }

        Camera uiCamera = UICamera.currentCamera;
        Vector3 outPos = Vector3.zero;
        // A zero base position means the tip follows the mouse; any other value is used as a fixed
        // local position.
        if (CGlobalData.simpleTipsPanelBasePosition == Vector3.zero)
        {
            outPos = Input.mousePosition;

            if (uiCamera != null)
            {
                // Mouse pixels are divided by the cached scene size and clamped to 0..1 before
                // conversion to a world point through the UI camera.
                outPos.x = Mathf.Clamp01(outPos.x / nSceneWidth);
                outPos.y = Mathf.Clamp01(outPos.y / nSceneHeight);
                goTipsMain.transform.position = uiCamera.ViewportToWorldPoint(outPos);

                if (uiCamera.isOrthoGraphic)
                {
                    Vector3 vLocalPosition = goTipsMain.transform.localPosition;
                    // Snaps to whole units and offsets the tip 15 right and 30 down from the
                    // pointer.
                    vLocalPosition.x = Mathf.Round(vLocalPosition.x) + 15;
                    vLocalPosition.y = Mathf.Round(vLocalPosition.y) - 30;
                    goTipsMain.transform.localPosition = vLocalPosition;
                }
                //防止TIPS超出屏幕，超出时改为在左边显示。
                if (sprBackground != null)
                {
                    float result = goTipsMain.transform.localPosition.x + sprBackground.width;
                    // Example: Screen.width 1280, local x 400 and width 300 give 730 >= 640, so
                    // the tip moves left by 330 to x 70.
                    if (result + 30 >= Screen.width/2)
                    {
                        goTipsMain.transform.localPosition += new Vector3(-sprBackground.width - 30, 0f, 0f);
                    }
                }
            }
        }
        else
        {
            //有坐标点的时候
            outPos = CGlobalData.simpleTipsPanelBasePosition;
            outPos.x = CGlobalData.simpleTipsPanelBasePosition.x;
            // Base positions are measured from the bottom edge, so half the scene height is added.
            // Example: height 720 and y -100 give 260.
            outPos.y += (nSceneHeight/2) ;

            goTipsMain.transform.localPosition = outPos;
        }
    }

    /// <summary>
    /// 状态设置
    /// </summary>
    void UpdateState()
    {
        if (CGlobalData.simpleTipsPanelOpenModel == 1)          // 体力
        {
            int sValue = CData.playerInfo.nStrength;
            int nLimitValue = CConfig.Config.strengthBaseLimit;

            // Points still missing to the base limit; 0 or less means full and shows the
            // reversion-success text.
            int endLimitValue = nLimitValue - sValue;	
            int allTimes = 0;  //总次数

            CFunConfigUnitConfig funConfigUnit = Utils.GetHeroVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_STRENGTH);
            if (funConfigUnit != null)
            {
                allTimes = funConfigUnit.nFunTimes;
            }

            string value = Utils.FormatString("[a2ff00]", sValue, "[-]");
            // Shows remaining purchases over the total, e.g. 2 used of 5 prints 3/5.
            string times = Utils.FormatString("[a2ff00]", allTimes - nBuyTimes, "/", allTimes, "[-]");

            string time1 = string.Empty;
            string time2 = string.Empty;
            // The recover time is divided by 60 for display.
            string time3 = Utils.FormatString("[a2ff00]" , CConfig.Config.strengthRevoverTime / 60 , "[-]"); 

            if (endLimitValue > 0)
            {
                int nServerTimeStamp = Utils.GetServerTimeStamp();
                int nLeftTime1 = CData.playerInfo.nSPReversionLastTime + CConfig.Config.strengthRevoverTime;
                // Next point comes at last recovery plus one interval, and full at last recovery
                // plus the interval times the missing points. Example: last 1000, interval 300,
                // missing 4, now 1100 gives 200 and 1100 seconds left.
                int nLeftTime2 = CData.playerInfo.nSPReversionLastTime + CConfig.Config.strengthRevoverTime * endLimitValue;

                time1 = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime1 - nServerTimeStamp, ":", false, true, false), "[-]");
                time2 = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime2 - nServerTimeStamp, ":", true, true, false), "[-]");
            }
            else
            {
                time1 = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("option_reversion_success", CConfig.CString.GetStr("comm_strength")), "[-]");
                time2 = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("option_reversion_success", CConfig.CString.GetStr("comm_strength")), "[-]");
            }
            

            txtTips.text = CConfig.CString.FormatStr("simple_tip_strength", value, times, time1, time2, time3);
        }
        else if (CGlobalData.simpleTipsPanelOpenModel == 2)     // 精力
        {
            // Same layout as strength, using the proactive point value, limit, timer and purchase
            // config.
            int sValue = CData.playerInfo.nProactivePoint;
            int nLimitValue = CConfig.Config.proactiveBaseLimit;

            int endLimitValue = nLimitValue - sValue;	
            int allTimes = 0;  //总次数

            CFunConfigUnitConfig funConfigUnit = Utils.GetHeroVipFunConfigUnit((int)CFunConfig.FUNID.FID_BUY_EP);
            if (funConfigUnit != null)
            {
                allTimes = funConfigUnit.nFunTimes;
            }

            string value = Utils.FormatString("[a2ff00]", sValue, "[-]");
            string times = Utils.FormatString("[a2ff00]", allTimes - nBuyTimes, "/", allTimes, "[-]");

            string time1 = string.Empty;
            string time2 = string.Empty;
            string time3 = Utils.FormatString("[a2ff00]", CConfig.Config.proactiveRevoverTime / 60, "[-]"); 

            if (endLimitValue > 0)
            {
                int nServerTimeStamp = Utils.GetServerTimeStamp();
                int nLeftTime1 = CData.playerInfo.nEPReversionLastTime + CConfig.Config.proactiveRevoverTime;
                int nLeftTime2 = CData.playerInfo.nEPReversionLastTime + CConfig.Config.proactiveRevoverTime * endLimitValue;

                time1 = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime1 - nServerTimeStamp, ":", false, true, false), "[-]");
                time2 = Utils.FormatString("[a2ff00]", Utils.FormatTimeBySec(nLeftTime2 - nServerTimeStamp, ":", true, true, false), "[-]");
            }
            else
            {
                time1 = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("option_reversion_success", CConfig.CString.GetStr("comm_energy")), "[-]");
                time2 = Utils.FormatString("[a2ff00]", CConfig.CString.FormatStr("option_reversion_success", CConfig.CString.GetStr("comm_energy")), "[-]");
            }


            txtTips.text = CConfig.CString.FormatStr("simple_tip_proactive", value, times, time1, time2, time3);
        }
    }
}
