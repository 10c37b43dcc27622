using System;
using System.IO;
using System.Net;
using System.Collections;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using UnityEngine;
using ICSharpCode.SharpZipLib.Zip;

class CVersionManager : Singleton<CVersionManager> {
	public const int MAX_DOWNLOAD_AMOUNT = 3;
    private const int MAX_UPDATE_BRIEF_IMG = 5;
    private int m_nResVersion = 0;
    private const string STR_RES_FILE_NAME = "MaxResVersion.txt";
    private const string STR_RES_FILE_NAME_FORMAT = "ResVersion{0:d}.xml";
	private const string STR_DECOMPRESS_FILE = "/DecompressFile.ver";
	private const string STR_VERSION_FILE = "/Version/Update.ver";
	private const string STR_VERSION_DIR = "/Version";
	private const string STR_UPDATE_DIR = "/Update";
	private const string STR_NORMAL_APK_FILE = "/xylz.apk";
	private const string STR_APK_FILE = "/xylz_{0}.apk";

    private string m_strResPackageDataURL = string.Empty;
	private string m_strResPackageName = string.Empty;
	private string m_strResPackagePath = string.Empty;

	private string m_strBigPackageURL = string.Empty;
	private string m_strBigPackagePath = string.Empty;

    private string m_strLimitPakVersion = string.Empty;
    private string m_strLimitResVersion = string.Empty;

    private string m_strReviewPakVersion = string.Empty;
    private string m_strMaxPakVersion = string.Empty;
    private string m_strResUpdatePath = string.Empty;
    private string m_strIOSUpdateURL = string.Empty;
    private bool m_bShowComplaints = false;

    private bool m_bLoadUpdateBriefSuccess = false;
    public bool bLoadUpdateBriefSuccess
    {
        get { return m_bLoadUpdateBriefSuccess; }
    }

    private int m_nUpdateBriefImgNum = 0;
    private string m_strUpdateBriefTitleImg = string.Empty;
    private string[] m_lstStrUpdateBriefImg = new string[MAX_UPDATE_BRIEF_IMG];

    public int nUpdateBriefImgNum
    {
        get { return m_nUpdateBriefImgNum; }
    }

    public string strUpdateBriefTitleImg
    {
        get { return m_strUpdateBriefTitleImg; }
    }

    public string[] lstStrUpdateBriefImg
    {
        get { return m_lstStrUpdateBriefImg; }
    }

    private int m_nResUpdateBriefImgNum = 0;
    private string m_strResUpdateBriefTitleImg = string.Empty;
    private string[] m_lstStrResUpdateBriefImg = new string[MAX_UPDATE_BRIEF_IMG];

    public int nResUpdateBriefImgNum
    {
        get { return m_nResUpdateBriefImgNum; }
    }

    public string strResUpdateBriefTitleImg
    {
        get { return m_strResUpdateBriefTitleImg; }
    }

    public string[] lstStrResUpdateBriefImg
    {
        get { return m_lstStrResUpdateBriefImg; }
    }

