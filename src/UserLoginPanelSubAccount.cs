/*
 * Fills the account name field from the saved auto-login user. When the login button is clicked
 * with a non-empty name, it saves that name and passes it on as a normal login result.
 */
using UnityEngine;

/// <summary>
/// 登录界面子界面（账号输入相关）
/// </summary>
public class UserLoginPanelSubAccount : MonoBehaviour
{
    UIInput uiInputUserName;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        uiInputUserName = transform.FindChild("Input/UserNameInput").GetComponent<UIInput>();

        ExButton uiBtnLogin = transform.FindChild("BtnLogin").GetComponent<ExButton>();
        uiBtnLogin.onClick.Add(new EventDelegate(OnBtnConfirmNameClick));
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        uiInputUserName.value = CLocalDataManager.singleton.GetAutoLoginUser();
    }

    /// <summary>
    /// 自动登录按钮点击
    /// </summary>
    void OnBtnConfirmNameClick()
    {
        // An empty field leaves the saved user unchanged and starts no login.
        if (string.IsNullOrEmpty(uiInputUserName.value))
            return;
        string strUser = uiInputUserName.value;

        CLocalDataManager.singleton.SaveAutoLoginUserChange(strUser);

        // 象征性的调用一下登录模拟账户登录的相关方法。
        // 其实并不是真的通过CSDK给我们的SDK登录成功回调，而只是象征性的，当作是SDK给我们成功回调的
        CSDKInterface.singleton.LoginResultByNormalLogin(strUser);
    }
}
