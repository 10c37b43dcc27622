/*
 * Popup that shows one of two login-time texts, the license notice or the end-user agreement,
 * chosen by UpdateUI. The chosen type is stored so the same text is fetched again when the login
 * string config finishes reloading, but only while this object is itself active. Clicking the mask
 * or the close button hides the object, rather than destroying it, and dispatches
 * loginTipPanelClose.
 */
using UnityEngine;

public class UserLoginPanelSubTip : MonoBehaviour
{
    private GameObject goMask;
    private GameObject goPanel;
    private ExButton btnClose;
    private UIScrollView scrollView;
    private UILabel lblTitle;
    private UILabel lblContent;
    private UILabel lblTip;

    /// <summary>
    /// The last type passed to UpdateUI, used again when the config reloads.
    /// </summary>
    private TIP_TYPE nTipType;

    public enum TIP_TYPE
    {
        TIP_TYPE_LINCENSE,			//公告协议
        TIP_TYPE_SELVARIA_EULA,	    //游戏内最终用户协议
    }

    void Awake()
    {
        goMask = this.transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        goPanel = this.transform.FindChild("PanelMain").gameObject;
        lblTip = goPanel.transform.FindChild("Tip").GetComponent<UILabel>();
        lblTitle = goPanel.transform.FindChild("sprTitle/txtTitle").GetComponent<UILabel>();
        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;
        scrollView = goPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        lblContent = scrollView.transform.FindChild("txtInfo").GetComponent<UILabel>();

        EventDispatcher.GameWorld.Regist(EventID.loginStringConfigReloadComplete, OnLoadLoginStringConfigComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventID.loginStringConfigReloadComplete, OnLoadLoginStringConfigComplete);
    }

    private object OnLoadLoginStringConfigComplete(params object[] objs)
    {
        // activeSelf ignores parents, so a panel that is active under a hidden parent still
        // refreshes.
        if (this.gameObject.activeSelf)
        {
            UpdateUI(nTipType);
        }

        return null;
    }

    private void OnClickMaskEvent(GameObject go)
    {
        this.gameObject.SetActive(false);
        EventDispatcher.GameWorld.DispatchEvent(EventID.loginTipPanelClose);
    }

    public void UpdateUI(TIP_TYPE nType)
    {
        nTipType = nType;

        string txtTitle = string.Empty;
        string txtContent = string.Empty;
        string txtTip = string.Empty;
        switch (nTipType)
        {
            case TIP_TYPE.TIP_TYPE_LINCENSE:
                {
                    txtTitle = CConfig.CString.GetStr("strLoginLincenseTitle");
                    txtContent += CConfig.CString.GetStr("strLoginLincenseTip");
                    txtTip = string.Empty;
                    break;
                }
            // The agreement type sets no tip, so the bottom label stays empty.
            case TIP_TYPE.TIP_TYPE_SELVARIA_EULA:
                {
                    txtTitle = CConfig.CString.GetStr("str_login_eula_selvaria_title");
                    txtContent += CConfig.CString.GetStr("str_login_eula_selvaria_tip");
                    break;
                }
            // An unknown type clears all three labels.
            default:
                break;
        }

        // Scrolls back to the start before the new content is set.
        scrollView.ResetPosition();

        lblTitle.text = txtTitle;
        lblContent.text = txtContent;
        lblTip.text = txtTip;
    }
}
