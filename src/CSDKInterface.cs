using SimpleJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using UnityEngine;

public class CSDKInterface : MonoBehaviour
{
    public enum LOGIN_EVENT
    {
        LOGIN_EVENT_DECOMPRESSFILE = 1,
        LOGIN_EVENT_MOVIESG,
        LOGIN_EVENT_SDKLOGIN,
        LOGIN_EVENT_LOADSERVERLIST,
        LOGIN_EVENT_VERSION_UPDATE,
        LOGIN_EVENT_QUERYLOGINSERVER,
        LOGIN_EVENT_LOGINSERVER,
        LOGIN_EVENT_NEWBIEFIGHT,        //登陆事件必须按该录入满足统计需求
        LOGIN_EVENT_NEWBIEFIGHT_OVER,   //登陆事件必须按该录入满足统计需求
        LOGIN_EVENT_CREATE_ROLE_BEGIN,  //登陆事件必须按该录入满足统计需求
        LOGIN_EVENT_CREATE_ROLE_END,    //登陆事件必须按该录入满足统计需求
        LOGIN_EVENT_LOGINSERVER_SUCCESS,//登陆事件必须按该录入满足统计需求
    }

    public const int PLATFORM_CODE_TW_WUSG = 1;             //台湾无双国度
    public const int PLATFORM_CODE_GENERAL_WAI              = 9997; //通用渠道-外网
    public const int PLATFORM_CODE_GENERAL_SHANGWU          = 9998; //通用渠道-商务
    public const int PLATFORM_CODE_GENERAL                  = 9999; //通用渠道-临时
    public const int PLATFORM_CODE_QUICKSDK                 = 10000;//QuickSDK平台(目前支持大陆多渠道服)

    public const int LOGIN_RESULT_SUCCESS = 1;
    public const int LOGIN_RESULT_FAIL = 2;
    public const int LOGIN_RESULT_CANCEL = 3;
    public const int LOGIN_RESULT_LOGINING = 4;
    public const int LOGIN_RESULT_AUTO_FAIL = 5;
    public const int LOGIN_RESULT_CHECKRELOGIN = 11;
    public const int LOGIN_RESULT_SUCCESS_BY_CHANGE = 12;

    public const int PAY_RESULT_SUCCESS = 1;
    public const int PAY_RESULT_FAIL = 2;
    public const int PAY_RESULT_CANCEL = 3;
    public const int PAY_RESULT_DOING = 4;
    public const int PAY_RESULT_FAIL_CHECK = 5;

    public const int LOGIN_VERIFY_RESULT_SUCCESS = 1;
    public const int LOGIN_VERIFY_RESULT_FAIL = 2;
    public const int LOGIN_VERIFY_RESULT_APP_VERSION_ERROR = 3;
    public const int LOGIN_VERIFY_RESULT_RES_VERSION_ERROR = 4;

    public const int OPT_RESULT_SUCCESS = 1;
    public const int OPT_RESULT_FAIL = 2;

    public const int LOGIN_TYPE_NONE = 0;
    public const int LOGIN_TYPE_QQ = 1;
    public const int LOGIN_TYPE_WX = 2;

    public const int LEVEL_FAIL_COMMON = 1;
    public const int LEVEL_FAIL_NETDISCONNECT = 2;//血池中了不连接主动断开
    public const int LEVEL_FAIL_OFFLINE = 3;//离线

    public const int NEW_TASK_FAIL_COMMON = 1;
    public const int NEW_TASK_FAIL_OFFLINE = 2;//离线

    private const string DEFAULT_LOGIN_EVENT = "LoginEvent{0:d}";
    private const int MIN_LOGIN_EVENT_TIME = 1;//最少1秒

    private bool bInitStatSDK = false;
    private bool bInitSDK = false;
    private int nPlatformCode = 0;
    private int nRealPlatformCode = 0;
    private bool bForbidAutoLoginSDK = false;

    private string strUIN = string.Empty;
    private string strSession = string.Empty;
    private int nDuplicateLast = 0;
    private string strNewTaskLast = string.Empty;

    private int nServerID = 0;
    private string strServerListTime = string.Empty;
    private DateTime dateTimeServerListTimeSync = DateTime.Now;
    private Dictionary<int, ServerList> mapServerList = new Dictionary<int, ServerList>();

    //several servers in one group
    private Dictionary<int, List<int>> mapGroupServerList = new Dictionary<int, List<int>>();

    private List<int> lstSubmitDataType = new List<int>();
    private List<string> lstWhiteDevice = new List<string>();
    private string strDeviceSign = string.Empty;

    private float fLoginEventTimeLast = 0;

    [DllImport("ZipUpdate", EntryPoint = "XBZG_UnCompress")]
    public extern static int XBZG_UnCompress(string strSrcFile, string strDestDire);

    [DllImport("ZipEncode", EntryPoint = "LTHD_GetZipEncode")]
    public extern static IntPtr LTHD_GetZipEncode();

    [DllImport("ZipEncode", EntryPoint = "LTHD_GetZipSign")]
    public extern static IntPtr LTHD_GetZipSign();

    [DllImport("ZipEncode", EntryPoint = "LTHD_GetZipMD5")]
    public extern static IntPtr LTHD_GetZipMD5(string strSign, string strTime, string strRoleID);

    static CSDKInterface _singleton = null;
    public static CSDKInterface singleton
    {
        get
        {
            return _singleton;
        }
    }

    void Awake()
    {
        _singleton = this;
    }

    public int GetPlatform()
    {
        if (nPlatformCode <= 0)
        {
            ReGetPlatform();
        }
        return nPlatformCode;
    }

    public int GetRealPlatform()
    {
        if (nRealPlatformCode <= 0)
        {
            ReGetPlatform();
        }
        return nRealPlatformCode;
    }

