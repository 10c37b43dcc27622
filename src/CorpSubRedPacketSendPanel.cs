/*
 * Shows a send dialog for the packet in CData.corps.selectPacketData: its name, value, emoney cost
 * and a split count, plus a side list of rates to pick from. Awake wires the buttons and
 * subscribes three GameWorld events, which OnDestroy removes again. When LoadUIComplete arrives
 * for this panel, it loads the config and the rate list. Picking a rate only previews it through
 * m_nSelectRate, OK commits it to m_nRate, and Send posts the committed rate and the count through
 * SendRedPacketMsg. A pay-success event or a click on the mask closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpSubRedPacketSendPanel : MonoBehaviour
{
    #region 格子相关数据
    private const int ROW_SPACE = 90;
    #endregion

    #region 赠送红包布局

    GameObject goRedPacket;

    /// <summary>
    /// The dialog sits at posCenter while the rate list is closed and moves left to posOpenAdd
    /// while it is open.
    /// </summary>
    Vector3 posCenter = new Vector3(0f, 0f, 0f);
    Vector3 posOpenAdd = new Vector3(-155f, 0f, 0f);

    ExButton m_btnHelp;
    ExButton m_btnclose;
    ExButton m_btnOpenAdd;

    CorpRedPacketSubSendRedPacketCellBtn m_btnCountDel;
    CorpRedPacketSubSendRedPacketCellBtn m_btnCountAdd;
    ExButton m_btnSend;
    UILabel m_txtName;
    UILabel m_txtValue;
    UILabel m_txtCount;
    UILabel m_txtCostEmoney;
    UILabel m_txtOwnEmoney;

    /// <summary>
    /// Split count chosen with the minus and plus buttons; 0 means not yet set, and SetData
    /// replaces it with nSplitMin.
    /// </summary>
    int m_nRedPacketCount = 0;
    #endregion

    #region 添加红包布局

    GameObject goAdd;

    ExButton m_btnOK;
    UIScrollView m_scView;
    GameObject m_rateCell;
    ScrollViewWrapContent m_wrapBag;
    #endregion

    #region 私有变量

    /// <summary>
    /// Rates for the current config, filled on LoadUIComplete; the list sets the rate-list size and
    /// decides whether btnAdd shows.
    /// </summary>
    List<int> lstRate = new List<int>();
    List<CorpRedPacketSubRateCell> m_listChilds = new List<CorpRedPacketSubRateCell>();

    /// <summary>
    /// Set by SetData from selectPacketData.ucRedDictID. The count handlers read its nSplitMin and
    /// nSplitMax, so they rely on SetData having found a config.
    /// </summary>
    CRedPacketUnitConfig redPacketConfig = null;
    int m_nRate = 1; // 发红包的倍率data
    int m_nSelectRate = 1;// 正在选择的倍率

    #endregion

    #region 生命周期

    void Awake()
    {
        Utils.UIOnClick(this.gameObject, "sprMask", OnClickMaskEvent, true);

        goRedPacket = transform.FindChild("RedPacket").gameObject;
        goRedPacket.transform.localPosition = posCenter;
        m_btnHelp = goRedPacket.transform.FindChild("btnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));
        m_btnclose = goRedPacket.transform.FindChild("btnClose").GetComponent<ExButton>();
        m_btnclose.onClick.Add(new EventDelegate(OnBtnCloseClick));
        m_btnOpenAdd = goRedPacket.transform.FindChild("btnAdd").GetComponent<ExButton>();
        m_btnOpenAdd.onClick.Add(new EventDelegate(OnBtnOpenAddClick));
        m_btnCountDel = goRedPacket.transform.FindChild("countDel").GetComponent<CorpRedPacketSubSendRedPacketCellBtn>();
        m_btnCountDel.EventHanler = OnBtnCountDelClick;
        m_btnCountAdd = goRedPacket.transform.FindChild("countAdd").GetComponent<CorpRedPacketSubSendRedPacketCellBtn>();
        m_btnCountAdd.EventHanler = OnBtnCountAddClick;
        m_btnSend = goRedPacket.transform.FindChild("button").GetComponent<ExButton>();
        m_btnSend.onClick.Add(new EventDelegate(OnBtnSendClick));
        m_txtName = goRedPacket.transform.FindChild("name").GetComponent<UILabel>();
        m_txtValue = goRedPacket.transform.FindChild("value/Label").GetComponent<UILabel>();
        m_txtCount = goRedPacket.transform.FindChild("count").GetComponent<UILabel>();
        m_txtCostEmoney = goRedPacket.transform.FindChild("cost/Label").GetComponent<UILabel>();
        m_txtOwnEmoney = goRedPacket.transform.FindChild("own/Label").GetComponent<UILabel>();



        goAdd = transform.FindChild("Add").gameObject;
        Utils.SetActiveSafety(goAdd, false);
        m_btnOK = goAdd.transform.FindChild("button").GetComponent<ExButton>();
        m_btnOK.onClick.Add(new EventDelegate(OnBtnOKClick));
        m_scView = goAdd.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_rateCell = m_scView.transform.FindChild("rateCell").gameObject;
        Utils.SetActiveSafety(m_rateCell, false);
        m_wrapBag = m_scView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;
        m_listChilds = m_wrapBag.InitChilds<CorpRedPacketSubRateCell>(m_rateCell, 1, 6, 0, ROW_SPACE, false);
        m_wrapBag.InitWrapInfo(ROW_SPACE, string.Empty);


        // Each Regist here has a matching UnRegist in OnDestroy, so keep the pairs in step when
        // adding events.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strCorpRedPacketSelectRate", OnSelectRateEvent);
        EventDispatcher.GameWorld.Regist("strCorpRedPacketActPay", OnActPaySuccessEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpRedPacketSelectRate", OnSelectRateEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpRedPacketActPay", OnActPaySuccessEvent);
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// 加载界面完成
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // LoadUIComplete arrives for other panels too, so the first parameter is checked against
        // this panel's ID.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if (nPanelID != CUIIDDefine.UI_CORP_SUB_RED_PACKET_SEND_PANEL) return null;
        SetData();
        if (redPacketConfig != null)
        {
            // If no config was found, lstRate keeps its previous contents, which are empty at
            // first.
            lstRate = CConfig.redPacket.GetAllRate(redPacketConfig.nID);
        }
        // With one rate or none there is nothing to choose, so the button that opens the rate list
        // is hidden.
        Utils.SetActiveSafety(m_btnOpenAdd.gameObject, lstRate.Count > 1);
        return null;
    }

    /// <summary>
    /// 选择倍数相应的方法
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnSelectRateEvent(params object[] objs)
    {
        m_nSelectRate = EventDispatcher.GetParamValue<int>(0, objs); // 获得正在选择的倍数
        for (int i = 0; i < m_listChilds.Count; i++)
        {
            // Marks the pooled cell whose nRate equals the picked rate and clears the mark on all
            // others.
            m_listChilds[i].isSelect = m_listChilds[i].nRate == m_nSelectRate;
        }
        // Preview: the labels are redrawn with m_nSelectRate, while m_nRate stays unchanged until
        // OK.
        SetData(true);
        return null;
    }


    /// <summary>
    /// 支付成功
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnActPaySuccessEvent(params object[] objs)
    {
        OnBtnCloseClick();
        return null;
    }

    #endregion 

    #region 界面交互

    void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel(4025);
    }

    void OnBtnCloseClick()
    {
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }

    void OnBtnOpenAddClick()
    {
        // Toggles the rate list and moves the dialog to the matching position.
        Utils.SetActiveSafety(goAdd, !goAdd.activeSelf);
        goRedPacket.transform.localPosition = goAdd.activeSelf ? posOpenAdd : posCenter;
        if (goAdd.activeSelf)
        {
            SetAddData();
        }
        else
        {
            // Closing redraws with m_nRate, which drops any uncommitted preview rate from the
            // labels.
            SetData();
        }
    }

    void OnBtnCountDelClick()
    {
        // Decrements first, then disables minus when another step would go below nSplitMin. With
        // nSplitMin 3 and a count of 4, one click gives 3, and 3 - 1 = 2 < 3 disables it. Plus is
        // re-enabled because the count has just dropped.
        m_txtCount.text = --m_nRedPacketCount + "";
        if (!m_btnCountAdd.isEnabled)
        {
            m_btnCountAdd.isEnabled = true;
            m_btnCountAdd.isGrayModel = false;
        }
        if (m_nRedPacketCount - 1 < redPacketConfig.nSplitMin)
        {
            m_btnCountDel.isEnabled = false;
            m_btnCountDel.isGrayModel = true;
        }
        else if (!m_btnCountDel.isEnabled)
        {
            m_btnCountDel.isEnabled = true;
            m_btnCountDel.isGrayModel = false;
        }
    }

    void OnBtnCountAddClick()
    {
        m_txtCount.text = ++m_nRedPacketCount + "";
        if (!m_btnCountDel.isEnabled)
        {
            m_btnCountDel.isEnabled = true;
            m_btnCountDel.isGrayModel = false;
        }
        // Mirrors the minus rule: with nSplitMax 10, going from 9 to 10 gives 10 + 1 = 11 > 10,
        // which disables plus.
        if (m_nRedPacketCount + 1 > redPacketConfig.nSplitMax)
        {
            m_btnCountAdd.isEnabled = false;
            m_btnCountAdd.isGrayModel = true;
        }
        else if (!m_btnCountAdd.isEnabled)
        {
            m_btnCountAdd.isEnabled = true;
            m_btnCountAdd.isGrayModel = false;
        }
    }

    void OnBtnSendClick()
    {
        // The balance is checked against the cost label text, which SetData filled with nCost *
        // (rate - 1).
        if (CData.playerInfo.nEMoney < int.Parse(m_txtCostEmoney.text))
        {
            CUIPanelContral.ShowPayTipsPanel("");
            return;
        }
        if (redPacketConfig != null)
        {
            // The rate is sent as m_nRate - 1, the same offset used for the cost, together with
            // the count shown on the label.
            CData.corps.SendRedPacketMsg(CData.corps.selectPacketData.n64ID, m_nRate - 1, int.Parse(m_txtCount.text));
        }
    }

    void OnBtnOKClick()
    {
        // Commits the previewed rate before the list closes, so the redraws that follow use it.
        m_nRate = m_nSelectRate;
        OnBtnOpenAddClick();
        SetData();
    }

    void OnClickMaskEvent(GameObject go)
    {
        OnBtnCloseClick();
    }
    #endregion 

    #region 赠送红包布局一
    /// <summary>
    /// 3.赠送红包
    /// </summary>
    void SetData(bool bShowPreview = false)
    {
        // bShowPreview selects the uncommitted rate for display only.
        int nRate = bShowPreview ? m_nSelectRate : m_nRate;


        redPacketConfig = CConfig.redPacket.GetRedPacketConfigByID(CData.corps.selectPacketData.ucRedDictID);

        if (redPacketConfig != null)
        {
 
            m_txtName.text = redPacketConfig.strName;
            // Value is nCost * rate and cost is nCost * (rate - 1). With nCost 100 and rate 3,
            // value is 300 and cost is 200; rate 1 costs 0.
            m_txtValue.text = (redPacketConfig.nCost * nRate).ToString();
            m_txtCostEmoney.text = (redPacketConfig.nCost * (nRate - 1)).ToString();
            m_txtOwnEmoney.text = CData.playerInfo.nEMoney.ToString();

            // The count is seeded with nSplitMin only while it is still 0, so later redraws keep
            // the chosen count. Minus starts disabled because the count is at its minimum.
            if (m_nRedPacketCount == 0)
            {
                m_txtCount.text = redPacketConfig.nSplitMin + "";
                m_nRedPacketCount = redPacketConfig.nSplitMin;

                m_btnCountDel.isEnabled = false;
                m_btnCountDel.isGrayModel = true;
            }
        }
    }
    #endregion 

    #region 赠送红包布局二
    void SetAddData()
    {
        InitScrollViewWrapInfo();
    }

    private void InitScrollViewWrapInfo()
    {
        m_wrapBag.minIndex = 0;
        // Each row holds one rate, so the row count equals the number of rates.
        m_wrapBag.maxIndex = lstRate.Count;
        m_wrapBag.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Fills rows like the other wrap lists: row realIndex shows lstRate[realIndex], and rows past
    /// the end are hidden.
    /// </summary>
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);
            if (realIndex < 0)
            {
                return;
            }

            int nIndex = realIndex;
            for (int i = 0; i < 1; i++)
            {
                int nRealIndex = nIndex + i;
                Transform tsfContext = go.transform.FindChild(i.ToString());
                if (null != tsfContext)
                {
                    CorpRedPacketSubRateCell cell = tsfContext.GetComponent<CorpRedPacketSubRateCell>();

                    if (null != cell)
                    {
                        cell.gameObject.SetActive(true);

                        if (nRealIndex < lstRate.Count && nRealIndex >= 0)
                        {
                            // Each cell receives the config, its own rate and the committed
                            // m_nRate.
                            cell.SetData(redPacketConfig, lstRate[nRealIndex], m_nRate);
                        }
                        else
                        {
                            cell.gameObject.SetActive(false);
                            if (i == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }

                }
            }
        }
    }  
    #endregion
}
