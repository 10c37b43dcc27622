/*
 * Phone-and-password login page. OnEnable fills the number field from the saved auto-login user or
 * with a prompt text. The login, modify and forget buttons build the full number from the
 * area-code popup label plus the typed digits before handing it to CSDKLogin. The show toggle
 * switches the password field between plain and masked display.
 */
using UnityEngine;

public class CRalsavikPage : MonoBehaviour
{

    GameObject goBtnClose;
    GameObject goBtnReturn;
    GameObject goBtnForget;
    GameObject goBtnModify;
    GameObject goBtnLogin;
    CSDKLogin sdkLogin;

    UIPopupList popupList;
    UILabel uiLabelPopup;

    /// <summary>
    /// The number and password objects each carry both a UILabel and a UIInput, and the code sets
    /// both so the shown text matches the stored value.
    /// </summary>
    UILabel uiLabelNumber;
    UIInput uiInputNumber;
    UILabel uiLabelPassword;
    UIInput uiInputPassword;

    UIToggle uiToggleShow;
    void Awake()
    {
        sdkLogin = transform.parent.GetComponent<CSDKLogin>();

        goBtnClose = transform.FindChild("btnClose").gameObject;
        Utils.UIOnClick(gameObject, "btnClose", OnBtnClose);

        goBtnReturn = transform.FindChild("btnReturn").gameObject;
        Utils.UIOnClick(gameObject, "btnReturn", OnBtnReturn);

        goBtnForget = transform.FindChild("btnForget").gameObject;
        Utils.UIOnClick(gameObject, "btnForget", OnBtnForget);

        goBtnModify = transform.FindChild("btnModify").gameObject;
        Utils.UIOnClick(gameObject, "btnModify", OnBtnModify);

        goBtnLogin = transform.FindChild("btnLogin").gameObject;
        Utils.UIOnClick(gameObject, "btnLogin", OnBtnLogin);

        popupList = transform.FindChild("popupList").GetComponent<UIPopupList>();
        popupList.onChange.Add(new EventDelegate(OnSelect));
        uiLabelPopup = popupList.transform.FindChild("Label").GetComponent<UILabel>();

        uiLabelNumber = transform.FindChild("number").GetComponent<UILabel>();
        uiInputNumber = transform.FindChild("number").GetComponent<UIInput>();
        uiInputNumber.blankTexColor = Color.black;

        uiLabelPassword = transform.FindChild("password").GetComponent<UILabel>();
        uiInputPassword = transform.FindChild("password").GetComponent<UIInput>();
        uiInputPassword.blankTexColor = Color.black;

        uiToggleShow = transform.FindChild("toggle").GetComponent<UIToggle>();
        uiToggleShow.onChange.Add(new EventDelegate(OnShow));
    }

    void OnEnable()
    {
        // With a saved user, the number is prefilled and the password is left as it was. Otherwise
        // both number widgets get the localized prompt string and the password is cleared.
        string autoAccount = CLocalDataManager.singleton.GetAutoLoginSDKUser();
        if (!string.IsNullOrEmpty(autoAccount))
        {
            uiLabelNumber.text = autoAccount;
            uiInputNumber.value = autoAccount;
        }
        else
        {
            uiLabelNumber.text = CConfig.CString.GetStr("strPlatformSDKDIYIBOBindingInputTelTip");
            uiInputNumber.value = CConfig.CString.GetStr("strPlatformSDKDIYIBOBindingInputTelTip");
            uiInputPassword.value = string.Empty;
            uiLabelPassword.text = string.Empty;
        }
    }

    public void OnBtnClose(GameObject go)
    {
        sdkLogin.HidePage();
    }
    public void OnBtnReturn(GameObject go)
    {
        sdkLogin.ShowLoginPage();
    }
    public void OnBtnForget(GameObject go)
    {
        sdkLogin.ShowForgetPage();
    }
    public void OnBtnModify(GameObject go)
    {
        // Only an empty number is rejected here; the number is then combined with the area code in
        // the same way as in OnBtnLogin.
        if (uiInputNumber.value == string.Empty)
        {
            CUIPanelContral.ShowTipByKey("sdk_input_tel");
            return;
        }
        string areaCode = uiLabelPopup.text;
        // Strips the first character of the popup label, so "+12" gives "12", which is then
        // prefixed to the typed number.
        areaCode = areaCode.Substring(1, areaCode.Length - 1);
        string phoneNumber = uiInputNumber.value;
        sdkLogin.ShowModifyPage(areaCode + phoneNumber);

    }
    public void OnBtnLogin(GameObject go)
    {
        string areaCode = uiLabelPopup.text;
        areaCode = areaCode.Substring(1, areaCode.Length - 1);
        string phoneNumber = uiInputNumber.value;
        string tel = areaCode + phoneNumber;
        string pw = uiInputPassword.value;
        sdkLogin.RalsavikLogin(tel, pw);
    }
    public void OnSelect()
    {

    }
    /// <summary>
    /// Called by the toggle's onChange. Checked shows the password as plain text. Unchecked
    /// switches back to password input and fills the label with one asterisk per character, so
    /// "abc" shows as "***".
    /// </summary>
    public void OnShow()
    {
        if (uiToggleShow.value)
        {
            uiInputPassword.inputType = UIInput.InputType.Standard;
            uiLabelPassword.text = uiInputPassword.value;
        }
        else
        {
            uiInputPassword.inputType = UIInput.InputType.Password;
            uiInputPassword.bForcePasswordAsterisk = true;
            uiLabelPassword.text = string.Empty;
            for (int i = 0; i < uiInputPassword.value.Length; ++i)
            {
                uiLabelPassword.text += "*";
            }
        }
    }
}