    public CVersionManager()
	{
		Init();
	}
	void Init()
	{
        ServicePointManager.ServerCertificateValidationCallback = MyRemoteCertificateValidationCallback;
		m_strResPackageDataURL = string.Empty;
		m_strResPackageName = string.Empty;
		m_strResPackagePath = string.Empty;
    }
    public bool MyRemoteCertificateValidationCallback(System.Object sender, 
	 X509Certificate certificate, 
	 X509Chain chain, 
	 SslPolicyErrors sslPolicyErrors)
    {
     return sslPolicyErrors == SslPolicyErrors.None;
    }
    public void SetVersionLimit(string strLimitPakVersion, string strLimitResVersion, string strReviewPakVersion, string strMaxPakVersion, string strResUpdatePath, string strIOSUpdateURL)
    {
        m_strLimitPakVersion = strLimitPakVersion;
        m_strLimitResVersion = strLimitResVersion;
        m_strReviewPakVersion = strReviewPakVersion;
        m_strMaxPakVersion = strMaxPakVersion;
        m_strResUpdatePath = strResUpdatePath;
        m_strIOSUpdateURL = strIOSUpdateURL;
    }
    public string GetIOSUpdateURL()
    {
        return m_strIOSUpdateURL;
    }
    public void SetShowComplaints(bool bShowComplaints)
    {
        m_bShowComplaints = bShowComplaints;
    }
    public bool IsShowComplaints()
    {
        return m_bShowComplaints;
    }
    public string GetAppVersion()
    {
#if UNITY_EDITOR
        return CurrentBundleVersion.version;
#else
        return NPBinding.System.CurrentBundleVersion.version;
#endif
    }
    public int GetResVersion()
    {
        if (m_nResVersion != 0 && m_nResVersion != CGameApp.singleton.GetResVersion()) {
            return m_nResVersion;
        }
		string strPath = Application.persistentDataPath + STR_VERSION_FILE;
		if (!File.Exists (strPath)) {
            m_nResVersion = CGameApp.singleton.GetResVersion();
	        return m_nResVersion;
		}
		string strData = File.ReadAllText (strPath);
        strData = strData.Replace("\r", string.Empty);
        strData = strData.Replace("\n", string.Empty);
		string[] strData2 = strData.Split (new char[] {','});
		if (strData2.Length < 2) {
            m_nResVersion = CGameApp.singleton.GetResVersion();
	        return m_nResVersion;
		}
		if (!strData2 [0].Equals (GetAppVersion ())) {
            m_nResVersion = CGameApp.singleton.GetResVersion();
	        return m_nResVersion;
		}
        try {
		    m_nResVersion = Convert.ToInt32 (strData2 [1]);
        }
        catch (Exception e) {
            m_nResVersion = CGameApp.singleton.GetResVersion();
        }
        return m_nResVersion;
    }
    public void CheckResVersionVersion()
    {
        string strPath = Application.persistentDataPath + STR_VERSION_FILE;
        if (!File.Exists(strPath))
        {
            DeleteResDir();
            return;
        }
        string strData = File.ReadAllText(strPath);
        strData = strData.Replace("\r", string.Empty);
        strData = strData.Replace("\n", string.Empty);
        string[] strData2 = strData.Split(new char[] { ',' });
        if (strData2.Length < 2)
        {
            DeleteResDir();
            return;
        }
        if (!strData2[0].Equals(GetAppVersion()))
        {
            DeleteResDir();
            return;
        }
        try
        {
            m_nResVersion = Convert.ToInt32(strData2[1]);
        }
        catch (Exception e)
        {
            m_nResVersion = CGameApp.singleton.GetResVersion();
        }
    }
    public bool IsReviewVersion()
    {
        if (m_strReviewPakVersion.Length > 0)
        {
            int nCompareVersion = CompareVersion(GetAppVersion(), m_strReviewPakVersion);
            if (nCompareVersion == 0)
            {
                return true;
            }
        }
        return false;
    }
    public string GetReviewPakVersion()
    {
        return m_strReviewPakVersion;
    }
    public bool IsLocalModel()
    {
#if LOCAL
		return true;
#else
		return false;;
#endif
    }
    public string GetServerListURL()
    {
        string strURL = string.Empty;
#if LOCAL
        strURL += CConfig.CString.GetStr("serverURLHostLocal");
#else
		strURL += CConfig.CString.GetStr ("serverURLHostNormal");
#endif
        strURL += CConfig.CString.GetStr("serverURLPath");
        return strURL;
    }
    public string GetServerConfigURL()
    {
        string strURL = string.Empty;
#if LOCAL
        strURL += CConfig.CString.GetStr("serverURLHostLocal");
#else
        strURL += CConfig.CString.GetStr("serverURLHostNormal");
#endif
        strURL += CConfig.CString.GetStr("serverConfigPath");
        return strURL;
    }
    public string GetZBURL()
    {
        string strURL = string.Empty;
#if LOCAL
        strURL += CConfig.CString.GetStr("reportURLHostLocal");
#else
        strURL += CConfig.CString.GetStr("reportURLHostNormal");
#endif
        return strURL;
    }
    public string GetNoticeURL()
    {
        string strURL = string.Empty;
#if LOCAL
        strURL += CConfig.CString.GetStr("serverURLHostLocal");
#else
        strURL += CConfig.CString.GetStr("serverURLHostNormal");
#endif
        strURL += CConfig.CString.GetStr("noticeURLPath");
        return strURL;
    }
	public string GetChannelDownloadURL()
	{
		string strURL = string.Empty;
		#if UNITY_IOS
		strURL += CConfig.CString.GetStr ("updateiOSURLHostPermanent");
		#elif UNITY_ANDROID
		strURL += CConfig.CString.GetStr ("updateURLHostPermanent");
		#else
		strURL += CConfig.CString.GetStr ("updateURLHostPermanent");
		#endif
		strURL += CConfig.CString.GetStr ("channelURLPath");
		return strURL;
	}
	public string GetPakUpdateURL()
	{
        string strMaxPakVersion = m_strLimitPakVersion;
        if (m_strMaxPakVersion.Length > 0)
        {
            int nCompare = CompareVersion(m_strLimitPakVersion, m_strMaxPakVersion);
            if (nCompare > 0)
            {
                strMaxPakVersion = m_strMaxPakVersion;
            }
        }
		string strURL = string.Empty;
		#if UNITY_IOS
		strURL += CConfig.CString.GetStr ("updateiOSURLHostNormal");
		#elif UNITY_ANDROID
		strURL += CConfig.CString.GetStr ("updateURLHostNormal");
		#else
		strURL += CConfig.CString.GetStr ("updateURLHostNormal");
		#endif
		strURL += CConfig.CString.GetStr ("pakUpdateURLPath");
        strURL = strURL + strMaxPakVersion + ".apk";
		return strURL;
	}
	public string GetResUpdateURL()
	{
		string strURL = string.Empty;
		#if UNITY_IOS
		strURL += CConfig.CString.GetStr ("updateiOSURLHostNormal");
		#elif UNITY_ANDROID
        strURL += CConfig.CString.GetStr("updateURLHostNormal");
		#else
        strURL += CConfig.CString.GetStr("updateURLHostNormal");
#endif
        if (!string.IsNullOrEmpty(m_strResUpdatePath))
        {
            strURL += CConfig.CString.ReplaceEscapeCharacter(m_strResUpdatePath);
        }
        else
        {
            strURL += CConfig.CString.GetStr("resUpdateURLPath");
        }
		return strURL;
	}
	public string GetResUpdateURLByPermanent()
	{
		string strURL = string.Empty;
		#if UNITY_IOS
		strURL += CConfig.CString.GetStr ("updateiOSURLHostPermanent");
		#elif UNITY_ANDROID
        strURL += CConfig.CString.GetStr("updateURLHostPermanent");
		#else
        strURL += CConfig.CString.GetStr("updateURLHostPermanent");
#endif
        if (!string.IsNullOrEmpty(m_strResUpdatePath))
        {
            strURL += CConfig.CString.ReplaceEscapeCharacter(m_strResUpdatePath);
        }
        else
        {
            strURL += CConfig.CString.GetStr("resUpdateURLPath");
        }
		return strURL;
	}
	
