/*
 * Handles account login, logout, password reset and password change against an HTTP login service,
 * and switches among four child UI pages. Each request is a form or query signed with an MD5 of
 * the game id, partner id, some fields, a Unix timestamp and the game key. A coroutine sends it,
 * retries once, and hands the response text to a result handler. The fields partnerId, gameUniId
 * and gameToken are shared across requests: the login methods set partnerId, GetJosnResult fills
 * the account and token, and LoginVerify sends that token. Automatic login starts at InitLogin,
 * which checks the cached account's device code before calling SDKLogin.
 */
using UnityEngine;
using System.Text;
using System.Collections;
using System.Security.Cryptography;

using SimpleJson;

public class CSDKLogin : MonoBehaviour 
{
	/// <summary>
	/// gameId and gameKey go into every request signature; gameKey is never sent as a form field
	/// and is only hashed into sign and into passwords.
	/// </summary>
	const string gameId = "ZS";
	const string gameKey = "GAME_KEY_PLACEHOLDER";
	/// <summary>
	/// These three strings are the partnerId values the login methods set; they are sent to the
	/// server, cached as the SDK type, and compared by GetLoginMode and by the failure branches.
	/// </summary>
	const string guestLogin = "guest";
	const string ralsavikLogin = "ralsavik";
	const string facebookLogin = "facebook";

    /// <summary>
    /// GetLoginMode produces this from partnerId, and it is passed to the login page; NO_LOGIN
    /// covers an empty or unrecognized partnerId.
    /// </summary>
    public enum LOGIN_MODE
    {
        NO_LOGIN = 0,
        LOGIN_MODE_GUEST = 1,
        LOGIN_MODE_RALSAVIK = 2,
        LOGIN_MODE_FACEBOOK =3,
    };

	CLoginPage loginPage;
	CRalsavikPage ralsavikPage;
	CForgetPage forgetPage;
	CModifyPage modifyPage;

    /// <summary>
    /// partnerId selects the login route and the page a failed request reopens; ClearState empties
    /// it, so GetLoginMode then reports NO_LOGIN.
    /// </summary>
    string partnerId = string.Empty;
    /// <summary>
    /// flag and msg hold the last server response parsed by any of the result methods.
    /// </summary>
    string flag = string.Empty;
    string msg = string.Empty;
    /// <summary>
    /// LoginForAllPartner sets gameUniId from its argument, and a successful GetJosnResult
    /// overwrites it with the server's account.
    /// </summary>
    string gameUniId = string.Empty;
    string gameIdStatus = string.Empty;
    /// <summary>
    /// Set only by a successful login response; LoginVerify sends it as the token.
    /// </summary>
    string gameToken = string.Empty;

    string ralsavikUserId = string.Empty;
    /// <summary>
    /// Holds the hashed password, not the typed one, so it can be cached and later resent with
    /// _bPwMd5 true.
    /// </summary>
    string ralsavikUserPw = string.Empty;

    /// <summary>
    /// ShowModifyPage sets this and GetTelNumber returns it; ClearState does not reset it.
    /// </summary>
    string telNumber = string.Empty;



    /// <summary>
    /// Each of the four named children must exist directly under this transform with its page
    /// component. All four pages start hidden, and then both events are subscribed.
    /// </summary>
    void Awake()
    {
        loginPage = transform.FindChild("LoginPage").GetComponent<CLoginPage>();
        ralsavikPage = transform.FindChild("RalsavikPage").GetComponent<CRalsavikPage>();
        forgetPage = transform.FindChild("ForgetPage").GetComponent<CForgetPage>();
        modifyPage = transform.FindChild("ModifyPage").GetComponent<CModifyPage>();

        Utils.SetActiveSafety(loginPage.gameObject, false);
        Utils.SetActiveSafety(ralsavikPage.gameObject, false);
        Utils.SetActiveSafety(forgetPage.gameObject, false);
        Utils.SetActiveSafety(modifyPage.gameObject, false);

        EventDispatcher.GameWorld.Regist("str_logout_clear_state", new MyEventHandler(OnClearState));
        EventDispatcher.GameWorld.Regist("str_login_facebook_result", new MyEventHandler(OnFacebookResult));

    }
    void OnDestroy()
    {
        // Fresh delegates compare equal to the ones created in Awake, because delegate equality
        // compares target and method.
        EventDispatcher.GameWorld.UnRegist("str_logout_clear_state", new MyEventHandler(OnClearState));
        EventDispatcher.GameWorld.UnRegist("str_login_facebook_result", new MyEventHandler(OnFacebookResult));
    }
    object OnClearState(params object[] objs)
    {
        ClearState();
        return null;
    }
    public void ClearState()
    {
        partnerId = string.Empty;
        flag = string.Empty;
        msg = string.Empty;
        gameUniId = string.Empty;
        gameIdStatus = string.Empty;
        gameToken = string.Empty;

        ralsavikUserId = string.Empty;
        ralsavikUserPw = string.Empty;
    }

