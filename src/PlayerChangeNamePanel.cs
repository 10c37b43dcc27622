/*
 * Runs the rename panel. Awake caches the name input, wires the random-name and confirm buttons,
 * sets the title and tip texts, and hides the name container until LoadUIComplete arrives with
 * this panel's ID. Confirming checks that the name is non-empty and within length, then requests
 * the rename through the item data. Result events come back through the dispatcher: failures show
 * tips, success shows a tip and pops the panel, and the choose-name flag closes it and starts a
 * duplicate query. Every handler registered in Awake is unregistered in OnDestroy.
 */
using UnityEngine;

/// <summary>
/// 玩家改名界面。
/// </summary>
public class PlayerChangeNamePanel : MonoBehaviour
{
    /// <summary>
    /// for 主界面
    /// </summary>
    private UIWidget m_wdgName;
    /// <summary>
    /// for 姓名输入框
    /// </summary>
    private UIInput m_inputName;

    void Awake()
    {
        m_wdgName = transform.FindChild("NameContainer").GetComponent<UIWidget>();
        m_inputName = m_wdgName.transform.FindChild("hero/Input").GetComponent<UIInput>();

        ExButton m_btnRandomName = m_wdgName.transform.FindChild("hero/btnRandom").GetComponent<ExButton>();
        m_btnRandomName.onClick.Add(new EventDelegate(OnBtnRandomClick));
        ExButton m_btnOk = m_wdgName.transform.FindChild("hero/btnOK").GetComponent<ExButton>();
        m_btnOk.onClick.Add(new EventDelegate(OnBtnEnterGameClick));

        UILabel lblTitle1 = m_wdgName.transform.FindChild("hero/Title1").GetComponent<UILabel>();
        if (null != lblTitle1)
        {
            lblTitle1.text = CConfig.CString.FormatStr("str_change_name_title");
        }

        UILabel lblContent = m_wdgName.transform.FindChild("hero/Label").GetComponent<UILabel>();
        if (null != lblContent)
        {
            lblContent.text = CConfig.CString.GetStr("str_role_name_tip");
        }

        // Kept hidden until OnLoadUIComplete sees this panel's ID.
        m_wdgName.gameObject.SetActive(false);

        Utils.UIOnClick(gameObject, "NameContainer/Mask", OnClosePanel, true);
        // Each Regist here has a matching UnRegist in OnDestroy. Add or remove events in both
        // places together.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameLengthLimit",OnNewbieGuideNameLengthLimit);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameIllegal",OnNewbieGuideNameLengthIllegal);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameRepeat",OnNewbieGuideNameLengthRepeat);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChooseNameFlag", OnNewbieGuideChooseName);
        EventDispatcher.GameWorld.Regist("syncNewbieGuideChangeNameSuccess", OnNewbieGuideChangeNameSuccess);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameLengthLimit",OnNewbieGuideNameLengthLimit);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameIllegal",OnNewbieGuideNameLengthIllegal);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameRepeat",OnNewbieGuideNameLengthRepeat);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChooseNameFlag", OnNewbieGuideChooseName);
        EventDispatcher.GameWorld.UnRegist("syncNewbieGuideChangeNameSuccess", OnNewbieGuideChangeNameSuccess);
    }

    /// <summary>
    /// for 关闭界面事件回掉。
    /// </summary>
    /// <param name="go"></param>
    private void OnClosePanel(GameObject go)
    {
        // A mask click destroys the panel, while the result handlers use CloseUI, which pops it
        // instead.
        CUIManager.singleton.DestroyUI(gameObject);
    }

    /// <summary>
    /// for 随机生成一个名字。
    /// </summary>
    private void RandomName()
    {
        // Overwrites whatever the player has typed.
        m_inputName.value = CConfig.Name.GetNewMaleName();
    }

    /// <summary>
    /// for 点击了随机取名按钮。
    /// </summary>
    private void OnBtnRandomClick()
    {
        RandomName();
    }

    /// <summary>
    /// for 进入游戏。
    /// </summary>
    private void OnBtnEnterGameClick()
    {
        // An empty name is ignored with no tip.
        if (string.IsNullOrEmpty(m_inputName.value))
        {
            return;
        }
        // The name is checked against 16 before sending. A failure shows the same tip as the
        // length-limit event.
        if (!Utils.CheckWordLengthValid(m_inputName.value, 16))
        {
            CUIPanelContral.ShowTipByKey("operaChooseNameLengthErr");
            return;
        }
		// Only sends the request. The outcome arrives later through the events registered in
		// Awake.
		Singleton<CItemData>.singleton.UseItemChangeName(1,m_inputName.value);
    }

    /// <summary>
    /// for LoadUIComplete事件回掉。
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnLoadUIComplete(params object[] objs)
    {
        // LoadUIComplete is broadcast for every panel, so the first parameter is compared with
        // this panel's ID.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (CUIIDDefine.UI_PLAYER_CHANGE_NAME != nUIPanelID)
        {
            return null;
        }

        m_wdgName.gameObject.SetActive(true);
        return null;
    }

    /// <summary>
    /// for ShowUIComplete事件回掉。
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    object OnShowUIEvent(params object[] objs)
    {
        // With this panel's ID, fills the input with a random name; other IDs are ignored.
        int nUIPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (CUIIDDefine.UI_PLAYER_CHANGE_NAME != nUIPanelID)
        {
            return null;
        }
        RandomName();

        return null;
    }

    object OnNewbieGuideNameLengthLimit(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("operaChooseNameLengthErr");
        return null;
    }

    object OnNewbieGuideNameLengthIllegal(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("operaChooseNameIllegal");
        return null;
    }

    object OnNewbieGuideNameLengthRepeat(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("operaChooseNameRepeat");
        return null;
    }


    object OnNewbieGuideChooseName(params object[] objs)
    {
        // The panel closes before the duplicate query is sent.
        CloseUI();

        //点击名字确认之后再此进行查重操作
        CData.role.QueryDuplicateEstablish();
        return null;
    }



    void CloseUI()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    /// <summary>
    /// Shows the success tip and pops the panel.
    /// </summary>
    object OnNewbieGuideChangeNameSuccess(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_change_name_success");
        CloseUI();
        return null;
    }
}
