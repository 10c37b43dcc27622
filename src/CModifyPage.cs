/*
 * Password-change page: Awake wires the close, return and send buttons and sets the three password
 * fields to always mask with asterisks. Send checks that the two new entries match and then asks
 * CSDKLogin to change the password.
 */
using UnityEngine;

public class CModifyPage : MonoBehaviour
{

    GameObject goBtnClose;
    GameObject goBtnReturn;
    GameObject goBtnSend;

    UIInput uiInputOldPassword;
    UIInput uiInputNewPassword;
    UIInput uiInputNewPassword2;

    CSDKLogin sdkLogin;
    void Awake()
    {
        sdkLogin = transform.parent.GetComponent<CSDKLogin>();

        goBtnClose = transform.FindChild("btnClose").gameObject;
        Utils.UIOnClick(gameObject, "btnClose", OnBtnClose);

        goBtnReturn = transform.FindChild("btnReturn").gameObject;
        Utils.UIOnClick(gameObject, "btnReturn", OnBtnReturn);

        goBtnSend = transform.FindChild("btnSend").gameObject;
        Utils.UIOnClick(gameObject, "btnSend", OnBtnSend);

        uiInputOldPassword = transform.FindChild("oldPassword").GetComponent<UIInput>();
        uiInputOldPassword.blankTexColor = Color.black;
        uiInputOldPassword.bForcePasswordAsterisk = true;

        uiInputNewPassword = transform.FindChild("newPassword").GetComponent<UIInput>();
        uiInputNewPassword.blankTexColor = Color.black;
        uiInputNewPassword.bForcePasswordAsterisk = true;

        uiInputNewPassword2 = transform.FindChild("newPassword2").GetComponent<UIInput>();
        uiInputNewPassword2.blankTexColor = Color.black;
        uiInputNewPassword2.bForcePasswordAsterisk = true;
    }

    public void OnBtnClose(GameObject go)
    {
        sdkLogin.HidePage();
    }
    public void OnBtnReturn(GameObject go)
    {
        sdkLogin.ShowRalsavikPage();
    }
    /// <summary>
    /// Only the two new-password entries are compared; if they differ, a tip is shown and nothing
    /// is sent. The phone number comes from CSDKLogin.GetTelNumber rather than from any field on
    /// this page.
    /// </summary>
    public void OnBtnSend(GameObject go)
    {
        if (uiInputNewPassword.value != uiInputNewPassword2.value)
        {
            CUIPanelContral.ShowTipByKey("sdk_pw_diff");
            return;
        }
        sdkLogin.ChangePw(sdkLogin.GetTelNumber(), uiInputOldPassword.value, uiInputNewPassword.value);

    }
}