    /// <summary>
    /// Parameter 0 is either "0" for a failed Facebook login or the partner data string, which is
    /// passed on to LoginForFacebook.
    /// </summary>
    object OnFacebookResult(params object[] objs)
    {
        string facebookResult = EventDispatcher.GetParamValue<string>(0, objs);

        if (facebookResult.Equals("0"))  //0表示登录失败 1表示登录成功
        {
            CUIPanelContral.ShowTipByKey("sdk_facebook_false");
            return null;
        }

        LoginForFacebook(facebookResult);
        return null;
    }

    /// <summary>
    /// Caches partnerData as the SDK user ID before sending, so a later automatic Facebook login in
    /// SDKLogin can reuse it. partnerData and gameUniId are not part of sign. gameUniId is whatever
    /// the field holds, which is empty after ClearState.
    /// </summary>
    public void LoginForFacebook(string partnerData)
    {
        Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKUserIDChange(partnerData);
        Singleton<CLocalDataManager>.singleton.SaveSetting();

        partnerId = facebookLogin;

        string ts = GetTimeStamp();
        // With ts "100", the hashed text is "ZS" + "facebook" + "100" + gameKey, joined with no
        // separators.
        string sign = Md5Sum(gameId + partnerId + ts + gameKey);

        WWWForm wForm = new WWWForm();
        wForm.AddField("gameId", gameId);
        wForm.AddField("partnerId", partnerId);

        wForm.AddField("partnerData", partnerData);

        wForm.AddField("gameUniId", gameUniId);
        wForm.AddField("ts", ts);
        wForm.AddField("sign", sign);

        string url = CConfig.CString.GetStr("sdk_login_appLoginForFacebook");

        StartCoroutine(SendFacebookPost(url, wForm)); 

    }

    /// <summary>
    /// Sends once and, if error is non-null, resends the same form, so the retry carries the same
    /// ts and sign. After two failures it shows a tip and reopens the page that matches partnerId;
    /// otherwise the text goes to GetJosnResult.
    /// </summary>
    IEnumerator SendFacebookPost(string url, WWWForm wForm)
    {
        WWW postData = new WWW(url, wForm); 
        yield return postData;
        if (postData.error != null)
        {
            WWW postData2 = new WWW(url, wForm); 
            yield return postData2;
            if (postData2.error != null)
            {
                CUIPanelContral.ShowTipByKey("loginFailByCommon");
                if (partnerId == guestLogin)
                {
                    ShowLoginPage();
                }
                else if (partnerId == ralsavikLogin)
                {
                    ShowRalsavikPage();
                }
                else if (partnerId == facebookLogin)
                {
                    ShowLoginPage();
                }
            }
            else
            {
                GetJosnResult(postData2.text);
            }
        }
        else
        {
            GetJosnResult(postData.text);
        }
    }




