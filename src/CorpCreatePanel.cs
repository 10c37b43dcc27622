/*
 * Shows the corp creation form. Awake caches the widgets, binds the buttons and registers the
 * result events. InitScreen fills the placeholders, cost and VIP text and resets the crest to icon
 * 1. It runs from Start and again whenever LoadUIComplete reports this panel's ID. The arrow
 * buttons cycle the crest through icons 1 to 10, reloading the texture each time. The create
 * button checks money, VIP level and name length before calling CreateCorp. The server's answer
 * comes back as events: success destroys the panel, and each failure shows a tip.
 */
using UnityEngine;
using System;

public class CorpCreatePanel : MonoBehaviour
{

    GameObject goMask;
    GameObject goPanel;

    ExButton btnClose;

    UIInput txtCorpName;
    UIInput txtCorpNotice;

    UILabel txtCostMoney;
    UILabel txtVIPDesc;

    UITexture corpImage;
    ExButton btnPrevImage;
    ExButton btnNextImage;

    ExButton btnCreate;
    ExButton btnCancel;
    /// <summary>
    /// Holds the 1-based crest number in the range 1 to 10. It is reset by InitScreen, changed by
    /// the arrow buttons and sent along with CreateCorp.
    /// </summary>
    int nowIconIndex;

    //初始化
    void Awake()
    {
        //先获得本panel中使用到的gameObject
        goMask = transform.FindChild("sprMask").gameObject;
        // The mask and the close button share one handler, so tapping outside the form destroys it
        // just like the close button does.
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;

        goPanel = transform.FindChild("PanelMain").gameObject;
        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;

        corpImage = goPanel.transform.FindChild("iconCorp").GetComponent<UITexture>();
        txtCorpName = goPanel.transform.FindChild("InputCorpName").GetComponent<UIInput>();
        txtCorpNotice = goPanel.transform.FindChild("InputCorpNotice").GetComponent<UIInput>();
        txtVIPDesc = goPanel.transform.FindChild("txtVIPDesc").GetComponent<UILabel>();

        txtCostMoney = goPanel.transform.FindChild("sprMoneyCost/value").GetComponent<UILabel>();
        // This placeholder only lasts until InitScreen writes the configured cost.
        txtCostMoney.text = "x0";

        btnCreate = goPanel.transform.FindChild("btnCreate").GetComponent<ExButton>();
        btnCreate.onClick.Add(new EventDelegate(OnBtnCreateClick));
        btnCancel = goPanel.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClick));

        btnPrevImage = goPanel.transform.FindChild("btnLeftArrow").GetComponent<ExButton>();
        btnPrevImage.onClick.Add(new EventDelegate(OnBtnPrevImageClick));
        btnNextImage = goPanel.transform.FindChild("btnRightArrow").GetComponent<ExButton>();
        btnNextImage.onClick.Add(new EventDelegate(OnBtnNextImageClick));

        //监听事件
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strCorpCreateSuccess", onCreateSuccess);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.Regist("strCorpModifyNoticeFailError", onCreateFailNoticeError);
        EventDispatcher.GameWorld.Regist("strCorpModifyNoticeFailLength", onCreateFailNoticeLength);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateSuccess", onCreateSuccess);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.UnRegist("strCorpModifyNoticeFailError", onCreateFailNoticeError);
        EventDispatcher.GameWorld.UnRegist("strCorpModifyNoticeFailLength", onCreateFailNoticeLength);
    }

    // Use this for initialization
    void Start()
    {
        // InitScreen also runs on LoadUIComplete for this panel, so each time the panel is loaded
        // the crest goes back to the first icon and the texts are refreshed.
        InitScreen();
    }



    /// <summary>
    /// 鼠标点击事件
    /// </summary>
    /// <param name="go"></param>
    void OnClickMaskEvent(GameObject go)
    {
        //删除
        OnDestroyPanel();
    }


    /// <summary>
    /// 删除本面板
    /// </summary>
    void OnDestroyPanel()
    {
        // Destroying the GameObject triggers OnDestroy, which removes every dispatcher
        // registration made in Awake.
        CUIManager.singleton.DestroyUI(gameObject);
    }

    /// <summary>
    /// LoadUIComplete fires for every panel, so only events carrying this panel's ID re-run
    /// InitScreen.
    /// </summary>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int ID = EventDispatcher.GetParamValue<int>(0, objs);
        if (ID == EUIPanelID.ID_CorpCreatePanel)
        {
            InitScreen();
        }
        return null;
    }

    /// <summary>
    /// The name gets an empty placeholder and the notice gets a configured default hint. Since
    /// defaultText is only what an empty input shows, anything already typed is kept.
    /// </summary>
    void InitScreen()
    {
        //初始化家族名称、公告
        txtCorpName.defaultText = string.Empty;
        txtCorpNotice.defaultText = CConfig.CString.GetStr("corp_create_notice_default");

        // The configured cost is turned into text by concatenating it with an empty string.
        txtCostMoney.text = string.Empty + CConfig.Config.corpCreateCostMoney;
        txtVIPDesc.text = CConfig.CString.FormatStr("corp_create_vip_tips", CConfig.Config.corpCreateVIPLevel);

        // The crest restarts at 1, which matches the lower bound that the arrow buttons wrap
        // around.
        nowIconIndex = 1;

        CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
    }



    /// <summary>
    /// 点击创建按钮事件
    /// </summary>
    void OnBtnCreateClick()
    {
        // Both inputs are trimmed before use, so surrounding spaces never reach the length check
        // or the request. Money is checked before VIP level, and VIP level before name length, so
        // only the first failing condition is shown. The notice has no local check, and its errors
        // arrive through the notice failure events.
        string corpName = txtCorpName.value.Trim();
        string corpNotice = txtCorpNotice.value.Trim();

        if (CConfig.Config.corpCreateCostMoney > CData.playerInfo.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel();
            return;
        }
        if (CConfig.Config.corpCreateVIPLevel > CData.playerInfo.nVip)
        {
            CUIPanelContral.ShowVipLevelNotEnoughtTipPanel();
            return;
        }
        if (!Utils.CheckWordLengthValid(corpName, 16))
        {
            CUIPanelContral.ShowTipByKey("corp_name_words_overflow");
            return;
        }
        else
        {
            CData.corps.CreateCorp(corpName, nowIconIndex, corpNotice);
        }
    }
    /// <summary>
    /// 点击取消按钮
    /// </summary>
    void OnBtnCancelClick()
    {
        OnDestroyPanel();
    }
    /// <summary>
    /// 更换前一个图片
    /// </summary>
    void OnBtnPrevImageClick()
    {
        // The crest wraps below the first icon. For example, pressing previous at 1 gives 10, and
        // at 4 gives 3.
        if (nowIconIndex == 1)
        {
            nowIconIndex = 10;
        }
        else
        {
            nowIconIndex--;
        }
        CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
    }
    /// <summary>
    /// 更换下一个图片
    /// </summary>
    void OnBtnNextImageClick()
    {
        // The crest wraps past the last icon. For example, pressing next at 10 gives 1, and at 4
        // gives 5.
        if (nowIconIndex == 10)
        {
            nowIconIndex = 1;
        }
        else
        {
            nowIconIndex++;
        }
        CResManager.singleton.LoadSpecialCorpIconUIRes(corpImage, nowIconIndex);
    }
    /// <summary>
    /// A successful creation closes the form through OnDestroyPanel, which also unregisters every
    /// listener.
    /// </summary>
    object onCreateSuccess(params object[] objs)
    {
        OnDestroyPanel();
        return null;
    }
    object onCreateFailNameLength(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_length");
        return null;
    }
    object onCreateFailNameError(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_unlawful");
        return null;
    }
    object onCreateFailNameRefeat(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_name_repeat");
        return null;
    }
    /// <summary>
    /// Notice errors are reported on the notice modification event names, and they leave the form
    /// open so the text can be corrected.
    /// </summary>
    object onCreateFailNoticeError(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_notice_unlawful");
        return null;
    }
    object onCreateFailNoticeLength(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("err_notice_lengtgh");
        return null;
    }

}
