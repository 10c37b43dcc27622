/*
 * Login hub page that shows the current login state and routes each login button to CSDKLogin or
 * to the Facebook SDK interface. ShowLoginInfo receives a mode and an account and caches them. It
 * then sets label visibility, button enablement and button tint to match. OnEnable replays the
 * cached pair, so the page is redrawn each time it is shown. Logging out of a guest session goes
 * through a confirm page first, while the other logged-in modes log out at once.
 */
using UnityEngine;

public class CLoginPage : MonoBehaviour
{
    GameObject goBtnClose;
    GameObject goBtnLogout;

    UIButton btnGuest;
    UIButton btnRalsavik;
    UIButton btnFaceBook;

    UISprite uiSpriteGuest;
    UISprite uiSpriteRalsavik;
    UISprite uiSpriteFaceBook;

    GameObject goNoLogin;
    GameObject goLabelGuest;
    GameObject goLabelRalsavik;
    GameObject goLabelFacebook;

    UILabel uiLabelAccout;

    UISprite uiSpriteLogout;

    CSDKLogin sdkLogin;

    /// <summary>
    /// Set at the start of Awake, so ShowLoginInfo calls Awake itself only when Awake has not run
    /// yet.
    /// </summary>
    bool isAwake;
    /// <summary>
    /// Last mode and account given to ShowLoginInfo, kept so OnEnable can redraw the page; the
    /// account starts empty.
    /// </summary>
    CSDKLogin.LOGIN_MODE curMode;
    string curAccount = string.Empty;