    /// <summary>
    /// Picks a route from mode and the cached values: with a cached account it sends the stored
    /// credentials, and without one it sends a fresh request. Any mode other than Facebook or
    /// Ralsavik, NO_LOGIN included, takes the guest route.
    /// </summary>
    public void SDKLogin(LOGIN_MODE mode)
    {
        // This local shadows the gameUniId field. The Ralsavik and guest routes pass it to
        // LoginForAllPartner, which copies it into the field; LoginForFacebook sends the field
        // instead.
        string gameUniId = Singleton<CLocalDataManager>.singleton.GetAutoLoginUser();
        string autoLoginSDKUserData =  Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUserData();
        string autoLoginSDKUser = Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUser();
        string autoLoginSDKPassword =  Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKPassword();
        string autoLoginSDKUserID = Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUserID();

        if (mode == LOGIN_MODE.LOGIN_MODE_FACEBOOK)
        {
            //通过本地缓存的facebook信息登录
            if (!string.IsNullOrEmpty(gameUniId) )
            {
                partnerId = facebookLogin;
                LoginForFacebook(autoLoginSDKUserID);
                
            }
            else
            {
                //获取信息
                CUIManager.singleton.ShowPanelLoadingPanel();
                // Without a cached account the SDK performs the Facebook login, and its result
                // comes back through str_login_facebook_result to OnFacebookResult.
                CSDKInterface.singleton.LoginFacebook();
            }

        }
        else if (mode == LOGIN_MODE.LOGIN_MODE_RALSAVIK)
        {
            if (!string.IsNullOrEmpty(gameUniId))
            {
                partnerId = ralsavikLogin;
                // The cached password is already hashed, so _bPwMd5 is true to stop it being
                // hashed a second time.
                LoginForAllPartner(gameUniId, autoLoginSDKUser, autoLoginSDKPassword, true);
            }
            else
            {
                partnerId = ralsavikLogin;
                LoginForAllPartner(string.Empty, string.Empty, string.Empty); //没有登录过 也没有账号 向后台请求账号
            }
            
        }
        else
        {
            if (!string.IsNullOrEmpty(gameUniId))
            {
                partnerId = guestLogin;
                // Guest login sends no credentials, and LoginForAllPartner fills userId with the
                // device code.
                LoginForAllPartner(gameUniId,string.Empty,string.Empty);
            }
            else
            {
                partnerId = guestLogin;
                LoginForAllPartner(string.Empty, string.Empty, string.Empty);
            }
        }

    }

    /// <summary>
    /// Always sends a fresh guest request with no account, so the device code, or a GUID, becomes
    /// the userId.
    /// </summary>
    public void GuestLogin()
    {
        CUIManager.singleton.ShowPanelLoadingPanel();
        partnerId = guestLogin;
        LoginForAllPartner(string.Empty, string.Empty, string.Empty);
    }
    /// <summary>
    /// Sends the current gameUniId field together with the typed credentials; LoginForAllPartner
    /// hashes the plain password.
    /// </summary>
    public void RalsavikLogin(string userId,string userPw)
    {
        CUIManager.singleton.ShowPanelLoadingPanel();
        partnerId = ralsavikLogin;
        string gameUniId = this.gameUniId;
        LoginForAllPartner(gameUniId, userId, userPw);
    }

