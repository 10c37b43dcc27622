/*
 * Password-reset page: Awake finds its child widgets and wires three buttons. Close and return
 * hand control back to the parent CSDKLogin, and send joins the area code with the typed number
 * and passes the result to ForgetPw.
 */
using UnityEngine;

public class CForgetPage : MonoBehaviour
{

    GameObject goBtnClose;
    GameObject goBtnReturn;
    GameObject goBtnSend;

    UILabel uiLabelPopup;
    UIInput uiInputNumber;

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

        uiLabelPopup = transform.FindChild("popupList/Label").GetComponent<UILabel>();

        uiInputNumber = transform.FindChild("number").GetComponent<UIInput>();
        uiInputNumber.blankTexColor = Color.black;
    }

    public void OnBtnClose(GameObject go)
    {
        sdkLogin.HidePage();
    }
    public void OnBtnReturn(GameObject go)
    {
        sdkLogin.ShowRalsavikPage();
    }
    public void OnBtnSend(GameObject go)
    {
        string strPrefix = uiLabelPopup.text;
        // Drops the first character of the popup label, so a label of "+12" yields "12"; the label
        // must hold at least one character for this to succeed.
        strPrefix = strPrefix.Substring(1, strPrefix.Length - 1);
        string strNumber = uiInputNumber.value;
        sdkLogin.ForgetPw(strPrefix + strNumber);

    }
}
