/*
 * Runs a panel for buying coins with premium currency, one at a time or in batches, plus chest
 * rewards unlocked by the daily purchase count. Awake builds the chest buttons from config, wires
 * the click handlers and subscribes to dispatcher events, with the panel kept invisible at first.
 * When the panel's load event arrives, the VIP purchase cap is read and the count is requested.
 * The count reply (or a purchase success) stores the counters and calls UpdateUI, which recomputes
 * costs and button and chest states. Purchase and chest clicks only send requests through the
 * player info object and wait for those events.
 */
using System.Collections.Generic;
using UnityEngine;


public class MidasPanel : MonoBehaviour
{
    GameObject goBGMask;
    GameObject goMainPanel;

    private UILabel uiLabelMoney;
    private UILabel uiLabelCoin;
    private UILabel uiLabelCount;

    private UILabel uiLabelFreeOne;
    private UISlider uiSliderBar;
    private ExButton m_btnAddTime;
    private ExButton m_btnBuyTen;
    private UILabel uiLabelTenCost;
    private UILabel uiLabelTenTime;
    private UILabel uiLabelRefreshTime;
    GameObject objPanelBuyTen;
    GameObject objEffect;

    ExButton btnOK;
    /// <summary>
    /// Purchases used so far; it drives costs, the progress bar and chest eligibility, and is set
    /// only from the network replies.
    /// </summary>
    private int nUseTimes;
    /// <summary>
    /// VIP-dependent purchase cap, filled in OnLoadUIComplete; it stays 0 if no VIP config entry is
    /// found.
    /// </summary>
    private int nMaxTimes;
    /// <summary>
    /// Price of the next single purchase, recomputed in UpdateUI; 0 means the next one is free.
    /// </summary>
    private int nOneCost;
    private int nTenCost;
    private int nTenCoin;
    /// <summary>
    /// How many purchases the batch button buys: 10, or fewer when the cap is closer than that.
    /// </summary>
    private int nManyTime;
    private int nOpenChestTime = 0; //领取宝箱的次数，
    private int nMaxBoxTime;//宝箱最大次数
    List<CAwardUnitConfig> awardList = new List<CAwardUnitConfig>();
    /// <summary>
    /// The chest lists below are parallel, with entry i of each belonging to the chest built in
    /// Awake's loop at index i.
    /// </summary>
    List<ExButton> btnBoxList = new List<ExButton>();
    List<GameObject> goBoxEffectList = new List<GameObject>();
    List<MidasBox> boxInfoList = new List<MidasBox>();
    private UIPanel m_Panel;
    // Use this for initialization
    void Awake()
    {
        m_Panel = this.gameObject.GetComponent<UIPanel>();//刚打开时的获取推送界面还没有数据，所以alpha暂时为0
        m_Panel.alpha = 0;

        goMainPanel = transform.FindChild("MainPanel").gameObject;
        uiSliderBar = goMainPanel.transform.FindChild("ProgressBar").GetComponent<UISlider>();

        uiLabelMoney = goMainPanel.transform.FindChild("Money").GetComponent<UILabel>();
        uiLabelCoin = goMainPanel.transform.FindChild("Coin").GetComponent<UILabel>();
        uiLabelCount = goMainPanel.transform.FindChild("Count").GetComponent<UILabel>();

        uiLabelFreeOne = goMainPanel.transform.FindChild("btnOK/txt").GetComponent<UILabel>();
        uiLabelTenCost = goMainPanel.transform.FindChild("btnBuyTen/cost").GetComponent<UILabel>();
        uiLabelTenTime = goMainPanel.transform.FindChild("btnBuyTen/time").GetComponent<UILabel>();
        uiLabelRefreshTime = goMainPanel.transform.FindChild("Tip3").GetComponent<UILabel>();

        btnOK = goMainPanel.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(this.OnClickOK));
        m_btnBuyTen = goMainPanel.transform.FindChild("btnBuyTen").GetComponent<ExButton>();
        m_btnBuyTen.onClick.Add(new EventDelegate(this.OnClickTenOK));

        m_btnAddTime = goMainPanel.transform.FindChild("btnAddTime").GetComponent<ExButton>();
        // The add-time button shares the batch purchase handler; UpdateUI shows it only once the
        // cap is reached.
        m_btnAddTime.onClick.Add(new EventDelegate(this.OnClickTenOK));