	/// <summary>
	/// Builds the login request shared by the guest and Ralsavik routes under whatever partnerId
	/// the caller set. userAccount is written to the gameUniId field right away, before any
	/// response arrives.
	/// </summary>
	public void LoginForAllPartner(string userAccount,string _userId="",string _userPw="",bool _bPwMd5=false) 
    {
        //如果userId为空 使用设备码作为账号

        if (_userId == string.Empty)
        {
            //这个userId 是账号
            _userId = CSDKInterface.singleton.GetDeviceCode();

            // When no device code is available a new GUID is used, so each such call sends a
            // different userId.
            if (string.IsNullOrEmpty(_userId))
            {
                _userId = string.Format("{0}", System.Guid.NewGuid().ToString());
            }

        }



        // Overwritten again by a successful response in GetJosnResult.
        gameUniId = userAccount;



        string ts = GetTimeStamp();

        // An empty password sends an empty userPw and clears the Ralsavik fields. A non-empty one
        // is sent and stored as Md5Sum(password + gameKey), or unchanged when _bPwMd5 is true.
        string endPw = _userPw;
        //通过前一个界面传过来的

        if (endPw != string.Empty)
        {
            ralsavikUserId = _userId;
            ralsavikUserPw = _bPwMd5 ? _userPw : Md5Sum(_userPw + gameKey);

             endPw = ralsavikUserPw;
        }
        else
        {
            //证明这些值是空
            ralsavikUserId = string.Empty;
            ralsavikUserPw = string.Empty;
        }
        //拼接传给后台的数据
        string sign = Md5Sum(gameId + partnerId + _userId + ts + gameKey);

        // The sign covers gameId, partnerId, userId, ts and gameKey; userPw and gameUniId travel
        // outside it.
        WWWForm wForm = new WWWForm();
        wForm.AddField("gameId", gameId);
        wForm.AddField("partnerId", partnerId);
        wForm.AddField("userId", _userId);  //账号
        wForm.AddField("userPw", endPw);    //密码
        wForm.AddField("gameUniId", gameUniId);
        wForm.AddField("ts", ts);
        wForm.AddField("sign", sign);

        string url = CConfig.CString.GetStr("sdk_login_appLoginForAllPartner");
        StartCoroutine(SendPostByLoginForAllPartner(url, wForm)); 
	}

    /// <summary>
    /// Same one-retry flow as SendFacebookPost: two failures show a tip and reopen the page for
    /// partnerId, and a success goes to GetJosnResult.
    /// </summary>
    IEnumerator SendPostByLoginForAllPartner(string url, WWWForm wForm)
    {
        WWW postData = new WWW(url, wForm); 
        yield return postData;
        if (postData.error != null)
        {
            WWW postData2 = new WWW(url, wForm); 
            yield return postData2;
            if (postData2.error != null)
            {
                CUIPanelContral.ShowTipByKey("loginFailByCommon");
                if (partnerId == guestLogin)
                {
                    ShowLoginPage();
                }
                else if (partnerId == ralsavikLogin)
                {
                    ShowRalsavikPage();
                }
                else if (partnerId == facebookLogin)
                {
                    ShowLoginPage();
                }
            }
            else
            {
                GetJosnResult(postData2.text);
            }
        }
        else
        {
            GetJosnResult(postData.text);
        }

    }

    /// <summary>
    /// Parses a login response. msg is shown whenever it is non-empty, whether or not the login
    /// succeeded. Only a flag of exactly "true" counts as success, and any other flag reopens the
    /// login page. On success the account, the SDK type and, for Ralsavik, the user and hashed
    /// password are cached before CSDKInterface is notified and the pages are hidden.
    /// </summary>
    public void GetJosnResult(string str)
    {
        // Null text returns with no state or UI change.
        if (str == null)
        {
            return;
        }

        JsonObject dataList = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
        flag = dataList["flag"].ToString();
        msg = dataList["msg"].ToString();
        if (msg != string.Empty)
        {
            CUIPanelContral.ShowTip(msg);
        }
        if (flag.Equals("true"))
        {

            gameUniId   = dataList["gameUniId"].ToString();
            gameIdStatus = dataList["gameIdStatus"].ToString();
            gameToken = dataList["gameToken"].ToString();
            //通过后台获取的账号存储到本地
            Singleton<CLocalDataManager>.singleton.SaveAutoLoginUserChange(gameUniId);
            // The cached SDK type is the partnerId string, which InitLogin reads back to restore
            // partnerId.
            Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKUserDataChange(partnerId);

            // Only Ralsavik caches a user and password; guest and Facebook logins rely on
            // gameUniId and the SDK user ID.
            if (partnerId == ralsavikLogin)
            {
                Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKUserChange(ralsavikUserId);
                Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKPasswordChange(ralsavikUserPw);
            }
            Singleton<CLocalDataManager>.singleton.SaveSetting();



            CSDKInterface.singleton.LoginTwSdkResult(flag,gameUniId,gameToken,msg);

            HidePage();

            // GetLoginMode converts the current partnerId, so the login page shows both the mode
            // and the account.
            ShowLoginInfo(GetLoginMode(),gameUniId); 



        }
        else
        {
            ShowLoginPage();
        }
    }