	public string GetRandomParam()
	{
        return string.Format("?t={0}", Utils.GetTimeStamp(DateTime.Now).ToString());
	}
	public string GetResMaxVersionURL()
	{
        string strURL = string.Empty;
        strURL += GetResUpdateURLByPermanent();
        strURL += STR_RES_FILE_NAME;
        strURL += GetRandomParam();
        return strURL;
    }
	void DeleteResDir()
	{
		string strVersionDir = Application.persistentDataPath + STR_VERSION_DIR;
		DirectoryInfo directoryInfoVersion = new DirectoryInfo(strVersionDir);
		if (directoryInfoVersion.Exists)
		{
			Directory.Delete(strVersionDir, true);
		}
	}
    public string GetVersionSuffix()
    {
        return string.Format("?v={0}", DateTime.Now.ToString("yyyyMMddHHmmss"));
    }
	public bool IsNeedDecompressFile()
	{
		string strPath = Application.persistentDataPath + STR_VERSION_DIR + STR_DECOMPRESS_FILE;
		if (File.Exists(strPath))
		{
			if (CheckResCriticalDataExist())
			{
				return false;
			}
		}
        return true;
	}
	public void RunDecompressFile()
	{
		CGameApp.singleton.StartCoroutine(OnDecompressFile());
	}
	void DecompressFileSuccess()
	{
		EventDispatcher.GameWorld.DispatchEvent (EGameEvent.strNewVersionDecompressFileSuccess);
	}
	void DecompressFileFail()
	{
		EventDispatcher.GameWorld.DispatchEvent (EGameEvent.strNewVersionDecompressFileFail);
	}
	IEnumerator OnDecompressFile()
	{
		string  strVersion = Application.persistentDataPath + STR_VERSION_DIR;
		DirectoryInfo directoryInfoVersion = new DirectoryInfo(strVersion);
		if (!directoryInfoVersion.Exists)
		{
			Directory.CreateDirectory(strVersion);
		}
        string strPath = CGameApp.singleton.strWWWDataPath + "DecompressFile.ver";
        WWW www = new WWW(strPath);
        yield return www;
        if (www.error != null)
        {
            DecompressFileFail();
			yield break;
        }
        string strData = www.text;
        strData = strData.Replace("\r", string.Empty);
        string[] strDataRow = strData.Split(new char[] { '\n' });
		for (int nIndex = 0; nIndex < strDataRow.Length; nIndex++)
        {
            string strRow = strDataRow[nIndex];
            strRow = strRow.Trim();
            string[] strData2 = strRow.Split(new char[] {','});
            if (strData2.Length < 2)
            {
                continue;
            }
            string strOpt = strData2[0];
            string strData3 = strData2[1];
			EventDispatcher.GameWorld.DispatchEvent (EGameEvent.strNewVersionDecompressFileSync, nIndex + 1, strDataRow.Length);
            if (strOpt.Equals("dir"))
			{
				string strPathOutDir = Application.persistentDataPath + STR_VERSION_DIR + @"/" + strData3;
				DirectoryInfo directoryInfoOutDir = new DirectoryInfo(strPathOutDir);
				if (!directoryInfoOutDir.Exists)
				{
					Directory.CreateDirectory(strPathOutDir);
				}
            }
            else if (strOpt.Equals("file"))
            {
                string strPathInFile = CGameApp.singleton.strWWWDataPath + strData3;
                WWW www2 = new WWW(strPathInFile);
                yield return www2;
                if (www2.error != null)
                {
                    continue;
                }
                try
                {
					string strPathOutFile = Application.persistentDataPath + STR_VERSION_DIR + @"/" + strData3;
					if (File.Exists(strPathOutFile))
					{
						File.Delete(strPathOutFile);
					}
                    File.WriteAllBytes(strPathOutFile, www2.bytes);
                }
                catch (Exception e)
                {
                }
            }
		}

        string strPath2 = Application.persistentDataPath + STR_VERSION_DIR + STR_DECOMPRESS_FILE;
        if (File.Exists(strPath2))
        {
            File.Delete(strPath2);
        }
        File.WriteAllText(strPath2, strData);

		DecompressFileSuccess();
		string strVersionPath = Application.persistentDataPath + STR_VERSION_FILE;
		if (!File.Exists(strVersionPath))
		{
			File.Delete(strVersionPath);
		}
        m_nResVersion = CGameApp.singleton.GetResVersion();
        string strContent = string.Format("{0},{1}", GetAppVersion(), CGameApp.singleton.GetResVersion());
        File.WriteAllText(strVersionPath, strContent);
    }
	bool CheckResCriticalDataExist()
	{
		bool bExist = true;
		string strConfigPath = Application.persistentDataPath + @"/Version/Config/Config.zip";
		if (!File.Exists(strConfigPath))
		{
			bExist = false;
		}
		return bExist;
	}
	public void CheckNewVersion()
	{
        LoadNewVersion ();
    }
    private int CompareVersion(string strVersionBase, string strVersionTarget)
    {
        try
        {
            string[] strBaseNums = strVersionBase.Split(new char[] { '.' });
            string[] strTargetNums = strVersionTarget.Split(new char[] { '.' });
            for (int nIndex = 0; (nIndex < strBaseNums.Length) && (nIndex < strTargetNums.Length); ++nIndex)
            {
                int nBaseNum = Convert.ToInt32(strBaseNums[nIndex]);
                int nTargetNum = Convert.ToInt32(strTargetNums[nIndex]);
                if (nBaseNum > nTargetNum)
                {
                    return -1;
                }
                else if (nBaseNum < nTargetNum)
                {
                    return 1;
                }
            }
            if (strBaseNums.Length > strTargetNums.Length)
            {
                return -1;
            }
            else if (strBaseNums.Length < strTargetNums.Length)
            {
                return 1;
            }
        }
        catch (Exception ex)
        {
            return 0;
        }
        return 0;
    }
	void LoadNewVersion ()
	{
        bool bBigVersion = false;
        if (m_strLimitPakVersion.Length > 0)
        {
            int nCompareVersion = CompareVersion(GetAppVersion(), m_strLimitPakVersion);
            if (nCompareVersion > 0)
            {
                bBigVersion = true;
            }
        }
        if (!bBigVersion)
        {
            CheckResNewVersion();
        }
        else
        {
            EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionBigVersionUpdate);
        }
    }
    void CheckResNewVersion()
    {
		CGameApp.singleton.StartCoroutine (LoadResNewVersion ());
    }
    IEnumerator LoadResNewVersion()
    {
        string strVersinURL = GetResMaxVersionURL();

        WWW www = new WWW(strVersinURL);
        yield return www;
        if (www.error != null)
        {
			CheckNewVersionFail ();
            yield break;
        }
        string strResVersionServer = System.Text.Encoding.UTF8.GetString(www.bytes);
        strResVersionServer = strResVersionServer.TrimEnd();
        strResVersionServer = strResVersionServer.Replace("\r", string.Empty);
        strResVersionServer = strResVersionServer.Replace("\n", string.Empty);
        string[] strLines = strResVersionServer.Split(new char[] { ',' });
        if (strLines.Length < 2)
        {
			CheckNewVersionFail ();
			yield break;
        }
        int nCurResVersion = GetResVersion();
        int nServerResVersionMax = 0;
        if (string.IsNullOrEmpty(strLines[1]))
        {
			CheckNewVersionFail ();
			yield break;
        }
        try
        {
            nServerResVersionMax = Convert.ToInt32(strLines[1]);
        }
        catch (Exception e)
        {
			CheckNewVersionFail ();
			yield break;
        }
        int nServerResVersionLimit = nServerResVersionMax;
        if (!string.IsNullOrEmpty(m_strLimitResVersion))
        {
            try
            {
                nServerResVersionLimit = Convert.ToInt32(m_strLimitResVersion);
            }
            catch (Exception e)
            {
                nServerResVersionLimit = nServerResVersionMax;
            }
        }
        if (nServerResVersionLimit < 1000)
        {
            nServerResVersionLimit = nServerResVersionMax;
        }
        if (nServerResVersionLimit > nServerResVersionMax)
        {
            nServerResVersionLimit = nServerResVersionMax;
        }
        if (nServerResVersionLimit > nCurResVersion)
        {
            LoadResNewVersionByStepUpdate(nCurResVersion, nServerResVersionLimit);
        }
        else
        {
			CheckNewVersionNone ();
		}
    }
    void LoadResNewVersionByStepUpdate(int nCurResVersion, int nServerResVersion)
    {
        CGameApp.singleton.StartCoroutine(OnLoadResNewVersionByStepUpdate(nCurResVersion, nServerResVersion, false));
    }
    void ReLoadResNewVersionByStepUpdate(int nCurResVersion, int nServerResVersion)
    {
		CGameApp.singleton.StartCoroutine(OnLoadResNewVersionByStepUpdate(nCurResVersion, nServerResVersion, true));
    }
	void OnLoadResNewVersionFail(int nCurResVersion, int nServerResVersion, bool bTryPermanentHost)
	{
		if (bTryPermanentHost) {
			CheckNewVersionFail();
		}
		else {
			ReLoadResNewVersionByStepUpdate(nCurResVersion, nServerResVersion);
		}
	}
    IEnumerator OnLoadResNewVersionByStepUpdate(int nCurResVersion, int nServerResVersion, bool bTryPermanentHost)
    {
        string strResUpdateURL = string.Empty;
        if (bTryPermanentHost)
		{
            strResUpdateURL = GetResUpdateURLByPermanent();
        }
        else
        {
            strResUpdateURL = GetResUpdateURL();
        }
        string strMaxResURL = string.Empty;
        strMaxResURL += strResUpdateURL;
        strMaxResURL += string.Format(STR_RES_FILE_NAME_FORMAT, nServerResVersion);
        WWW wwwMaxRes = new WWW(strMaxResURL);
        yield return wwwMaxRes;
        if (wwwMaxRes.error != null)
        {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
            yield break;
        }
        string strApplicationsNow = System.Text.Encoding.UTF8.GetString(wwwMaxRes.bytes);
        string strPackageURL = string.Empty;
        try
        {
            Mono.Xml.SecurityParser sp = new Mono.Xml.SecurityParser();
            sp.LoadXml(strApplicationsNow);
            System.Security.SecurityElement xmlMaxRes = sp.ToXml();
            if (xmlMaxRes == null)
            {
				OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
				yield break;
            }
            System.Security.SecurityElement xmlElementSetting = xmlMaxRes.SearchForChildByTag("AppName");
            if (xmlElementSetting == null)
            {
				OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
				yield break;
            }
            IEnumerator en = xmlElementSetting.Children.GetEnumerator();
            while (en.MoveNext())
            {
                System.Security.SecurityElement element = (System.Security.SecurityElement)en.Current;
                if (string.IsNullOrEmpty(element.Tag))
                {
                    continue;
                }
                if (element.Attribute("id") == null)
                {
                    continue;
                }
                if (element.Attribute("downinfo") == null)
                {
                    continue;
                }
                if (element.Tag.Equals("Version") && element.Attribute("id").Equals(nCurResVersion.ToString()))
                {
                    strPackageURL = element.Attribute("downinfo");
                }
            }
        }
        catch (Exception e)
        {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
			yield break;
        }
        if (strPackageURL.Length <= 0)
        {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
			yield break;
        }
        strPackageURL = strPackageURL.Replace("location:", strResUpdateURL);
        WWW wwwPackage = new WWW(strPackageURL);
        yield return wwwPackage;
        if (wwwPackage.error != null)
        {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
			yield break;
        }
        string strPackageNow = System.Text.Encoding.UTF8.GetString(wwwPackage.bytes);
        bool bExist = false;
        try
        {
            Mono.Xml.SecurityParser sp = new Mono.Xml.SecurityParser();
            sp.LoadXml(strPackageNow);
            System.Security.SecurityElement xmlPackage = sp.ToXml();
            if (xmlPackage == null)
            {
				OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
				yield break;
            }
            IEnumerator en = xmlPackage.Children.GetEnumerator();
            while (en.MoveNext())
            {
                System.Security.SecurityElement element = (System.Security.SecurityElement)en.Current;
                if (string.IsNullOrEmpty(element.Tag))
                {
                    continue;
                }
                else if(element.Tag.Equals("mode"))
                {
                    bExist = true;
                    if (element.Attribute("packet") != null)
                    {
                        m_strResPackageDataURL = element.Attribute("packet");
                    }
					if (element.Attribute("packetname") != null)
					{
						m_strResPackageName = element.Attribute("packetname");
					}
                    int nPackageSize = 0;
                    if (element.Attribute("packetsize") != null)
                    {
                        nPackageSize = Convert.ToInt32(element.Attribute("packetsize"));
                    }
					EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCheckUpdate, nServerResVersion, nPackageSize);
                }
            }
        }
        catch (Exception e)
        {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
			yield break;
        }
		if (!bExist) {
			OnLoadResNewVersionFail(nCurResVersion, nServerResVersion, bTryPermanentHost);
			yield break;
		}
	}
	string CreateResNewVersionPackageDir()
	{
		string strPathResPkg = Application.persistentDataPath + STR_UPDATE_DIR;
		DirectoryInfo dirResVersion = new DirectoryInfo (strPathResPkg);
		if (!dirResVersion.Exists)
		{
			Directory.CreateDirectory (strPathResPkg);
		}
		return strPathResPkg;
	}
	public void DownloadResNewVersionPackage()
	{
		string strPathResPkg = CreateResNewVersionPackageDir ();
		string strResPackagePath = strPathResPkg + "/" + m_strResPackageName;
		if (!IsPathInsideDir(strResPackagePath, strPathResPkg))
		{
			CheckNewVersionFail();
			return;
		}
		m_strResPackagePath = strResPackagePath;
        CGameApp.singleton.StartCoroutine(FPointDown(m_strResPackageDataURL, m_strResPackagePath, false, false));
    }
	private static bool IsPathInsideDir(string strPath, string strDir)
	{
		try
		{
			string strFullDir = Path.GetFullPath(strDir).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
			string strFullPath = Path.GetFullPath(strPath);
			return strFullPath.StartsWith(strFullDir, StringComparison.Ordinal);
		}
		catch (Exception)
		{
			return false;
		}
	}
	public void ClearNewVersionPackage()
	{
		string strPathNormalApk = GetNewVersionPackageNormalPath();
		if (File.Exists (strPathNormalApk)) {
			File.Delete (strPathNormalApk);
		}
		string strPathApk = GetNewVersionPackagePath();
		if (File.Exists (strPathApk)) {
			File.Delete (strPathApk);
		}
	}
	string GetNewVersionPackageNormalPath()
	{
		string strPathNormal = Application.persistentDataPath;
		strPathNormal += STR_NORMAL_APK_FILE;
		return strPathNormal;
	}
	string GetNewVersionPackagePath()
	{
		string strPath = Application.persistentDataPath;
		if (m_strMaxPakVersion.Length > 0) {
			strPath += string.Format (STR_APK_FILE, m_strMaxPakVersion);
		} else {
			strPath += string.Format (STR_APK_FILE, m_strLimitPakVersion);
		}
		return strPath;
	}
	public void DownloadPakNewVersionPackage(string strDownloadURL)
	{
		if (strDownloadURL.LastIndexOf("/") == -1)
		{
			return;
		}
		m_strBigPackageURL = strDownloadURL;
		DownloadPakNewVersionPackage ();
	}
	public void DownloadPakNewVersionPackage()
	{
		m_strBigPackagePath = GetNewVersionPackagePath();
		CGameApp.singleton.StartCoroutine(FPointDown(m_strBigPackageURL, m_strBigPackagePath, true, false));
	}
	void FPointDownSuccess(bool bPakDownload)
	{
		if (bPakDownload) {
			ExecuteBigPackage ();
		} else {
			UnCompressPackage ();
		}
	}
	void FPointDownFail(bool bPakDownload, bool bTryPermanentHost)
    {
		if (bPakDownload) {
			CheckNewVersionFail();
		}
        else if (bTryPermanentHost)
        {
			CheckNewVersionFail ();
        }
        else
        {
            RemoveUpdateResVersionFile();
            CreateResNewVersionPackageDir();
            string strResPackageDataURLPermanent = m_strResPackageDataURL.Replace(GetResUpdateURL(), GetResUpdateURLByPermanent());
			CGameApp.singleton.StartCoroutine (FPointDown(strResPackageDataURLPermanent, m_strResPackagePath, false, true));
        }
	}
    IEnumerator FPointDown(string strURL, string strSaveFile, bool bPakDownload, bool bTryPermanentHost)
    {
		HttpWebRequest request = null;
        HttpWebRequest requestGetCount = null;
		FileStream fs = null;
        long countLength = 0, lStartPos = 0;
        try
        {
            requestGetCount = (HttpWebRequest)WebRequest.Create(strURL);
            requestGetCount.Timeout = 5000;
            using (WebResponse responseGetCount = requestGetCount.GetResponse())
            {
                countLength = responseGetCount.ContentLength;
            }
        }
        catch (Exception e)
        {
            if (requestGetCount != null)
            {
                requestGetCount.Abort();
            }
            FPointDownFail(bPakDownload, bTryPermanentHost);
            yield break;
        }
        try
        {
			request = (HttpWebRequest)WebRequest.Create (strURL);
            request.Timeout = 5000;
			if (File.Exists (strSaveFile))
			{
				fs = File.OpenWrite (strSaveFile);
				lStartPos = fs.Length;

                if (countLength - lStartPos <= 0)
                {
                    fs.Close();
                    EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionPointDownSync, countLength, countLength);
					FPointDownSuccess(bPakDownload);
					yield break;
                }

				fs.Seek (lStartPos, SeekOrigin.Current);
			}
			else
			{
				fs = new FileStream (strSaveFile, FileMode.Create);
			}

			if (lStartPos > 0)
			{
				request.AddRange ((int)lStartPos);
			}
        }
        catch (Exception e)
        {
            if (request != null)
            {
                request.Abort();
            }
			FPointDownFail(bPakDownload, bTryPermanentHost);
            yield break;
        }
		if ((null == request) || (null == fs))
		{
			FPointDownFail(bPakDownload, bTryPermanentHost);
			yield break;
		}
        Stream ns = null;
        try
        {
            ns = request.GetResponse().GetResponseStream();
            ns.ReadTimeout = 10000;
        }
        catch (Exception e)
        {
			Debug.Log(e.Message);
            FPointDownFail(bPakDownload, bTryPermanentHost);
            yield break;
        }
		if (null == ns)
		{
			FPointDownFail(bPakDownload, bTryPermanentHost);
			yield break;
		}
		int len = 128 * 1024;
        byte[] nbytes = new byte[len];
		int nReadSize = 0;
		nReadSize = ns.Read (nbytes, 0, len);
        while (nReadSize > 0)
        {
			try
			{
				fs.Write (nbytes, 0, nReadSize);
				nReadSize = 0;
                nbytes = new byte[len];
			}
			catch (Exception e)
			{
				RemoveVersionSaveFile(strSaveFile);
				ns.Close ();
				fs.Close ();
				FPointDownFail(bPakDownload, bTryPermanentHost);
				yield break;
			}
			try
			{
				nReadSize = ns.Read (nbytes, 0, len);
			}
			catch (Exception e)
			{
                EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionPointDownFail);
                ns.Close();
				fs.Close();
				yield break;
			}
            EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionPointDownSync, fs.Length, countLength);
			yield return null;
        }
		if (fs.Length < countLength) {
			FPointDownFail(bPakDownload, bTryPermanentHost);
			ns.Close ();
			fs.Close ();
			yield break;
		}
		ns.Close ();
		fs.Close ();       
		FPointDownSuccess(bPakDownload);
    }

	void ExecuteBigPackage()
	{
        CSDKInterface.singleton.ExecuteBigPackage(m_strBigPackagePath);
    }

	void UnCompressPackage()
	{
		CGameApp.singleton.StartCoroutine(OnUnCompressPackage());
	}
	IEnumerator OnUnCompressPackage()
	{
        EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCompressSync);
        yield return null;
        string strSrc = m_strResPackagePath;

		string strDest = Application.persistentDataPath + STR_VERSION_DIR;
		DirectoryInfo directoryInfoOutDir = new DirectoryInfo(strDest);
		if (!directoryInfoOutDir.Exists)
		{
			Directory.CreateDirectory(strDest);
		}

        int nResult = CSDKInterface.XBZG_UnCompress (strSrc, strDest);
        if (nResult < 0)
        {
            EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCompressFail, nResult);
        }
		RemoveUpdateResVersionFile ();
		if (nResult >= 0) {
			CheckNewVersionSuccess ();
            m_nResVersion = 0;
            GetResVersion();
		}
	}
	void RemoveVersionSaveFile(string strPath)
	{
		File.Delete(strPath);
	}
	void RemoveUpdateResVersionFile()
	{
		string strDirPkg = Application.persistentDataPath + STR_UPDATE_DIR;
		DirectoryInfo directoryInfoDirPkg = new DirectoryInfo(strDirPkg);
		if (directoryInfoDirPkg.Exists)
		{
			Directory.Delete(strDirPkg, true);
		}
	}
	void CheckNewVersionNone()
	{
		EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCheckNone);
	}
	void CheckNewVersionSuccess()
	{
		Singleton<CLocalDataManager>.singleton.SaveInitQualitySystem(false);
		EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCheckSuccess);
	}
	public void CheckNewVersionFail()
	{
		EventDispatcher.GameWorld.DispatchEvent(EGameEvent.strNewVersionCheckFail);
	}
	public string GetWWWFilePath(string strFilePath)
	{
		string strPath = CGameApp.singleton.strPersistentDataVersionPath + strFilePath;
		if (File.Exists(strPath))
		{
			return CGameApp.singleton.strWWWPersistentDataVersionPath + strFilePath;
		}
		return CGameApp.singleton.strWWWDataPath + strFilePath;
	}
    public bool IsResFileExist(string strFileName, ref string strFilePath)
    {
        string strPath = CGameApp.singleton.strPersistentDataVersionPath + strFileName;
        if (File.Exists(strPath))
        {
            strFilePath = strPath;
            return true;
        }
        strPath = CGameApp.singleton.strDataPath + strFileName;
        if (File.Exists(strPath))
        {
            strFilePath = strPath;
            return true;
        }
        return false;
    }
    public void LoadBriefConfig(string strValue, ref string strResUpdatePath)
    {
        if (string.IsNullOrEmpty(strValue))
        {
            m_bLoadUpdateBriefSuccess = true;
            return;
        }
        m_bLoadUpdateBriefSuccess = false;
        strValue = strValue.Replace("\r", string.Empty);
        string[] strRows = strValue.Split(new char[] {'\n'});
        for (int nRow = 0; nRow < strRows.Length; nRow++)
        {
            string strRow = strRows[nRow];
            string[] strLine = strRow.Split(new char[] { ',' });
            if (strLine.Length < 2)
            {
                continue;
            }
            string strType = strLine[0];
            string strValueTmp = strLine[1];
            if (strType.Equals("Total"))
            {
                m_nUpdateBriefImgNum = int.Parse(strValueTmp);
                if (m_nUpdateBriefImgNum > MAX_UPDATE_BRIEF_IMG)
                {
                    m_nUpdateBriefImgNum = MAX_UPDATE_BRIEF_IMG;
                }
            } else if (strType.Equals("ResTotal")) {
                m_nResUpdateBriefImgNum = int.Parse(strValueTmp);
                if (m_nResUpdateBriefImgNum > MAX_UPDATE_BRIEF_IMG) {
                    m_nResUpdateBriefImgNum = MAX_UPDATE_BRIEF_IMG;
                }
            }else if (strType.Equals("ResTitle")) {
                m_strResUpdateBriefTitleImg = strValueTmp;
            } else if (strType.Equals("Title")) {
                m_strUpdateBriefTitleImg = strValueTmp;
            } else if (strType.Equals("ResUpdatePath")) {
                strResUpdatePath = strValueTmp;
            }
        }
        for (int nIndex = 0; nIndex < m_nUpdateBriefImgNum; nIndex++)
        {
            string strImage = string.Format("Picture{0}", nIndex + 1);
            for (int nRow = 0; nRow < strRows.Length; nRow++)
            {
                string strRow = strRows[nRow];
                string[] strLine = strRow.Split(new char[] { ',' });
                if (strLine.Length < 2)
                {
                    continue;
                }
                string strType = strLine[0];
                string strValueTmp = strLine[1];
                if (strType.Equals(strImage))
                {
                    m_lstStrUpdateBriefImg[nIndex] = strValueTmp;
                    break;
                }
            }
        }
        for (int nIndex = 0; nIndex < m_nResUpdateBriefImgNum; nIndex++) {
            string strImage = string.Format("ResPicture{0}", nIndex + 1);
            for (int nRow = 0; nRow < strRows.Length; nRow++) {
                string strRow = strRows[nRow];
                string[] strLine = strRow.Split(new char[] { ',' });
                if (strLine.Length < 2) {
                    continue;
                }
                string strType = strLine[0];
                string strValueTmp = strLine[1];
                if (strType.Equals(strImage)) {
                    m_lstStrResUpdateBriefImg[nIndex] = strValueTmp;
                    break;
                }
            }
        }
        m_bLoadUpdateBriefSuccess = true;
    }
}