    void ReGetPlatform()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                nPlatformCode = ajo.Call<int>("GetPlatform");
                nRealPlatformCode = nPlatformCode;
            }
        }
    }

    public bool IsBasePlatform()
    {
        int nPlatform = singleton.GetPlatform();
        if (nPlatform == PLATFORM_CODE_GENERAL ||
            nPlatform == PLATFORM_CODE_GENERAL_SHANGWU ||
            nPlatform == PLATFORM_CODE_GENERAL_WAI)
        {
            return true;
        }

        return false;
    }

    public bool IsTWSDKPlatform()
    {
        int nPlatform = singleton.GetPlatform();
        if (nPlatform == PLATFORM_CODE_TW_WUSG)
        {
            return true;
        }
        return false;
    }

    public string GetUserAgent()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<string>("GetDefaultUserAgent");
            }
        }
    }

    public string GetDevice()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<string>("GetDeviceName");
            }
        }
    }

    public string GetDeviceNameWithKochava()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<string>("GetDeviceNameWithKochava");
            }
        }
    }

    public string GetDeviceCode()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string strDeviceCode = ajo.Call<string>("GetDeviceID");
                return string.Format("{0}", strDeviceCode);
            }
        }
    }


    public static string GetMacAddress()
    {
        string MAC = string.Empty; //macAddress

        NetworkInterface[] interfaces = NetworkInterface.GetAllNetworkInterfaces(); //获取计算机的网络接口
        foreach (NetworkInterface Interface in interfaces) //遍历计算机的网络接口
        {
            if (Interface.Description == "en0") //说明是wifi 对应Iphone手机 只是我这么做的。
            {
                MAC = Interface.GetPhysicalAddress().ToString();
                break;
            }
            else
            {
                MAC = Interface.GetPhysicalAddress().ToString();
                if (MAC != string.Empty)
                    break;
            }
        }
        return MAC;
    }

    public string GetOS()
    {
        return "Android";
    }

    public string GetChannel()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<string>("GetChannelName");
            }
        }
    }
    public string GetSubChannel()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<string>("GetSubChannelName");
            }
        }
    }
    public int GetAdultCode()
    {
        return 1;
    }

    string GetNewOrderID()
    {
        //渠道代码(5)+serverid(9)+timestamp(10)+节选role(9)
        return string.Format("{0:d}{1:d}{2:d}{3}",
            this.GetPlatform(),
            singleton.GetServerID(),
            Utils.GetServerTimeStamp(),
            CData.playerInfo.nAccountID.ToString());
    }

    public void ClearServerList()
    {
        mapServerList.Clear();
        mapGroupServerList.Clear();
    }
    public Dictionary<int, ServerList> GetServerList()
    {
        return mapServerList;
    }

    public void SetServerID(int nID)
    {
        nServerID = nID;
    }

    public int GetServerID()
    {
        return nServerID;
    }
    public ServerList GetCurServer()
    {
        return GetServerByID(nServerID);
    }
    public string GetCurServerName()
    {
        ServerList curServer = GetServerByID(nServerID);
        if (curServer != null)
        {
            return curServer.strName;
        }
        return string.Empty;
    }
    public ServerList GetServerByID(int nServerID)
    {
        if (mapServerList.ContainsKey(nServerID))
        {
            return mapServerList[nServerID];
        }

        return null;
    }
    public int GetServerAmount()
    {
        return mapServerList.Count;
    }
    public void AddServer(ServerList serverList)
    {
        if (serverList == null)
        {
            return;
        }

        if (mapServerList.ContainsKey(serverList.nID))
        {
            mapServerList[serverList.nID] = serverList;
        }
        else
        {
            mapServerList.Add(serverList.nID, serverList);
        }
    }
    public void LoadServerListDone()
    {
        List<ServerList> lstNormalServerList = new List<ServerList>();
        List<ServerList> lstReivewServerList = new List<ServerList>();
        singleton.GetAllServerList(ref lstNormalServerList, ref lstReivewServerList);

        int nGroup = 1;
        List<int> lstServerIDForCurGroup = null;
        for (int i = 0; i < lstNormalServerList.Count; ++i)
        {
            if (i % 10 == 0)
            {
                if (lstServerIDForCurGroup != null)
                {
                    if (mapGroupServerList.ContainsKey(nGroup))
                    {
                        mapGroupServerList[nGroup] = lstServerIDForCurGroup;
                    }
                    else
                    {
                        mapGroupServerList.Add(nGroup, lstServerIDForCurGroup);
                    }
                    ++nGroup;
                }
                lstServerIDForCurGroup = new List<int>();
            }

            ServerList serverList = lstNormalServerList[i];
            if (serverList != null && lstServerIDForCurGroup != null)
            {
                lstServerIDForCurGroup.Add(serverList.nID);
            }
        }
        if (lstServerIDForCurGroup != null)
        {
            if (mapGroupServerList.ContainsKey(nGroup))
            {
                mapGroupServerList[nGroup] = lstServerIDForCurGroup;
            }
            else
            {
                mapGroupServerList.Add(nGroup, lstServerIDForCurGroup);
            }
        }

        nGroup = CSDKInterface.PLATFORM_CODE_QUICKSDK;//这个是给审核服测试的用的，实际上没有用，分组只是用于多渠道选服的分组，这里的代码作废
        lstServerIDForCurGroup = null;
        for (int i = 0; i < lstReivewServerList.Count; ++i)
        {
            if (i % 10 == 0)
            {
                if (lstServerIDForCurGroup != null)
                {
                    if (mapGroupServerList.ContainsKey(nGroup))
                    {
                        mapGroupServerList[nGroup] = lstServerIDForCurGroup;
                    }
                    else
                    {
                        mapGroupServerList.Add(nGroup, lstServerIDForCurGroup);
                    }
                    ++nGroup;
                }
                lstServerIDForCurGroup = new List<int>();
            }

            ServerList serverList = lstReivewServerList[i];
            if (serverList != null && lstServerIDForCurGroup != null)
            {
                lstServerIDForCurGroup.Add(serverList.nID);
            }
        }
        if (lstServerIDForCurGroup != null)
        {
            if (mapGroupServerList.ContainsKey(nGroup))
            {
                mapGroupServerList[nGroup] = lstServerIDForCurGroup;
            }
            else
            {
                mapGroupServerList.Add(nGroup, lstServerIDForCurGroup);
            }
        }
    }
    public List<ServerList> GetRecommendServerList()
    {
        bool bWhiteList = false;
        bool bAddNormalServer = false;
        bool bAddReivewServer = false;
        singleton.CheckServerListState(ref bWhiteList, ref bAddNormalServer, ref bAddReivewServer);

        List<ServerList> lstNormalServerList = new List<ServerList>();
        List<ServerList> lstReivewServerList = new List<ServerList>();
        singleton.GetAllServerList(ref lstNormalServerList, ref lstReivewServerList);

        List<ServerList> lstRecommendServerList = new List<ServerList>();
        if (bAddNormalServer)
        {
            foreach (ServerList curServer in lstNormalServerList)
            {
                if (curServer == null)
                {
                    continue;
                }

                if (curServer.bRecommend)
                {
                    lstRecommendServerList.Add(curServer);
                }
            }
        }
        if (bAddReivewServer)
        {
            foreach (ServerList curServer in lstReivewServerList)
            {
                if (curServer == null)
                {
                    continue;
                }

                if (curServer.bRecommend)
                {
                    lstRecommendServerList.Add(curServer);
                }
            }
        }

        lstRecommendServerList.Sort(SortServerByFlag);
        return lstRecommendServerList;
    }
    public List<ServerList> GetMyServerList()
    {
        bool bWhiteList = false;
        bool bAddNormalServer = false;
        bool bAddReivewServer = false;
        singleton.CheckServerListState(ref bWhiteList, ref bAddNormalServer, ref bAddReivewServer);

        List<ServerList> lstMyServerList = new List<ServerList>();
        List<int> lstDeviceServerList = Singleton<CLocalDataManager>.singleton.GetLoginServerIDList();
        foreach (int curID in lstDeviceServerList)
        {
            ServerList serverList = GetServerByID(curID);
            if (serverList == null)
            {
                continue;
            }

            if (bWhiteList)
            {
                lstMyServerList.Add(serverList);
                continue;
            }

            if (!bAddNormalServer && serverList.IsNormalServer())
            {
                continue;
            }

            if (!bAddReivewServer && serverList.IsReviewServer())
            {
                continue;
            }

            if (GetCurServerListTime() >= serverList.GetOpenTime())
            {
                lstMyServerList.Add(serverList);
            }
        }
        return lstMyServerList;
    }

    public int GetNewServerID()
    {
        List<ServerList> lstRecommendServerList = GetRecommendServerList();
        if (lstRecommendServerList.Count > 0)
        {
            return lstRecommendServerList[0].nID;
        }

        bool bWhiteList = false;
        bool bAddNormalServer = false;
        bool bAddReivewServer = false;
        singleton.CheckServerListState(ref bWhiteList, ref bAddNormalServer, ref bAddReivewServer);

        List<ServerList> lstNormalServerList = new List<ServerList>();
        List<ServerList> lstReivewServerList = new List<ServerList>();
        singleton.GetAllServerList(ref lstNormalServerList, ref lstReivewServerList);

        if (bAddNormalServer && lstNormalServerList.Count > 0)
        {
            return lstNormalServerList[0].nID;
        }

        if (bAddReivewServer && lstReivewServerList.Count > 0)
        {
            return lstReivewServerList[0].nID;
        }

        return 0;
    }

    public Dictionary<int, List<int>> GetServerGroupList()
    {
        bool bWhiteList = false;
        bool bAddNormalServer = false;
        bool bAddReivewServer = false;
        singleton.CheckServerListState(ref bWhiteList, ref bAddNormalServer, ref bAddReivewServer);

        Dictionary<int, List<int>> mapServerGroupList = new Dictionary<int, List<int>>();
        foreach (KeyValuePair<int, List<int>> kv in mapGroupServerList)
        {
            if (bWhiteList)
            {
                mapServerGroupList.Add(kv.Key, kv.Value);
                continue;
            }

            if (bAddNormalServer && ServerList.IsNormalServer(kv.Key))
            {
                mapServerGroupList.Add(kv.Key, kv.Value);
            }
            else if (bAddReivewServer && ServerList.IsReviewServer(kv.Key))
            {
                mapServerGroupList.Add(kv.Key, kv.Value);
            }
        }
        return mapServerGroupList;
    }
    public List<int> GetServerListByGroup(int nGroup)
    {
        if (mapGroupServerList.ContainsKey(nGroup))
        {
            return mapGroupServerList[nGroup];
        }

        return null;
    }

    public static int SortServerByID(ServerList s1, ServerList s2)
    {
        if (s1.nID > s2.nID)
        {
            return -1;
        }
        else if (s1.nID < s2.nID)
        {
            return 1;
        }

        return 0;
    }

    public static int SortServerByFlag(ServerList s1, ServerList s2)
    {
        if (s1.bNew && !s2.bNew)
        {
            return -1;
        }

        if (!s1.bNew && s2.bNew)
        {
            return 1;
        }

        if (s1.nID > s2.nID)
        {
            return -1;
        }
        else if (s1.nID < s2.nID)
        {
            return 1;
        }

        return 0;
    }

    public void CheckServerListState(ref bool bWhiteList, ref bool bAddNormalServer, ref bool bAddReivewServer)
    {
        //check flags
        bWhiteList = IsWhiteDevice();
        if (Singleton<CVersionManager>.singleton.IsReviewVersion())
        {
            bAddReivewServer = true;
            bAddNormalServer = false;
        }
        else
        {
            bAddReivewServer = false;
            bAddNormalServer = true;
        }
        if (bWhiteList)
        {
            bAddReivewServer = true;
            bAddNormalServer = true;
        }
    }

    public void GetAllServerList(ref List<ServerList> lstNormalServerList, ref List<ServerList> lstReviewServerList)
    {
        bool bWhiteList = IsWhiteDevice();
        foreach (KeyValuePair<int, ServerList> kv in GetServerList())
        {

            ServerList serverList = kv.Value;
            if (serverList == null)
            {
                continue;
            }

            //compare sever time, show ignore
            if (!bWhiteList)
            {
                if (GetCurServerListTime() < serverList.GetOpenTime())
                {
                    continue;
                }
            }

            if (serverList.IsNormalServer())
            {
                lstNormalServerList.Add(serverList);
            }
            if (serverList.IsReviewServer())
            {
                lstReviewServerList.Add(serverList);
            }

        }

        lstNormalServerList.Sort(CSDKInterface.SortServerByID);
        lstReviewServerList.Sort(CSDKInterface.SortServerByID);
    }

    public void SetWhiteDevice(string strDevice)
    {
        lstWhiteDevice.Clear();
        string[] strDeviceList = strDevice.Split(',');
        foreach (string curDevice in strDeviceList)
        {
            if (string.IsNullOrEmpty(curDevice))
            {
                continue;
            }

            lstWhiteDevice.Add(curDevice);
        }
    }

    public void SetServerListTime(string strServerTime)
    {
        strServerListTime = strServerTime;
        dateTimeServerListTimeSync = DateTime.Now;
    }

    public DateTime GetCurServerListTime()
    {
        if (string.IsNullOrEmpty(strServerListTime))
        {
            return DateTime.Now;
        }

        DateTime dateServerTime = DateTime.Now;
        try
        {
            dateServerTime = DateTime.Parse(strServerListTime);
        }
        catch (Exception)
        {
            return DateTime.Now;
        }
        if (DateTime.Now > dateTimeServerListTimeSync)
        {
            return dateServerTime + (DateTime.Now - dateTimeServerListTimeSync);
        }

        return dateServerTime;
    }

    public bool IsWhiteDevice()
    {
        foreach (string curDeviceID in lstWhiteDevice)
        {
            if (curDeviceID.Equals(Singleton<CLocalDataManager>.singleton.GetDeviceCode()))
            {
                return true;
            }
        }
        return false;
    }

    public string GetDeviceSign()
    {
        return strDeviceSign;
    }

    //////////////////////////////////////////////////////////////////////////功能接口
    public void WWWGetByURL( string strURL)
    {
        StartCoroutine(WWWGet(strURL));
    }

    IEnumerator WWWGet(string strURL)
    {
        WWW getData = new WWW(strURL);
        yield return getData;
        if (getData.error != null)
        {
	    	yield break;	
        }
		getData.Dispose();
    }



    public void WWWPostByURL( string strURL, Dictionary<string, string> mapField)
    {
        StartCoroutine(WWWPost(strURL, mapField));
    }

    IEnumerator WWWPost(string strURL, Dictionary<string, string> mapField)
    {
        WWWForm wwwForm = new WWWForm();
        if (mapField != null)
        {
            foreach (KeyValuePair<string, string> kv in mapField)
            {
                wwwForm.AddField(kv.Key, kv.Value);
            }
        }
		
        WWW getData = new WWW(strURL, wwwForm);
        yield return getData;
        if (getData.error != null)
        {
            yield break;
        }
		
		getData.Dispose();
    }

    public void ExecuteBigPackage(string strPath)
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("ExecuteBigPackage", strPath);
            }
        }
    }

    //安卓平台渠道SDK退出框处理
    public bool IsExistSDKExitDailog()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<bool>("IsExistSDKExitDailog");
            }
        }
    }
    public void ShowSDKExitDailog()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("ShowSDKExitDailog");
            }
        }
    }

    //渠道SDK用户中心
    public bool IsShowSDKUserCenter()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<bool>("IsShowSDKUserCenter");
            }
        }
    }
    public void ShowSDKUserCenter()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("ShowSDKUserCenter");
            }
        }
    }

    public bool IsShowSDKQuitLogin()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<bool>("IsShowSDKQuitLogin");
            }
        }
    }

    //sdk支付是否需要等待验证钻石通知 到账通知
    //true 需要，显示loading界面，交给 PayToTheAccount 关闭
    //false 不需要，不用显示loading界面
    public bool IsSDKWaitPayVerify()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                return ajo.Call<bool>("IsSDKWaitPayVerify");
            }
        }
    }

    //SDK自动登录
    public bool IsForbidAutoLoginSDK()
    {
        return bForbidAutoLoginSDK;
    }
    public void ClearForbidAutoLoginSDK()
    {
        bForbidAutoLoginSDK = false;
    }

    //解析SDK传递回来的数据
    List<string> UnPackageParam(string strParam)
    {
        List<string> lstParams = new List<string>();
        if (strParam.Length <= 0)
        {
            return lstParams;
        }

        int nCurReadPos = 0;
        int nTotalLength = strParam.Length;

        int nParamCount = (int)System.Convert.ToUInt32(strParam.Substring(nCurReadPos, 2));	//读取 2字节参数数量
        nCurReadPos += 2;

        for (int i = 0; i < nParamCount; ++i)
        {
            if (nCurReadPos + 4 > nTotalLength)    //读取 4 字节参数长度
            {
                break;
            }

            int nParamLength = (int)System.Convert.ToUInt32(strParam.Substring(nCurReadPos, 4));
            nCurReadPos += 4;

            if (nCurReadPos + nParamLength > nTotalLength)	//读取实际参数
            {
                break;
            }

            string strReadParam = strParam.Substring(nCurReadPos, nParamLength);
            nCurReadPos += nParamLength;

            lstParams.Add(strReadParam);
        }
        return lstParams;
    }


    private void SDKDebug()
    {
#if DEF_DEBUG_SDKLOGIN
        //从配置中读取渠道名，动态装载sdk到GameObject上，用于MacOSX下SDK测试
        string strSDKClassName = CConfig.CString.GetStr("strUnityDebugSDKClassName");
        System.Type typeToAdd = System.Type.GetType(strSDKClassName);
        if (null == typeToAdd)
        {
            return;
        }

        Component csdk = this.GetComponent(strSDKClassName);
        if (null == csdk)
        {
            csdk = this.gameObject.AddComponent(typeToAdd);
        }
        
#endif
    }

    //////////////////////////////////////////////////////////////////////////SDK接口
    public bool IsInitStatSDK()
    {
        return bInitStatSDK;
    }
    public void InitStatSDK()
    {
        if (bInitStatSDK)
        {
            return;
        }

        bInitStatSDK = true;
        SyncInit();
    }

    public bool IsInitSDK()
    {
        return bInitSDK;
    }
    public void InitSDK()
    {
        if (bInitSDK)
        {
            return;
        }

        bInitSDK = true;
        
        SDKDebug();
        
       string sign = Marshal.PtrToStringAnsi(LTHD_GetZipSign());
       using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
       {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                strDeviceSign = ajo.Call<string>("GetDeviceSign", sign);
            }
        }

        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKInit");
            }
        }

        bool bHaveSetup = Singleton<CLocalDataManager>.singleton.IsSetupComplete();
        if (bHaveSetup)
        {
            
        }
        else
        {
            SyncInstall();

            Singleton<CLocalDataManager>.singleton.SaveSetupComplete(true);
            Singleton<CLocalDataManager>.singleton.SaveSetting();
        }

        SyncAppLaunch();
    }

    public void InitSDKComplete( string strParam )
    {
        EventDispatcher.GameWorld.DispatchEvent("loginInitSDKComplete");
    }

    public void UnInitSDK()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKUnInit");
            }
        }

        SyncLogoutServer();
        SyncUnInit();
    }


    public string GetUserUin()
    {
        return strUIN;
    }
    public string GetUserSession()
    {
        return strSession;
    }

    public bool CheckUserLogin()
    {
        if (!string.IsNullOrEmpty(strUIN))
        {
            return true;
        }

        return false;
    }

    public void ClearLoginState()
    {
        strUIN = string.Empty;
        strSession = string.Empty;

        EventDispatcher.GameWorld.DispatchEvent("str_logout_clear_state");
    }

    public void Login()
    {
        strUIN = string.Empty;
        strSession = string.Empty;
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKLogin");
            }
        }
    }

    public void LoginFacebook()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKShowLoginView");
            }
        }
    }

    //stype 1.QQ, 2.wchat
    public void LoginByType(int nType)
    {
        strUIN = string.Empty;
        strSession = string.Empty;
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKLoginByType", nType);
            }
        }
    }

    public void LoginTwSdkResult(string flag, string id, string token, string msg) {
		if (flag.Equals("true"))
        {
            strUIN = id;
            strSession = token;

            EventDispatcher.GameWorld.DispatchEvent("SDKLoginSuccess");
		}
        else
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginFail", msg);
        }
    }
    
    public void LoginResult(string strParam)
    {
        List<string> lstParams = UnPackageParam(strParam);

        int nResult = CSDKInterface.LOGIN_RESULT_FAIL;
        if (lstParams.Count > 0)
        {
            nResult = System.Convert.ToInt32(lstParams[0]);
        }

        if (nResult == CSDKInterface.LOGIN_RESULT_SUCCESS)
        {
            if (lstParams.Count > 1)
            {
                strUIN = lstParams[1];
            }
            if (lstParams.Count > 2)
            {
                strSession = lstParams[2];
            }

            EventDispatcher.GameWorld.DispatchEvent("SDKLoginSuccess");
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_FAIL)
        {
            string strMessage = string.Empty;
            if (lstParams.Count > 1)
            {
                strMessage = lstParams[1];
            }

            EventDispatcher.GameWorld.DispatchEvent("SDKLoginFail", strMessage);
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_CANCEL)
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginCancel");
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_LOGINING)
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginLogining");
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_AUTO_FAIL)
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginAutoFail");
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_CHECKRELOGIN)
        {
            if (Singleton<CSceneManager>.singleton.IsInLoginScene())
            {
                if (lstParams.Count > 1)
                {
                    strUIN = lstParams[1];
                }
                if (lstParams.Count > 2)
                {
                    strSession = lstParams[2];
                }

                EventDispatcher.GameWorld.DispatchEvent("SDKLoginSuccess");
            }
            else
            {
                //reload login scene
                ReLoginGame();
            }
        }
        else if (nResult == CSDKInterface.LOGIN_RESULT_SUCCESS_BY_CHANGE)
        {
            if (lstParams.Count > 1)
            {
                strUIN = lstParams[1];
            }
            if (lstParams.Count > 2)
            {
                strSession = lstParams[2];
            }

            if (Singleton<CSceneManager>.singleton.IsInLoginScene())
            {
                EventDispatcher.GameWorld.DispatchEvent("SDKLoginSuccess");
            }
            else
            {
                //Toggle Account, reload login scene
                bForbidAutoLoginSDK = true;
                Singleton<CSceneManager>.singleton.LoadLoginScene();
            }
        }
    }

    public void LoginResultByNormalLogin(string strValue)
    {
        strUIN = strValue;
        strSession = "NormalLogin";
        EventDispatcher.GameWorld.DispatchEvent("SDKLoginSuccess");
    }

    //鉴权
    public void LoginVerify(string strServerID)
    {
        singleton.SyncLoginEvent(LOGIN_EVENT.LOGIN_EVENT_QUERYLOGINSERVER);

        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKLoginVerify",
                    strServerID,
                    strUIN,
                    GetPlatform().ToString(),
                    strSession,
                    Singleton<CVersionManager>.singleton.GetAppVersion(),
                    Singleton<CVersionManager>.singleton.GetResVersion().ToString(),
                    GetDeviceCode());
            }
        }
    }

    public void LoginVerifyResult(string strParam)
    {
        List<string> lstParams = UnPackageParam(strParam);

        int nResult = CSDKInterface.LOGIN_VERIFY_RESULT_FAIL;
        if (lstParams.Count > 0)
        {
            nResult = System.Convert.ToInt32(lstParams[0]);
        }

        if (nResult == CSDKInterface.LOGIN_VERIFY_RESULT_SUCCESS)
        {
            if (lstParams.Count > 1 && !string.IsNullOrEmpty(lstParams[1]))
            {
                strUIN = lstParams[1];
            }

            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifySuccess");
            SyncLoginVerifyResult();
        }
        else if (nResult == CSDKInterface.LOGIN_VERIFY_RESULT_FAIL)
        {
            ClearLoginState();
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifyFail");
        }
        else if (nResult == CSDKInterface.LOGIN_VERIFY_RESULT_APP_VERSION_ERROR)
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifyAppVersionError");
        }
        else if (nResult == CSDKInterface.LOGIN_VERIFY_RESULT_RES_VERSION_ERROR)
        {
            EventDispatcher.GameWorld.DispatchEvent("SDKLoginVerifyResVersionError");
        }
    }

    public void LoginFacebookResult(string strParam)
    {
        EventDispatcher.GameWorld.DispatchEvent("str_login_facebook_result", strParam);
    }

    public void Pay(string strProductID, string strProductName, string strProductDesc, float fAmount, int nPayType)
    {
        CRechargeUnitConfig Conf = CConfig.Recharge.GetRechargeConfigByID(Convert.ToInt32(strProductID));
        if (Conf == null)
        {
            return;
        }

        string strOrderID       = GetNewOrderID();
        string strServerID      = GetServerID().ToString();
        string strServerName    = GetCurServerName();

        string strAccountName   = CData.playerInfo.GetAccountName();
        string strRoleID        = CData.playerInfo.nAccountID.ToString();
        string strRoleName      = CData.playerInfo.strPlayerName;
        string strRoleLev       = CData.playerInfo.nLev.ToString();
        string strRoleVIP       = CData.playerInfo.nVip.ToString();
        string strRoleEMoney    = CData.playerInfo.nEMoney.ToString();

        string strCorpName      = CData.playerInfo.strCorpName.ToString();

        string strPayItemName   = Conf.strShopName;
        string strTimeStamp     = Utils.GetServerTimeStamp().ToString();
        string strPayName       = CConfig.CString.GetStr("strPlatformSDKPayName");
        string strPayQuantifier = (Conf.nType != 0) ? CConfig.CString.GetStr("strPlatformSDKPayQuantifierEx") : CConfig.CString.GetStr("strPlatformSDKPayQuantifier");
        int nCategory           = Conf.nType;

        int nPaybackType = CData.playerInfo.IsHaveEveryDayCard() ? 1 : 0;

        CUIManager.singleton.ShowPanelLoadingPanel();

        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                ajo.Call("SDKPay",
                    strProductID,
                    strProductName,
                    strProductDesc,
                    strOrderID, strServerID, strServerName,
                    strAccountName, strRoleID, strRoleName, strRoleLev, strRoleVIP, strRoleEMoney, strCorpName,
                    strPayItemName, strTimeStamp,
                    strPayName, strPayQuantifier, nCategory, fAmount, nPayType,
                    nPaybackType);
            }
        }
    }

    public void PayResult(string strParam)
    {
        CUIManager.singleton.HidePanelLoadingPanel();

        List<string> lstParams = UnPackageParam(strParam);

        int nResult = CSDKInterface.PAY_RESULT_FAIL;
        if (lstParams.Count > 0)
        {
            nResult = System.Convert.ToInt32(lstParams[0]);
        }

        if (nResult == CSDKInterface.PAY_RESULT_SUCCESS)
        {
            CUIPanelContral.ShowTipByKey("strPlatformSDKPaySuccess");
            if (IsSDKWaitPayVerify())
            {
                CUIManager.singleton.ShowPanelLoadingPanel();//什么也不用干，等着到账刷新
            }
        }
        else if (nResult == CSDKInterface.PAY_RESULT_FAIL)
        {
            CUIPanelContral.ShowTipByKey("strPlatformSDKPayFail");
        }
        else if (nResult == CSDKInterface.PAY_RESULT_CANCEL)
        {
            CUIPanelContral.ShowTipByKey("strPlatformSDKPayCancel");
        }
        else if (nResult == CSDKInterface.PAY_RESULT_DOING)
        {
            CUIPanelContral.ShowTipByKey("strPlatformSDKPaying");
        }
        else if (nResult == CSDKInterface.PAY_RESULT_FAIL_CHECK)
        {
            CUIPanelContral.ShowTipByKey("strPlatformSDKPayFailCheck");
        }
    }

    public void PayToTheAccount(int nRechargeID, int nEMoney,string strOrderIDServer)
    {
        if (IsSDKWaitPayVerify())
        {
            CUIManager.singleton.HidePanelLoadingPanel();
        }

        CRechargeUnitConfig curConfig = CConfig.Recharge.GetRechargeConfigByID(nRechargeID);
        if (curConfig != null)
        {
            //渠道钻石统计
            SyncEMoneyPay(strOrderIDServer, curConfig.nPrice, nEMoney, curConfig.strName);
        }
    }

    public void Logout()
    {
        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                bool bLogout = ajo.Call<bool>("SDKLogout");
                if (bLogout)
                {
                    LogoutSuccess(string.Empty);
                }
            }
        }
    }
    public void LogoutSuccess(string strParam)
    {
        ClearLoginState();
        if (!Singleton<CSceneManager>.singleton.IsInLoginScene())
        {
            Singleton<CSceneManager>.singleton.LoadLoginScene();
        }
    }

    public void ReLoginGame()
    {
        LogoutSuccess(string.Empty);
    }

    public void QuitGame()
    {
        CGameApp.singleton.Quit();
    }

    //////////////////////////////////////////////////////////////////////////SDK扩展接口
    void SyncInit()
    {
    }

    void SyncLoginVerifyResult()
    {
    }

    public void SyncUnInit()
    {
    }

    public void SyncLoginServer()        //事件版本2：进入游戏登录按钮后
    {
        Singleton<CVersionManager>.singleton.ClearNewVersionPackage();
        if (CData.playerInfo.nAccountID != 0)
        {
            if (CUIManager.singleton.IsUIPanelVisiableByID((int)PanelID.BanHeroSelect))
            {
                singleton.SyncLoginEvent(LOGIN_EVENT.LOGIN_EVENT_CREATE_ROLE_END);
            }
            singleton.SyncLoginEvent(LOGIN_EVENT.LOGIN_EVENT_LOGINSERVER_SUCCESS);
        }
        SynSubmitData(0);
    }

    public void SyncLogoutServer()       //退回登陆界面
    {
        if (nDuplicateLast != 0)
        {
            SyncDuplicateFail(nDuplicateLast, CSDKInterface.LEVEL_FAIL_OFFLINE);
        }

        if (!string.IsNullOrEmpty(strNewTaskLast))
        {
            SyncNewTaskFail(strNewTaskLast, CSDKInterface.NEW_TASK_FAIL_OFFLINE);
        }

        SyncEMoney();

        SynSubmitData(3);
    }

    //////////////////////////////////////////////////////////////////////////统计接口

    //同步角色信息
    public void CheckSubmitDataAfterQueryCreateTime()
    {
        if (lstSubmitDataType.Count > 0)
        {
	    	int nType = lstSubmitDataType[0];
	    	lstSubmitDataType.RemoveAt(0);
	    	RealSynSubmitData(nType);   
        }        
    }
    //等一下查询创建时间后再次，再真正发送
    public void SynSubmitData(int nType)    //0小搓登陆 1角色创建 2升级 3小搓退出 
    {
		//先要查询时间
        lstSubmitDataType.Remove(nType);
        lstSubmitDataType.Add(nType);
        CData.playerInfo.QueryActionServerRunDay();
    }

    public void RealSynSubmitData(int nType)    //0小搓登陆 1角色创建 2升级 3小搓退出	
    {
        if (!CNewbieGuideManager.singleton.IsNewbieGuideChooseName())
        {
            return;
        }

        using (AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject ajo = ajc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string strAccountName = CData.playerInfo.GetAccountName();
                string strRoleID = CData.playerInfo.nAccountID.ToString();
                string strRoleName = CData.playerInfo.strPlayerName;
                string strRoleLev = CData.playerInfo.nLev.ToString();
                string strRoleVip = CData.playerInfo.nVip.ToString();

                string strServerID = singleton.GetServerID().ToString();
                string strServerName = singleton.GetCurServerName();

                string strRoleEUD = CData.playerInfo.nEMoney.ToString();

                string strCorpName = CData.playerInfo.strCorpName;
                string strCreateTime = CData.playerInfo.nCreateRoleTime.ToString();

                string strTimeStamp = Utils.GetServerTimeStamp().ToString();

                ajo.Call("SubmitExtendData",
                    strAccountName, strRoleID, strRoleName, strRoleLev, strRoleVip, strServerID, strServerName, strRoleEUD, strCorpName, strCreateTime, strTimeStamp,
                    nType);
            }

        }
    }

    public void SyncLoginEvent(LOGIN_EVENT nEventID)       //事件版本2
    {
    }

    public void SyncDuplicateBegin(int nDuplicateID)  //开始的时候调用
    {
        nDuplicateLast = nDuplicateID;
    }

    public void SyncDuplicateComplete(int nDuplicateID)
    {
        nDuplicateLast = 0;
    }

    public void SyncDuplicateFail(int nDuplicateID, int nErrorCode)
    {
        nDuplicateLast = 0;
    }

    public void SyncNewTaskBegin(string strNewTask)
    {
        if (strNewTaskLast.Equals(strNewTask))
        {
            return;
        }

        strNewTaskLast = strNewTask;
    }

    public void SyncNewTaskComplete(string strNewTask)
    {
        strNewTaskLast = string.Empty;
    }

    public void SyncNewTaskFail(string strNewTask, int nErrorCode)
    {
        strNewTaskLast = string.Empty;
    }

    public void SyncSex(int nFace)	//为角色选择性别立刻上抛
    {
    }

    public void SyncCreateRole(string strName)		//创建角色时上抛
    {
        SynSubmitData(1);

        //游戏自定义事件  上报角色唯一标识
        SyncRegister(strUIN);
    }

    public void SyncGuide()		//新手引导完成上抛
    {
    }

    public void SyncLevel(int nLevel)		//升级的时候上抛
    {
        SynSubmitData(2);
    }

    public void SyncEMoney()			//灵石变动的时候上抛
    {
    }

    public void SyncEMoneyConsumeByLotteryItemExtreme(int nEMoney)  //宝物至尊抽上抛
    {
    }

    public void SyncEMoneyConsumeByLotteryItem(int nEMoney)         //宝物点击抽上抛
    {
    }

    public void SyncEMoneyConsumeByLotteryGenerals(int nEMoney)     //武将元宵抽、升星消费上抛
    {
    }

    public void SyncEMoneyPay(string strOrderIDServer, float fPayFee, int nEMoney, string itemName)          //充值上抛
    {
    }

    public void SyncInstall()
    {
        JsonObject message = new JsonObject();
        message.Add("action", "install");

        message.Add("kochava_app_id", "myteamappid");//设置游戏设置值

        message.Add("app_ver", Singleton<CVersionManager>.singleton.GetAppVersion());   //app版本号
        message.Add("origination_ip", "myteamip");                                       //取值设备 wifi ip

        JsonObject deveiceJson = new JsonObject();
        deveiceJson.Add("device_ver", CSDKInterface.singleton.GetDeviceNameWithKochava());
        deveiceJson.Add("device_ua", GetUserAgent());

        JsonObject deviceIds = new JsonObject();
        deviceIds.Add("idfa", string.Empty);
        deviceIds.Add("idfv", string.Empty);
        deviceIds.Add("imei", CSDKInterface.singleton.GetDeviceCode());
        deviceIds.Add("adid", string.Empty);
        deviceIds.Add("android_id", string.Empty);

        deveiceJson.Add("device_ids", deviceIds);


        message.Add("data", deveiceJson);

        string url = CConfig.CString.FormatStr("sdk_tally_url");

        WWWForm form = new WWWForm();
        form.AddField("json", message.ToString());
        form.AddField("type", "android");

        StartCoroutine(SendHttpTallySDK(url, form));

    }

    public void SyncAppLaunch()
    {
        JsonObject message = new JsonObject();
        JsonObject data = new JsonObject();

        data.Add("app_version", Singleton<CVersionManager>.singleton.GetAppVersion());

        JsonObject deviceIds = new JsonObject();
        deviceIds.Add("idfa", string.Empty);
        deviceIds.Add("idfv", string.Empty);
        deviceIds.Add("imei", CSDKInterface.singleton.GetDeviceCode());
        deviceIds.Add("adid", string.Empty);
        deviceIds.Add("android_id", string.Empty);

        data.Add("device_ids", deviceIds);
        data.Add("device_ua", GetUserAgent());
        data.Add("device_ver", CSDKInterface.singleton.GetDeviceNameWithKochava());

        //固定事件名
        //app 启动事件
        data.Add("event_name", "App_Open");

        //当前 ip
        data.Add("origination_ip", "myteamip");

        data.Add("currency", "TWD");

        JsonObject eventData = new JsonObject();

        data.Add("event_data", eventData);

        message.Add("data", data);

        message.Add("action", "event");
        message.Add("kochava_app_id", "myteamappid");//为您的应用分配的AppID，由 Kochava 提供。

        Debug.Log(message.ToString());

        string url = CConfig.CString.FormatStr("sdk_tally_url");

        WWWForm form = new WWWForm();
        form.AddField("json", message.ToString());
        form.AddField("type", "android");

        StartCoroutine(SendHttpTallySDK(url, form));
    }

    public void SyncRegister(string gameUniId)
    {
        JsonObject message = new JsonObject();
        JsonObject data = new JsonObject();

        data.Add("app_version", Singleton<CVersionManager>.singleton.GetAppVersion());

        JsonObject deviceIds = new JsonObject();
        deviceIds.Add("idfa", string.Empty);
        deviceIds.Add("idfv", string.Empty);
        deviceIds.Add("imei", CSDKInterface.singleton.GetDeviceCode());
        deviceIds.Add("adid", string.Empty);
        deviceIds.Add("android_id", string.Empty);

        data.Add("device_ids", deviceIds);
        data.Add("device_ua", GetUserAgent());
        data.Add("device_ver", CSDKInterface.singleton.GetDeviceNameWithKochava());

        //固定事件名
        //注册事件
        data.Add("event_name", "Registration");

        //当前 ip
        data.Add("origination_ip", "myteamip");

        data.Add("currency", "TWD");

        JsonObject eventData = new JsonObject();
        data.Add("event_data", eventData);
        //游戏 ID，
        //Kochava 注册 ID,同一个游戏内的同一个用户每次都应用相同的值，不可更改/覆盖。
        eventData.Add("guid", gameUniId);

        
        message.Add("data", data);

        message.Add("action", "event");
        message.Add("kochava_app_id", "myteamappid");//为您的应用分配的AppID，由 Kochava 提供。

        string url = CConfig.CString.FormatStr("sdk_tally_url");

        WWWForm form = new WWWForm();
        form.AddField("json", message.ToString());
        form.AddField("type", "android");

        StartCoroutine(SendHttpTallySDK(url, form));
    }

    private IEnumerator SendHttpTallySDK(string _url, WWWForm wForm)
    {
        var postData = new WWW(_url, wForm);
        yield return postData;
        if (postData.error != null)
        {
            var getData = new WWW(_url);
            yield return getData;
        }
    }



    // Submit data types of SynSubmitData (RealSynSubmitData: 0 login, 1 role created, 2 level up, 3 logout).
    public enum SubmitSdkDate
    {
        ECREATE_ROLE = 1,
    }
}