    /// <summary>
    /// Returns the MD5 of the UTF-8 bytes as lowercase hex. Each byte is padded to two digits, so
    /// 0x0A becomes "0a", and the 16 hash bytes always give 32 characters before the final pad.
    /// </summary>
    public static string Md5Sum(string strToEncrypt)
	{
		byte[] buf = System.Text.Encoding.UTF8.GetBytes(strToEncrypt);

		MD5 md5 = MD5.Create();
		byte[] md5Bytes = md5.ComputeHash(buf);

		string sSign = string.Empty;
		for (int i = 0; i < md5Bytes.Length; ++i) 
		{
			sSign += System.Convert.ToString(md5Bytes[i], 16).PadLeft(2, '0');
		}

		return sSign.PadLeft(32, '0');
	}

	static string GetTimeStamp()
	{
		// Whole seconds since the Unix epoch in UTC. Convert.ToInt64 rounds to the nearest second,
		// so 99.6 seconds gives "100".
		System.TimeSpan ts = (System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0, 0));
		return System.Convert.ToInt64(ts.TotalSeconds).ToString();
	}

	

	/// <summary>
	/// Logs out the current gameUniId under the current partnerId, so it must run before ClearState
	/// empties both.
	/// </summary>
	public void LogoutForAllPartner()
	{
        string ts = GetTimeStamp();
        string sign = Md5Sum(gameId + partnerId + gameUniId + ts + gameKey);

        WWWForm wForm = new WWWForm();
        wForm.AddField("gameId", gameId);
        wForm.AddField("partnerId", partnerId);
        wForm.AddField("gameUniId", gameUniId);
        wForm.AddField("ts", ts);
        wForm.AddField("sign", sign);

        string url = CConfig.CString.GetStr("sdk_login_appLogoutForAllPartner");

        StartCoroutine(SendLogoutPost(url, wForm)); 
	}
    /// <summary>
    /// One retry; after two failures only a tip appears and no state changes.
    /// </summary>
    IEnumerator SendLogoutPost(string url, WWWForm wForm)
    {
        WWW postData = new WWW(url, wForm); 
        yield return postData;
        if (postData.error != null)
        {
            WWW postData2 = new WWW(url, wForm); 
            yield return postData2;
            if (postData2.error != null)
            {
                CUIPanelContral.ShowTipByKey("loginFailByCommon");
            }
            else
            {
                GetLogoutResult(postData2.text);
            }
        }
        else
        {
            GetLogoutResult(postData.text);
        }
    }

    /// <summary>
    /// On flag "true" it clears the in-memory state, shows the not-logged-in info and blanks the
    /// four cached login values. Any other flag only updates flag and msg.
    /// </summary>
    private void GetLogoutResult(string str)
    {

        JsonObject dataList = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
        flag = dataList["flag"].ToString();
        msg = dataList["msg"].ToString();
        if (flag.Equals("true"))
        {
            ClearState();

            ShowLoginInfo(LOGIN_MODE.NO_LOGIN, string.Empty);

            this.gameUniId = string.Empty;
            this.ralsavikUserId = string.Empty;
            this.ralsavikUserPw = string.Empty;


            Singleton<CLocalDataManager>.singleton.SaveAutoLoginUserChange(string.Empty);
            Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKUserDataChange(string.Empty);
            Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKUserChange(string.Empty);
            Singleton<CLocalDataManager>.singleton.SaveAutoLoginSDKPasswordChange(string.Empty);
        }
    }

    //忘记密码功能
	public void ForgetPw(string userId) 
    {
        // Always signed and sent as a Ralsavik request, whatever partnerId holds; the signature
        // covers userId.
        string ts = GetTimeStamp();
        string sign = Md5Sum(gameId + ralsavikLogin + userId + ts + gameKey);

        WWWForm wForm = new WWWForm();
        wForm.AddField("gameId", gameId);
        wForm.AddField("partnerId", ralsavikLogin);
        wForm.AddField("userId", userId);
        wForm.AddField("ts", ts);
        wForm.AddField("sign", sign);

        string url = CConfig.CString.GetStr("sdk_login_appForgetPw");

        StartCoroutine(SendForgetPost(url, wForm));
	}
    /// <summary>
    /// Same one-retry flow, showing the common failure tip after two errors.
    /// </summary>
    IEnumerator SendForgetPost(string url, WWWForm wForm)
    {
        WWW postData = new WWW(url, wForm); 
        yield return postData;
        if (postData.error != null)
        {
            WWW postData2 = new WWW(url, wForm); 
            yield return postData2;
            if (postData2.error != null)
            {
                CUIPanelContral.ShowTipByKey("loginFailByCommon");
            }
            else
            {
                GetForgetResult(postData2.text);
            }
        }
        else
        {
            GetForgetResult(postData.text);
        }
    }


    /// <summary>
    /// Shows the server msg whether or not flag is "true"; nothing else changes.
    /// </summary>
    private void GetForgetResult(string str)
    {
        JsonObject dataList = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
        flag = dataList["flag"].ToString();
        msg = dataList["msg"].ToString();
        CUIPanelContral.ShowTip(msg);
    }

    //修改密码
	public void ChangePw(string userId,string oldPw,string newPw) 
    {
        string ts = GetTimeStamp();

        // Both passwords are hashed as Md5Sum(password + gameKey), the same form
        // LoginForAllPartner sends as userPw.
        string oldPwMd5 = Md5Sum(oldPw + gameKey);
        string newPwMd5 = Md5Sum(newPw + gameKey);

        // The signature covers userId but not either password.
        string sign = Md5Sum(gameId + ralsavikLogin + userId + ts + gameKey);

        WWWForm wForm = new WWWForm();
        wForm.AddField("gameId", gameId);
        wForm.AddField("partnerId", ralsavikLogin);
        wForm.AddField("userId", userId);
        wForm.AddField("userPw", oldPwMd5);
        wForm.AddField("newUserPw", newPwMd5);
        wForm.AddField("ts", ts);
        wForm.AddField("sign", sign);

        string url = CConfig.CString.GetStr("sdk_login_appChangePw");

        StartCoroutine(SendModifyPost(url, wForm));
	}
    IEnumerator SendModifyPost(string url, WWWForm wForm)
    {
        WWW postData = new WWW(url, wForm); 
        yield return postData;
        if (postData.error != null)
        {
            WWW postData2 = new WWW(url, wForm); 
            yield return postData2;
            if (postData2.error != null)
            {
                CUIPanelContral.ShowTipByKey("loginFailByCommon");
            }
            else
            {
                GetModifyResult(postData2.text);
            }
        }
        else
        {
            GetModifyResult(postData.text);
        }
    }

    /// <summary>
    /// Like GetForgetResult, it shows msg whatever the flag.
    /// </summary>
    private void GetModifyResult(string str)
    {
        JsonObject dataList = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;
        flag = dataList["flag"].ToString();
        msg = dataList["msg"].ToString();
        CUIPanelContral.ShowTip(msg);
    }

    /// <summary>
    /// Starts automatic login. It restores partnerId from the cached SDK type; if an account is
    /// cached it asks the server for that account's device code, and otherwise it shows the login
    /// page.
    /// </summary>
    public void InitLogin()
    {
        string LastAccountSDKType =  Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUserData();
        string gameUniId = Singleton<CLocalDataManager>.singleton.GetAutoLoginUser();
        
        partnerId = LastAccountSDKType;

        if (!string.IsNullOrEmpty(gameUniId))
        {
            CUIManager.singleton.ShowPanelLoadingPanel();
            string url = CConfig.CString.FormatStr("sdk_get_device_id_by_account");
            // The account is appended directly after the configured URL text.
            url += gameUniId;
            //用存储的设备码和服务器的比对
            StartCoroutine(SendHttpGetDeviceCode(url));
        }
        else
        {
            ShowLoginPage();
            CUIManager.singleton.HidePanelLoadingPanel();
        }

    }
    /// <summary>
    /// After two failures it falls back to the login page and hides the loading panel; otherwise
    /// CompareDeviceCode decides what happens.
    /// </summary>
    IEnumerator SendHttpGetDeviceCode(string _url)
    {
        WWW getData = new WWW(_url); 
        yield return getData;
        if (getData.error != null)
        {
            WWW getData2 = new WWW(_url); 
            yield return getData2;
            if (getData2.error != null)
            {
                ShowLoginPage();
                CUIManager.singleton.HidePanelLoadingPanel();
            }
            else
            {
                CompareDeviceCode(getData2.text);
            }
        }
        else
        {
            CompareDeviceCode(getData.text);
        }

    }
    /// <summary>
    /// Automatic login continues only if the server returned empty text or exactly this device's
    /// code; any other code clears state and shows the login page. The cached SDK type then picks
    /// the route. Facebook needs a cached SDK user ID, Ralsavik needs both user and password, and
    /// any other value, empty included, logs in as guest.
    /// </summary>
    public void CompareDeviceCode(string _code)
    {
        CUIManager.singleton.HidePanelLoadingPanel();

        string deviceId = CSDKInterface.singleton.GetDeviceCode();

        if ((string.IsNullOrEmpty(_code)) || (deviceId.Equals(_code)))
        {


            string gameUniId = Singleton<CLocalDataManager>.singleton.GetAutoLoginUser();   //自动登录账号
            // This local shadows the partnerId field, which InitLogin already set from the same
            // cache; SDKLogin sets the field again.
            string partnerId = Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUserData();     //上一次的登录方式
            string autoLoginSDKUser = Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUser();    //自动登录账号
            string autoLoginSDKPassword =  Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKPassword(); //自动登录密码
            string autoLoginSDKUserID = Singleton<CLocalDataManager>.singleton.GetAutoLoginSDKUserID(); //自动登录userID; facebook才有
            if (string.IsNullOrEmpty(gameUniId))
            {
                ClearState();
                ShowLoginPage();
            }
            else
            {
                if (partnerId == facebookLogin)
                {
                    //facebook
                    if (string.IsNullOrEmpty(autoLoginSDKUserID))
                    {
                        ShowLoginPage();
                    }
                    else
                    {
                        SDKLogin(LOGIN_MODE.LOGIN_MODE_FACEBOOK);
                    }

                }
                else if (partnerId == ralsavikLogin)
                {
                    if (autoLoginSDKUser == string.Empty || autoLoginSDKPassword == string.Empty)
                    {
                        ShowLoginPage();
                    }
                    else
                    {
                        SDKLogin(LOGIN_MODE.LOGIN_MODE_RALSAVIK);
                    }
                }
                else
                {
                    //游客登录
                    SDKLogin(LOGIN_MODE.LOGIN_MODE_GUEST);
                }
            }
        }
        else
        {
            ClearState();
            ShowLoginPage();
        }

    }


    /// <summary>
    /// Matches partnerId exactly; an empty or unrecognized cached value gives NO_LOGIN.
    /// </summary>
    public LOGIN_MODE GetLoginMode()
    {
        if (partnerId == guestLogin)
        {

            return LOGIN_MODE.LOGIN_MODE_GUEST;
        }
        else if (partnerId == ralsavikLogin)
        {

            return LOGIN_MODE.LOGIN_MODE_RALSAVIK;
        }
        else if (partnerId == facebookLogin)
        {
            return LOGIN_MODE.LOGIN_MODE_FACEBOOK;
        }

        return LOGIN_MODE.NO_LOGIN;

    }

   
	/// <summary>
	/// Builds a GET query from the SDK uin, the server ID, gameToken, the app and resource versions
	/// and the device code. gameToken stays empty until a GetJosnResult call succeeds, so this
	/// belongs after login.
	/// </summary>
	public void LoginVerify(string strServerID)
	{
		string sUserUin = CSDKInterface.singleton.GetUserUin();

        string sUserPlat = CSDKInterface.singleton.GetPlatform().ToString();

        string sUserSession = CSDKInterface.singleton.GetUserSession();

		string sProtocolVersion = Singleton<CVersionManager>.singleton.GetAppVersion();
		string strResVersion = Singleton<CVersionManager>.singleton.GetResVersion().ToString();

       

        string strDeviceId = CSDKInterface.singleton.GetDeviceCode();

		string url = CConfig.CString.FormatStr("sdk_login_verify");
		url += "user_id=" + sUserUin;
		url += "&server_id=" + strServerID;

        url += "&token=" + gameToken;
        
       

		url += "&version1=" + sProtocolVersion;
		url += "&version2=" + strResVersion;
		url += "&device_id=" + strDeviceId;

        StartCoroutine(SendHttpLoginVerify(url));

	}

    /// <summary>
    /// Two failures reopen the login page and dispatch neither verify event.
    /// </summary>
    IEnumerator SendHttpLoginVerify(string _url)
    {
        WWW getData = new WWW(_url); 
        yield return getData;
        if (getData.error != null)
        {
            WWW getData2 = new WWW(_url); 
            yield return getData2;
            if (getData2.error != null)
            {
                ShowLoginPage();
            }
            else
            {
                VerifyResult(getData2.text);
            }
        }
        else
        {
            VerifyResult(getData.text);
        }


    }
    /// <summary>
    /// A code of "1" hides the pages, shows the account and dispatches SDKLoginVerifySuccess; any
    /// other code only dispatches SDKLoginVerifyFail.
    /// </summary>
    private void VerifyResult(string str)
    {
        JsonObject dataList = SimpleJson.SimpleJson.DeserializeObject(str) as JsonObject;

        string result = dataList["code"].ToString();

        // 1表示登录成功 其他表示失败
        if (result.Equals("1"))
        {
            HidePage();

            ShowLoginInfo(GetLoginMode(),gameUniId);

            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifySuccess");
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifyFail");
        }
            
    }



     /// <summary>
     /// Each Show method activates exactly one of the four pages and deactivates the other three;
     /// HidePage deactivates all four.
     /// </summary>
     public void ShowLoginPage()
     {

         Utils.SetActiveSafety(loginPage.gameObject, true);
         Utils.SetActiveSafety(ralsavikPage.gameObject, false);
         Utils.SetActiveSafety(forgetPage.gameObject, false);
         Utils.SetActiveSafety(modifyPage.gameObject, false);
         
     }
     public void ShowRalsavikPage()
     {
         Utils.SetActiveSafety(loginPage.gameObject, false);
         Utils.SetActiveSafety(ralsavikPage.gameObject, true);
         Utils.SetActiveSafety(forgetPage.gameObject, false);
         Utils.SetActiveSafety(modifyPage.gameObject, false);

     }
     public void ShowForgetPage()
     {
         Utils.SetActiveSafety(loginPage.gameObject, false);
         Utils.SetActiveSafety(ralsavikPage.gameObject, false);
         Utils.SetActiveSafety(forgetPage.gameObject, true);
         Utils.SetActiveSafety(modifyPage.gameObject, false);

     }
     /// <summary>
     /// Stores num for GetTelNumber before switching to the modify page.
     /// </summary>
     public void ShowModifyPage(string num)
     {
         telNumber = num;
         Utils.SetActiveSafety(loginPage.gameObject, false);
         Utils.SetActiveSafety(ralsavikPage.gameObject, false);
         Utils.SetActiveSafety(forgetPage.gameObject, false);
         Utils.SetActiveSafety(modifyPage.gameObject, true);

     }
     public void HidePage()
     {
         Utils.SetActiveSafety(loginPage.gameObject, false);
         Utils.SetActiveSafety(ralsavikPage.gameObject, false);
         Utils.SetActiveSafety(forgetPage.gameObject, false);
         Utils.SetActiveSafety(modifyPage.gameObject, false);

     }

     public void ShowLoginInfo(LOGIN_MODE mode ,string account)
     {
         loginPage.ShowLoginInfo(mode, account);

     }

     public string GetTelNumber()
     {
         return this.telNumber;
     }
}