    GameObject goConfirmPage;
    GameObject goBtnEnter;
    GameObject goBtnCancal;
    void Awake()
    {
        isAwake = true;

        sdkLogin = transform.parent.GetComponent<CSDKLogin>();

        goBtnClose = transform.FindChild("btnClose").gameObject;
        Utils.UIOnClick(gameObject, "btnClose", OnBtnClose);

        goBtnLogout = transform.FindChild("btnLogout").gameObject;
        uiSpriteLogout = goBtnLogout.GetComponent<UISprite>();
        Utils.UIOnClick(gameObject, "btnLogout", OnBtnLogout);

        btnGuest = transform.FindChild("btnGuest").gameObject.GetComponent<UIButton>();
        Utils.UIOnClick(gameObject, "btnGuest", OnBtnGuest);

        btnRalsavik = transform.FindChild("btnRalsavik").gameObject.GetComponent<UIButton>();
        Utils.UIOnClick(gameObject, "btnRalsavik", OnBtnRalsavik);

        btnFaceBook = transform.FindChild("btnFaceBook").gameObject.GetComponent<UIButton>();
        Utils.UIOnClick(gameObject, "btnFaceBook", OnBtnFacebook);

        uiSpriteGuest = transform.FindChild("btnGuest").GetComponent<UISprite>();
        uiSpriteRalsavik = transform.FindChild("btnRalsavik").GetComponent<UISprite>();
        uiSpriteFaceBook = transform.FindChild("btnFaceBook").GetComponent<UISprite>();


        goNoLogin = transform.FindChild("noLogin").gameObject;
        goLabelGuest = transform.FindChild("labelGuest").gameObject;
        goLabelRalsavik = transform.FindChild("labelRalsavik").gameObject;
        goLabelFacebook = transform.FindChild("labelFacebook").gameObject;


        uiLabelAccout = transform.FindChild("labelAccount").GetComponent<UILabel>();


        uiSpriteLogout = transform.FindChild("btnLogout").GetComponent<UISprite>();




        // The confirm page starts hidden and only OnBtnLogout opens it, for guest sessions; its
        // buttons are looked up and wired relative to the confirm page, not to this object.
        goConfirmPage = transform.FindChild("ConfirmPage").gameObject;
        Utils.SetActiveSafety(goConfirmPage, false);

        goBtnEnter = goConfirmPage.transform.FindChild("btnEnter").gameObject;
        Utils.UIOnClick(goConfirmPage, "btnEnter", OnBtnEnter);

        goBtnCancal = goConfirmPage.transform.FindChild("btnCancal").gameObject;
        Utils.UIOnClick(goConfirmPage, "btnCancal", OnBtnCancal);
    }
    /// <summary>
    /// Redraws from the cached mode and account each time the page is enabled, so the view matches
    /// the last ShowLoginInfo call.
    /// </summary>
    void OnEnable()
    {
        ShowLoginInfo(curMode, curAccount);
    }
    public void OnBtnClose(GameObject go)
    {
        sdkLogin.HidePage();
    }
    /// <summary>
    /// Reads the mode from CSDKLogin rather than curMode. Nothing happens when logged out, a guest
    /// session asks for confirmation first, and any other mode logs out from every partner at once.
    /// </summary>
    public void OnBtnLogout(GameObject go)
    {
        if (sdkLogin.GetLoginMode() == CSDKLogin.LOGIN_MODE.NO_LOGIN)
        {
            return;
        }
        if (sdkLogin.GetLoginMode() == CSDKLogin.LOGIN_MODE.LOGIN_MODE_GUEST)
        {
            Utils.SetActiveSafety(goConfirmPage, true);
        }
        else
        {
            sdkLogin.LogoutForAllPartner();
        }
    }
    /// <summary>
    /// Confirm path of the guest logout: logs out, then hides the confirm page; cancel only hides
    /// it.
    /// </summary>
    public void OnBtnEnter(GameObject go)
    {
        sdkLogin.LogoutForAllPartner();
        Utils.SetActiveSafety(goConfirmPage, false);
    }
    public void OnBtnCancal(GameObject go)
    {
        Utils.SetActiveSafety(goConfirmPage, false);
    }
    public void OnBtnGuest(GameObject go)
    {
        sdkLogin.GuestLogin();
    }
    public void OnBtnRalsavik(GameObject go)
    {
        sdkLogin.ShowRalsavikPage();
    }
    /// <summary>
    /// Shows the loading panel before starting the Facebook login through the SDK interface
    /// singleton rather than through CSDKLogin.
    /// </summary>
    public void OnBtnFacebook(GameObject go)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();
        CSDKInterface.singleton.LoginFacebook();
    }







    /// <summary>
    /// Calls Awake itself when it runs before Unity has woken the object, so the widget references
    /// exist. Each known mode sets all four state labels, the account label and the three login
    /// buttons, so nothing from a previous mode is left behind. A mode outside the four branches
    /// only caches the values and updates the logout sprite.
    /// </summary>
    public void ShowLoginInfo(CSDKLogin.LOGIN_MODE mode, string account)
    {
        if (!isAwake)
        {
            Awake();
        }
        curMode = mode;
        curAccount = account;

        // Logged out: only the no-login label shows, the account label is hidden, and every login
        // button is enabled and white.
        if (mode == CSDKLogin.LOGIN_MODE.NO_LOGIN)
        {
            Utils.SetActiveSafety(goNoLogin, true);
            Utils.SetActiveSafety(goLabelGuest, false);
            Utils.SetActiveSafety(goLabelRalsavik, false);
            Utils.SetActiveSafety(goLabelFacebook, false);
            Utils.SetActiveSafety(uiLabelAccout.gameObject, false);
            uiLabelAccout.text = account;
            btnGuest.isEnabled = true;
            uiSpriteGuest.color = Color.white;
            btnRalsavik.isEnabled = true;
            uiSpriteRalsavik.color = Color.white;
            btnFaceBook.isEnabled = true;
            uiSpriteFaceBook.color = Color.white;
        }
        else if (mode == CSDKLogin.LOGIN_MODE.LOGIN_MODE_GUEST)
        {
            Utils.SetActiveSafety(goNoLogin, false);
            Utils.SetActiveSafety(goLabelGuest, true);
            Utils.SetActiveSafety(goLabelRalsavik, false);
            Utils.SetActiveSafety(goLabelFacebook, false);
            Utils.SetActiveSafety(uiLabelAccout.gameObject, true);
            uiLabelAccout.text = account;
            btnGuest.isEnabled = false;
            uiSpriteGuest.color = Color.gray;
            btnRalsavik.isEnabled = true;
            uiSpriteRalsavik.color = Color.white;
            btnFaceBook.isEnabled = true;
            uiSpriteFaceBook.color = Color.white;
        }
        else if (mode == CSDKLogin.LOGIN_MODE.LOGIN_MODE_RALSAVIK)
        {
            Utils.SetActiveSafety(goNoLogin, false);
            Utils.SetActiveSafety(goLabelGuest, false);
            Utils.SetActiveSafety(goLabelRalsavik, true);
            Utils.SetActiveSafety(goLabelFacebook, false);
            Utils.SetActiveSafety(uiLabelAccout.gameObject, true);
            uiLabelAccout.text = account;
            btnGuest.isEnabled = false;
            uiSpriteGuest.color = Color.gray;
            btnRalsavik.isEnabled = false;
            uiSpriteRalsavik.color = Color.gray;
            btnFaceBook.isEnabled = false;
            uiSpriteFaceBook.color = Color.gray;
        }
        else if (mode == (CSDKLogin.LOGIN_MODE.LOGIN_MODE_FACEBOOK))
        {
            Utils.SetActiveSafety(goNoLogin, false);
            Utils.SetActiveSafety(goLabelGuest, false);
            Utils.SetActiveSafety(goLabelRalsavik, false);
            Utils.SetActiveSafety(goLabelFacebook, true);
            Utils.SetActiveSafety(uiLabelAccout.gameObject, true);
            uiLabelAccout.text = account;
            btnGuest.isEnabled = false;
            uiSpriteGuest.color = Color.gray;
            btnRalsavik.isEnabled = false;
            uiSpriteRalsavik.color = Color.gray;
            btnFaceBook.isEnabled = false;
            uiSpriteFaceBook.color = Color.gray;
        }


        // The logout button shows the "logout2" sprite only when logged out, the same mode in
        // which OnBtnLogout does nothing.
        if (mode == CSDKLogin.LOGIN_MODE.NO_LOGIN)
        {
            uiSpriteLogout.spriteName = "logout2";
        }
        else
        {
            uiSpriteLogout.spriteName = "logout";
        }
    }

}
