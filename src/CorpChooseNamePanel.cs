/*
 * Lets the player rename their corp. Awake caches the widgets and hides the name form. It also
 * decides whether the Free label or a price is shown, and registers the dispatcher handlers. The
 * form becomes visible only when a LoadUIComplete event carries this panel's ID. The OK button
 * checks the input locally and then calls ChangeCorpsName. The results come back as dispatcher
 * events: failures show tips, and success pops the panel.
 */
using UnityEngine;

public class CorpChooseNamePanel : MonoBehaviour {

    const float DEFAULT_TIME_BLACK = 3.0f;

    UIWidget m_wdgName;
    UIInput m_inputName;
    UILabel m_freeLabel;
    UISprite m_sprCoin;
    UILabel m_costLabel;

    void Awake()
    {
        m_wdgName = transform.FindChild("NameContainer").GetComponent<UIWidget>();

        m_inputName = m_wdgName.transform.FindChild("hero/Input").GetComponent<UIInput>();
        ExButton btnCreate = m_wdgName.transform.FindChild("hero/btnOK").GetComponent<ExButton>();
        btnCreate.onClick.Add(new EventDelegate(OnBtnEnterGameClick));
        UILabel sTitle = m_wdgName.transform.FindChild("hero/Title1").GetComponent<UILabel>();
        if(sTitle != null)
        {
            sTitle.text = CConfig.CString.FormatStr("corp_change_name_title");
        }
        m_freeLabel = m_wdgName.transform.FindChild("hero/cost/Free").GetComponent<UILabel>();
        m_sprCoin = m_wdgName.transform.FindChild("hero/cost/coin").GetComponent<UISprite>();
        m_costLabel = m_wdgName.transform.FindChild("hero/cost/coin/value").GetComponent<UILabel>();
        // A price is shown only when the configured cost is above zero and the current corp name
        // is not flagged as a repeat. For example, a cost of 100 on a normal name shows "100" with
        // Free hidden. A cost of 0, or a repeated name, shows Free with a blank price.
        if(CConfig.Config.nCorpChangeNameNeedEmoney>0 && !CData.corps.IsRepeatCorpsName())
        {
            Utils.SetActiveSafety(m_freeLabel.gameObject, false);
            m_costLabel.text = CConfig.Config.nCorpChangeNameNeedEmoney.ToString();
        }
        else
        {
            Utils.SetActiveSafety(m_freeLabel.gameObject, true);
            m_costLabel.text = string.Empty;
        }
        // The form stays hidden until OnLoadUIComplete sees this panel's ID, so it does not appear
        // before the UI load has finished.
        m_wdgName.gameObject.SetActive(false);
        Utils.UIOnClick(gameObject, "collider", OnClosePanel);

        // Each registration here is matched by an UnRegist in OnDestroy, so the handlers stay
        // bound exactly as long as the panel object exists.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.Regist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.Regist("strCorpChangeNameSuccess", OnCorpChangeNameSuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameLengthLimit", onCreateFailNameLength);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameError", onCreateFailNameError);
        EventDispatcher.GameWorld.UnRegist("strCorpCreateFailNameRepeat", onCreateFailNameRefeat);
        EventDispatcher.GameWorld.UnRegist("strCorpChangeNameSuccess", OnCorpChangeNameSuccess);
    }

    /// <summary>
    /// The background collider destroys the panel outright, while CloseUI pops it through the UI
    /// manager.
    /// </summary>
    void OnClosePanel(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject);
    }

    /// <summary>
    /// The checks run in a fixed order, and each one returns early. An empty input does nothing and
    /// a name equal to the current one shows a tip. Too little money closes this panel before
    /// opening the pay tips, and a name failing the 16 limit of CheckWordLengthValid shows an
    /// overflow tip. Only input that passes every check sends the change request, and its outcome
    /// arrives later through the registered events.
    /// </summary>
    void OnBtnEnterGameClick()
    {
        if(string.IsNullOrEmpty(m_inputName.value))
        {
            return;
        }
        if(CData.playerInfo.strCorpName == m_inputName.value)
        {
            CUIPanelContral.ShowTipByKey("corp_change_name_same_name");
            return;
        }
        if(CData.playerInfo.nEMoney< CConfig.Config.nCorpChangeNameNeedEmoney)
        {
            CloseUI();
            CUIPanelContral.ShowPayTipsPanel();
            return;
        }
        if(!Utils.CheckWordLengthValid(m_inputName.value, 16))
        {
            CUIPanelContral.ShowTipByKey("corp_name_words_overflow");
            return;
        }
        CData.corps.ChangeCorpsName(m_inputName.value);
    }

    /// <summary>
    /// LoadUIComplete is broadcast for every panel, so events carrying other panel IDs are ignored.
    /// </summary>
    private object OnLoadUIComplete(params object[] objs)
    {
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if(panelID != EUIPanelID.ID_CorpChangeNamePanel)
        {
            return null;
        }
        m_wdgName.gameObject.SetActive(true);
        return null;
    }

    void CloseUI()
    {
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// The three failure handlers listen on the same event names as the corp creation panel. If
    /// both panels exist, each of them shows its tip.
    /// </summary>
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
    /// The tip is shown first and the panel is popped afterwards, so a successful rename always
    /// closes the form.
    /// </summary>
    object OnCorpChangeNameSuccess(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("corp_change_name_success");
        CloseUI();
        return null;
    }

}