        ExButton btnCancel = goMainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(this.OnClickCancel));

        objPanelBuyTen = transform.FindChild("TenBuyPanel").gameObject;
        ExButton btnTenOK = objPanelBuyTen.transform.FindChild("PanelMain/btnOK").GetComponent<ExButton>();
        btnTenOK.onClick.Add(new EventDelegate(this.OnClickTenOK));
        ExButton btnTenCancel = objPanelBuyTen.transform.FindChild("PanelMain/btnCancel").GetComponent<ExButton>();
        btnTenCancel.onClick.Add(new EventDelegate(this.OnClickTenCancel));
        ExButton btnClose = objPanelBuyTen.transform.FindChild("PanelMain/btnClose").GetComponent<ExButton>();
        btnClose.onClick.Add(new EventDelegate(this.OnClickTenCancel));
        UIEventListener.Get(transform.FindChild("sprMask").gameObject).onClick = OnClickMask;
        objPanelBuyTen.SetActive(false);

        // Chest award previews are looked up by chest index, so entry i describes chest i.
        awardList = CConfig.Award.GetAllBuyCoinAward();


        ExButton box1Btn = goMainPanel.transform.FindChild("ProgressBar/box1").GetComponent<ExButton>();
        ExButton box2Btn = goMainPanel.transform.FindChild("ProgressBar/box2").GetComponent<ExButton>();
        ExButton box3Btn = goMainPanel.transform.FindChild("ProgressBar/box3").GetComponent<ExButton>();

        // The list must be non-empty, and its last value is taken as the top of the progress bar,
        // so it is expected in ascending order.
        List<int> nBoxTimelist = CConfig.Config.GetOpenMidasChest();

        //取最后一个数的最大数作为进度条的最大值
        nMaxBoxTime = nBoxTimelist[nBoxTimelist.Count - 1];

        // Chest 0 is cloned from the box1 template, chest 1 from box2, and every later chest from
        // box3.
        for(int i = 0;i < nBoxTimelist.Count; i++)
        {
            GameObject goBox = null;
            if(i == 0)
            {
                goBox = NGUITools.AddChild(uiSliderBar.gameObject, box1Btn.gameObject);
            }
            if (i == 1)
            {
                goBox = NGUITools.AddChild(uiSliderBar.gameObject, box2Btn.gameObject);
            }
            if (i >1)
            {
                goBox = NGUITools.AddChild(uiSliderBar.gameObject, box3Btn.gameObject);
            }
            // The x position is the chest's threshold as a share of the bar's 500 units, e.g.
            // thresholds {5, 10, 20} give x = 125, 250 and 500.
            float fPosX = (float)nBoxTimelist[i]/(float)nMaxBoxTime* 500;
            goBox.transform.localPosition = new Vector3(fPosX, 5);
            goBox.SetActive(true);
            UILabel uilabel = goBox.transform.FindChild("Label").GetComponent<UILabel>();
            uilabel.text = CConfig.CString.FormatStr("common_times", nBoxTimelist[i]);
            UIEventListener.Get(goBox).onClick = OnClickBox;

            MidasBox boxInfo = goBox.GetComponent<MidasBox>();
            boxInfo.nIndex = i;
            boxInfo.nTime = nBoxTimelist[i];

            boxInfoList.Add(boxInfo);

            ExButton btnBox = goBox.GetComponent<ExButton>();
            btnBoxList.Add(btnBox);

            GameObject goBoxEffect = goBox.transform.FindChild("UI_BaoXiang_2").gameObject;
            goBoxEffectList.Add(goBoxEffect);
            NGUITools.RegisterUIEffect(goBoxEffect);
        }

        // Subscribed here and removed in OnDestroy, so the dispatcher does not call into a
        // destroyed panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("coinQueryBuyTimes", OnUpdateTimes);
        EventDispatcher.GameWorld.Regist("coinBuySuccess", OnBuySuccess);
        EventDispatcher.GameWorld.Regist("strHideTopBuyPanel", OnHideEvent);
    }

    private void OnCloseClick(GameObject go)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("coinQueryBuyTimes", OnUpdateTimes);
        EventDispatcher.GameWorld.UnRegist("coinBuySuccess", OnBuySuccess);
        EventDispatcher.GameWorld.UnRegist("strHideTopBuyPanel", OnHideEvent);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        int uiId = EventDispatcher.GetParamValue<int>(0, objs);
        // The load event is broadcast for every UI, so only this panel's own id is handled.
        if (uiId != CUIIDDefine.UI_COIN_BUY_PANEL)
            return null;

        // The purchase cap comes from function 2007's entry for the player's VIP level; the query
        // after it answers through OnUpdateTimes.
        CFunConfigUnitConfig unit = CConfig.FunConfig.GetVipFunConfigUnit(2007, CData.playerInfo.nVip);
        if (unit != null)
        {
            nMaxTimes = unit.nFunTimes;
        }
        CData.playerInfo.QueryCoinBuyTimes();
        return null;
    }


    object OnUpdateTimes(params object[] objs)
    {
        Network.stCoinBuyOpt pkOpt = EventDispatcher.GetParamValue<Network.stCoinBuyOpt>(0, objs);
        if (pkOpt == null)
            return null;
        // The chest-open count is updated only here, not in OnBuySuccess.
        nUseTimes = pkOpt.ucBuyTimes;
        nOpenChestTime = pkOpt.ucOpenChestTime; 
        UpdateUI();
        m_Panel.alpha = 1;//界面请求时将alpha设置为1
        return null;
    }

    object OnBuySuccess(params object[] objs)
    {
        Network.stCoinBuyOpt pkOpt = EventDispatcher.GetParamValue<Network.stCoinBuyOpt>(0, objs);
        // Shows the gained amount, then takes the new count from the same reply and refreshes the
        // panel.
        CUIPanelContral.ShowTipByKey("buy_coin_success", pkOpt.nGainMoney);

        nUseTimes = pkOpt.ucBuyTimes;
        objPanelBuyTen.SetActive(false);

        UpdateUI();
        return null;
    }

    object OnHideEvent(params object[] objs)
    {

        return null;
    }

    #region "Event"
    void OnClickOK()
    {
        // With too little premium currency the pay prompt is shown and nothing is sent.
        if (nOneCost > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        // IsOverTime returns true, and shows its own prompt, once the cap is reached, so the
        // purchase is then skipped.
        if (!IsOverTime())
        {
            CData.playerInfo.BuyCoinOpt(1);
            CGlobalData.strCommonAwardPanelTitle = string.Empty;
        }
    }

    void OnClickBox(GameObject go)
    {
        MidasBox boxInfo = go.GetComponent<MidasBox>();
        // Chests are claimed in order, so a chest index at or beyond the opened count is still
        // unclaimed; together with reaching its threshold that lets a click send the open request,
        // which carries no index.
        if (nOpenChestTime <= boxInfo.nIndex && nUseTimes >= boxInfo.nTime)
        {
            CData.playerInfo.OpenMidasChest();
            return;
        }
        // Otherwise, whether already claimed or not yet reached, the click only previews that
        // chest's award.
        if (awardList.Count > boxInfo.nIndex)
        {
            //Award By ID 
            CUIPanelContral.ShowBoxAwardTipsPanel(awardList[boxInfo.nIndex], string.Empty);
        }
    }

    void OnClickBox1()
    {
        if (nOpenChestTime == 0 && nUseTimes > 5)
        {
            CData.playerInfo.OpenMidasChest();
        }
        if (awardList.Count > 0)
        {
            //Award By ID 
            CUIPanelContral.ShowBoxAwardTipsPanel(awardList[0], string.Empty);
        }
    }

    void OnClickBox2()
    {
        if (nOpenChestTime == 1 && nUseTimes > 10)
        {
            CData.playerInfo.OpenMidasChest();
        }
        if (awardList.Count > 1)
        {
            //Award By ID 
            CUIPanelContral.ShowBoxAwardTipsPanel(awardList[1], string.Empty);
        }
    }

    void OnClickBox3()
    {
        if (nOpenChestTime == 2 && nUseTimes > 20)
        {
            CData.playerInfo.OpenMidasChest();
        }
        if (awardList.Count > 2)
        {
            //Award By ID 
            CUIPanelContral.ShowBoxAwardTipsPanel(awardList[2], string.Empty);
        }
    }

    void OnClickTenOK()
    {
        // The same currency and cap checks as a single purchase, but against the summed batch
        // price.
        if (nTenCost > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);

            return;
        }
        if (!IsOverTime())
        {
            CData.playerInfo.BuyCoinOpt(nManyTime);
            CGlobalData.strCommonAwardPanelTitle = string.Empty;
        }
    }

    void OnClickMask(GameObject go)
    {
        CloseUI();
    }

    void OnClickTenCancel()
    {
        objPanelBuyTen.SetActive(false);
    }

    void UpdateUI()
    {
        // Both costs are reset first because the batch cost is accumulated below.
        nOneCost = 0;
        nTenCost = 0;

        // The price table for function 2007 is looked up by purchase count, so the next purchase's
        // price is the entry at the current count.
        CFunCostUnitConfig unitCost = CConfig.FunCostConfig.GetCountFunConfigUnit(2007, nUseTimes);
        if (unitCost != null)
        {
            nOneCost = unitCost.nCost;
        }

        nManyTime = 10;
        // E.g. with nUseTimes 95 and a cap of 100 the batch is 5; at or past the cap it is 0 or
        // negative and the summing loop below does not run.
        if (nUseTimes + 10 > nMaxTimes)
        {
            nManyTime = nMaxTimes - nUseTimes;
        }
        // The batch price adds the prices of purchases nUseTimes through nUseTimes + nManyTime -
        // 1, so rising prices are counted per step.
        for (int i = 0; i < nManyTime; i++)
        {
            unitCost = CConfig.FunCostConfig.GetCountFunConfigUnit(2007, nUseTimes + i);
            if (unitCost != null)
            {
                nTenCost += unitCost.nCost;
            }
        }

        int nLev = CData.playerInfo.nLev;
        CAwardUnitConfig unitAw = CConfig.Award.GetUniqueAwardByTypeID(56, nLev);
        if (unitAw != null)
        {
            // The displayed coin gain is the level-based award value times the activity multiplier
            // read for type 51.
            float _fCoin = unitAw.awardValue0 * CConfig.ActivityType.GetCopyDoubleAward(51);
            uiLabelCoin.text = _fCoin.ToString();
        }

        // A free single purchase shows the free text in place of the price label.
        if (nOneCost == 0)
        {
            uiLabelFreeOne.gameObject.SetActive(true);
            uiLabelMoney.gameObject.SetActive(false);
        }
        else
        {
            uiLabelFreeOne.gameObject.SetActive(false);
            uiLabelMoney.gameObject.SetActive(true);
            uiLabelMoney.text = nOneCost.ToString();
        }

        uiLabelCount.text = nUseTimes.ToString() + "/" + nMaxTimes.ToString();

        // The bar is scaled to the last chest's threshold rather than to the purchase cap.
        uiSliderBar.value = (float)nUseTimes/ (float)nMaxBoxTime;
        uiLabelTenCost.text = nTenCost.ToString();
        uiLabelTenTime.text = CConfig.CString.FormatStr("common_times", nManyTime);
        uiLabelRefreshTime.text = CConfig.CString.FormatStr("common_refresh_time");

        for(int i = 0 ; i < btnBoxList.Count; i++)
        {
            // Turns the glow on for a chest that is unclaimed and whose threshold has been
            // reached.
            if (nOpenChestTime <= boxInfoList[i].nIndex && nUseTimes >= boxInfoList[i].nTime)
            {
                goBoxEffectList[i].SetActive(true);
            }
            // Chests below the opened count are already claimed: their glow is turned off and they
            // are marked as awarded, overriding the step above.
            if ( i < nOpenChestTime)
            {
                goBoxEffectList[i].SetActive(false);
                boxInfoList[i].SetAward(true);
            }
            else
            {
                boxInfoList[i].SetAward(false);
            }
        }

        // Below the cap the batch and single buttons are shown; at the cap the add-time button
        // takes the batch button's place.
        if (nMaxTimes > nUseTimes)//如果还没点满，切换按钮
        {
            m_btnBuyTen.gameObject.SetActive(true);
            m_btnAddTime.gameObject.SetActive(false);
            btnOK.gameObject.SetActive(true);
        }
        else//已点满，切换按钮
        {
            m_btnBuyTen.gameObject.SetActive(false);
            m_btnAddTime.gameObject.SetActive(true);
            // At the cap the single button and price label are hidden only when the next price is
            // 0, so a paid single button keeps its current state.
            if (nOneCost == 0)
            {
                if (btnOK.gameObject.activeSelf)
                {
                    btnOK.gameObject.SetActive(false);
                }
                if (uiLabelMoney.gameObject.activeSelf)
                {
                    uiLabelMoney.gameObject.SetActive(false);
                }
            }

        }
    }

    void OnClickCancel()
    {
        CloseUI();
    }

    void CloseUI()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    bool IsOverTime()
    {
        // Purchases remain while the count is below the cap; otherwise the prompt for buying more
        // is shown.
        if (nMaxTimes > nUseTimes)
        {
            return false;
        }
        CUIPanelContral.ShowMoneyBuyTipPanel();
        return true;
    }
    #endregion
}
