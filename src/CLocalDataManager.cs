/*
 * Keeps login-screen settings and per-account preferences in memory and saves them to one text
 * file, Setting.ltr, under Unity's persistent data path. LoadSetting parses that file line by line
 * into the scalar fields and two dictionaries. The Save...Change setters only update memory, and
 * each raises bChange when the new value differs. SaveSetting copies the current CSoundManager
 * state into the current account's entry, and then CreateSetting rewrites the whole file and the
 * dirty flag is cleared. OnCheckWriteToDisk and SaveSettingRightNow decide when that write
 * happens, and every per-account accessor looks up its entry by CData.playerInfo.nAccountID.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System;

public class CLocalDataManager : Singleton<CLocalDataManager>
{
    //设置文件相关****************************************************************************
    const int DEFAULT_SYNC_TIME_INTERVAL = 120;

    /// <summary>
    /// Stored under AutoUserID. When it is non-zero after loading, the sound flags of that
    /// account's entry are pushed to CSoundManager.
    /// </summary>
    private long nAutoLoginUserID = 0;

    private int nLoginEvent = 0;  //点击上一次登录时触发的事件，用于重连

    /// <summary>
    /// Saved as "1" for true and as an empty value for false. Loading treats any non-empty value as
    /// true.
    /// </summary>
    private bool bInitQualitySystem = false;

    /// <summary>
    /// Uses the same "1"/empty encoding as bInitQualitySystem.
    /// </summary>
    private bool bMovieSG = false;

    private int nServerID = 0;    //上一次登录的服务器ID

    /// <summary>
    /// Dirty flag. Any setter that actually changes a value sets it, and only the end of
    /// SaveSetting clears it. The timed and immediate save paths write nothing while it is false.
    /// </summary>
    private bool bChange = false;

    /// <summary>
    /// Uses the same "1"/empty encoding as bInitQualitySystem.
    /// </summary>
    private bool bIsSetupComplete = false;

    string strLocalDataDir = string.Empty;   //存放本地文件的路径

    //登录界面下存储的设置文件不同于游戏中数据部分的存储，登录界面可以不进入游戏直接断开
    private const string STR_SETTING_FILE = "Setting.ltr";
    /// <summary>
    /// Key names used in the file. Top-level lines have the form "Key,value". Inside the Users and
    /// MyServerList values, records are separated by '&amp;', and each record holds "Key:value;"
    /// pairs.
    /// </summary>
    private const string STR_SETTING_PRE_ROOT = "Root";
    private const string STR_SETTING_PRE_SETTING = "Setting";
    private const string STR_SETTING_PRE_DEVICECODE = "DeviceCode";
    private const string STR_SETTING_PRE_AUTOUSER = "AutoUser";
    private const string STR_SETTING_PRE_AUTOUSER_ID = "AutoUserID";
    private const string STR_SETTING_PRE_AUTOSDKUSER = "AutoSDKUser";
    private const string STR_SETTING_PRE_AUTOSDKPASSWORD = "AutoSDKPassword";
    private const string STR_SETTING_PRE_AUTOSDKUSERID = "AutoSDKUserID";
    private const string STR_SETTING_PRE_AUTOSDKUSERDATA = "AutoSDKUserData";
    private const string STR_SETTING_PRE_LOGINEVENT = "LoginEvent";
    private const string STR_SETTING_PRE_QUALITYSYSTEM = "QualitySystem";
    private const string STR_SETTING_PRE_MOVIE_SG = "MovieSG";
    private const string STR_SETTING_PRE_SETUP_COMPLETE = "SetupComplete";
    /// <summary>
    /// ServerID serves twice: as the top-level line for the last server, and as the field name
    /// inside each MyServerList record.
    /// </summary>
    private const string STR_SETTING_PRE_SERVERID = "ServerID";
    private const string STR_SETTING_PRE_USERS = "Users";
    private const string STR_SETTING_PRE_USER = "User";
    private const string STR_SETTING_PRE_ID = "ID";
    private const string STR_SETTING_PRE_SOUND = "Sound";
    private const string STR_SETTING_PRE_SOUND_EFFECT = "SoundEffect";
    private const string STR_SETTING_PRE_LOGIN_SERVER_LIST = "MyServerList";
    private const string STR_SETTING_PRE_FIRST_LOSE = "FirstLose";
    private const string STR_SETTING_PRE_DEFINITION = "Definition";
    private const string STR_SETTING_PRE_STRENGTHLIMITTIME = "StrengthLimitTime";
    private const string STR_SETTING_PRE_PROACTIVEPOINTLIMITTIME = "ProactivePointLimitTime";

    /// <summary>
    /// These strings start empty because the setters call Equals on the current value, so the
    /// fields must stay non-null. They are saved verbatim as the text after the first comma.
    /// </summary>
    private string strAutoLoginUser = string.Empty;

    private string strDeviceCode = string.Empty;

    private string strAutoLoginSDKUser = string.Empty;

    private string strAutoLoginSDKPassword = string.Empty;

    private string strAutoLoginSDKUserID = string.Empty;

    private string strAutoLoginSDKUserData = string.Empty;

    //每个角色的本地数据
    Dictionary<long, CLocalData> dictLocalData = new Dictionary<long, CLocalData>();
    
    //处于登录界面时的服务器列表，显示该列表中的服务器
    Dictionary<int, bool> dicLoginServers = new Dictionary<int, bool>();
    //登录界面下存储的设置文件不同于游戏中数据部分的存储，登录界面可以不进入游戏直接断开*******************************************************

    //构造
    public CLocalDataManager()
        : base()
    {
        // Resolved once at construction. Every file path is this directory, then "//", then a file
        // name.
        strLocalDataDir = Application.persistentDataPath;
    }
    //按第一个逗号拆分为键和值
    private bool GetSplitString(string strSrc, ref string strKey, ref string strValue)
    {
        // Only the first comma splits the line, so values may contain commas: "AutoUser,a,b" gives
        // key "AutoUser" and value "a,b". A line with no comma, such as the blank line after the
        // final newline, returns false and LoadSetting skips it.
        int nPos = strSrc.IndexOf(",");
        if (nPos < 0)
        {
            return false;
        }
        int nLen = strSrc.Length;
        // A leading comma (",x") leaves strKey unchanged, and a trailing comma ("Key,") leaves
        // strValue unchanged. Callers must therefore initialise both, as LoadSetting does with
        // empty strings.
        if (nPos > 0)
        {
            strKey = strSrc.Substring(0, nPos);
        }
        if (nPos + 1 < nLen)
        {
            strValue = strSrc.Substring(nPos + 1, nLen - nPos - 1);
        }
        return true;
    }
    //载入
    public void LoadSetting()
    {
        // Any exception while reading or parsing, such as a non-numeric ID passed to Convert, is
        // only logged. Fields parsed before the exception keep their new values, and the lines
        // after it are not read.
        try
        {
            //Setting.ltr
            string filePathSetting = strLocalDataDir + "//" + STR_SETTING_FILE;
            // When no file exists yet, the current in-memory values are written out at once, and
            // neither the sound restore nor the device code check below runs.
            if (!File.Exists(filePathSetting))
            {
                CreateSetting();
                return;
            }

            string readStringSetting = File.ReadAllText(filePathSetting);
            //兼容Windows下面的换行符
            readStringSetting = readStringSetting.Replace("\r", string.Empty);

            //获取角色的本地数据
            string[] arrOne = readStringSetting.Split('\n');
            // Lines are handled independently and in file order. Unknown keys are ignored, and a
            // repeated scalar key overwrites the earlier value.
            for (int i = 0; i < arrOne.Length; i++)
            {
                string key = string.Empty;
                string value = string.Empty;
                if (!GetSplitString(arrOne[i], ref key, ref value))
                {
                    continue;
                }
                if (key.Equals(STR_SETTING_PRE_USERS))
                {
                    // Each '&' part is one account record. The trailing '&' written by
                    // CreateSetting yields an empty part, which parses to ID 0 with the defaults
                    // below.
                    string[] arrSole = value.Split('&');
                    for (int j = 0; j < arrSole.Length; j++)
                    {
                        // Defaults used when a field is missing from a record: sound and sound
                        // effects on, FirstLose off, and numbers zero.
                        long nID = 0;
                        bool bSound = true;
                        bool bSoundEffect = true;
                        bool bFirstLose = false;
                        int definition = 0;
                        int strengthLimitTime = 0;
                        int proactivePointLimitTime = 0;
                        string user = arrSole[j];
                        string[] single = user.Split(';');
                        for (int m = 0; m < single.Length; m++)
                        {
                            // A pair needs at least a key and a value. Any ':' pieces beyond the
                            // second are dropped.
                            string[] info = single[m].Split(':');
                            if (info.Length < 2)
                            {
                                continue;
                            }
                            string k = info[0];
                            string v = info[1];
                            if (k.Equals(STR_SETTING_PRE_ID))
                            {
                                nID = System.Convert.ToInt64(v);
                            }
                            else if (k.Equals(STR_SETTING_PRE_SOUND))
                            {
                                // Only an exact 0 turns sound off, so any other number keeps it
                                // on; for example, Sound:2 stays true.
                                if (System.Convert.ToInt32(v) == 0)
                                {
                                    bSound = false;
                                }
                            }
                            else if (k.Equals(STR_SETTING_PRE_SOUND_EFFECT))
                            {
                                if (System.Convert.ToInt32(v) == 0)
                                {
                                    bSoundEffect = false;
                                }
                            }
                            else if (k.Equals(STR_SETTING_PRE_FIRST_LOSE))
                            {
                                // Any non-zero value sets the flag.
                                if (System.Convert.ToInt32(v) != 0)
                                {
                                    bFirstLose = true;
                                }
                            }
                            else if (k.Equals(STR_SETTING_PRE_DEFINITION))
                            {
                                definition = System.Convert.ToInt32(v);
                            }
                            else if (k.Equals(STR_SETTING_PRE_STRENGTHLIMITTIME))
                            {
                                strengthLimitTime = System.Convert.ToInt32(v);
                            }
                            else if (k.Equals(STR_SETTING_PRE_PROACTIVEPOINTLIMITTIME))
                            {
                                proactivePointLimitTime = System.Convert.ToInt32(v);
                            }
                        }
                        // AddLocalData ignores an ID that is already present, so the first record
                        // for a duplicated ID wins. The empty trailing record adds an entry under
                        // ID 0, which CreateSetting skips when writing.
                        AddLocalData(nID, bSound, bSoundEffect, bFirstLose, definition, strengthLimitTime, proactivePointLimitTime);
                    }
                }
                else if (key.Equals(STR_SETTING_PRE_LOGIN_SERVER_LIST))
                {
                    // The list is cleared first, so the file replaces any IDs added earlier in
                    // this session instead of merging with them. Users has no such clear and only
                    // adds IDs that are new.
                    dicLoginServers.Clear();

                    string[] arrSole = value.Split('&');
                    for (int j = 0; j < arrSole.Length; j++)
                    {
                        //服务器ID
                        int serverId = 0;

                        string user = arrSole[j];
                        string[] single = user.Split(';');
                        for (int m = 0; m < single.Length; m++)
                        {
                            string[] info = single[m].Split(':');
                            if (info.Length < 2)
                            {
                                continue;
                            }
                            string k = info[0];
                            string v = info[1];
                            if (k.Equals(STR_SETTING_PRE_SERVERID))
                            {
                                // A record without a ServerID pair, including the empty part after
                                // the trailing '&', contributes server ID 0.
                                serverId = System.Convert.ToInt32(v);
                            }
                        }

                        // Duplicate IDs are ignored. Every value stored in this dictionary is
                        // true, so only the keys carry information.
                        if (!dicLoginServers.ContainsKey(serverId))
                        {
                            dicLoginServers.Add(serverId, true);
                        }
                    }
                }
                else if(key.Equals(STR_SETTING_PRE_AUTOUSER))
                {
                    strAutoLoginUser = value;
                }
                else if (key.Equals(STR_SETTING_PRE_DEVICECODE))
                {
                    strDeviceCode = value;
                }
                else if (key.Equals(STR_SETTING_PRE_AUTOUSER_ID))
                {
                    // Convert.ToInt64 throws on an empty or non-numeric value, which ends the rest
                    // of the load through the catch below.
                    nAutoLoginUserID = System.Convert.ToInt64(value);
                }         
                else if(key.Equals(STR_SETTING_PRE_SERVERID))
                {
                    nServerID = System.Convert.ToInt32(value);
                }
                else if (key.Equals(STR_SETTING_PRE_AUTOSDKUSER))
                {
                    strAutoLoginSDKUser = value;
                }
                else if (key.Equals(STR_SETTING_PRE_AUTOSDKPASSWORD))
                {
                    strAutoLoginSDKPassword = value;
                }
                else if (key.Equals(STR_SETTING_PRE_AUTOSDKUSERID))
                {
                    strAutoLoginSDKUserID = value;
                }
                else if (key.Equals(STR_SETTING_PRE_AUTOSDKUSERDATA))
                {
                    strAutoLoginSDKUserData = value;
                }
                else if(key.Equals(STR_SETTING_PRE_LOGINEVENT))
                {
                    nLoginEvent = System.Convert.ToInt32(value);
                }
                else if(key.Equals(STR_SETTING_PRE_QUALITYSYSTEM))
                {
                    // Any non-empty value, not only "1", counts as true.
                    bInitQualitySystem = !string.IsNullOrEmpty(value);
                }
                else if(key.Equals(STR_SETTING_PRE_MOVIE_SG))
                {
                    bMovieSG = !string.IsNullOrEmpty(value);
                }
                else if(key.Equals(STR_SETTING_PRE_SETUP_COMPLETE))
                {
                    bIsSetupComplete = !string.IsNullOrEmpty(value);
                }
               
            }
            //抽出登录的角色数据
            if (nAutoLoginUserID != 0)
            {
                // This runs after every line is parsed, so it sees the Users entries wherever they
                // appear in the file. GetLocalDataByID creates a fresh entry if the ID has none,
                // and the sound flags then come from CLocalData's own initial values.
                CLocalData lpData = GetLocalDataByID(nAutoLoginUserID);
                if (lpData != null)
                {
                    CSoundManager.singleton.sound = lpData.bSound;
                    CSoundManager.singleton.soundEffect = lpData.bSoundEffect;
                }
            }

            //兼容Windows下面的换行符
            strDeviceCode = strDeviceCode.Replace("\r", string.Empty);
            //兼容Linux下面的换行符
            strDeviceCode = strDeviceCode.Replace("\n", string.Empty);
            // Line breaks are removed before the emptiness check. When the code is still empty,
            // the SDK's device code is stored and bChange is set, which leaves the actual write to
            // a later save.
            if (string.IsNullOrEmpty(strDeviceCode))
            {
                SaveAutoLoginDeviceCodeChange(CSDKInterface.singleton.GetDeviceCode());
            }
        }
        catch(Exception e)
        {
            Debug.LogWarning(e.Message);
        }
    }
    //保存
    public void SaveSetting()
    {
        // Each setter compares against the field it would assign, so these calls, which pass each
        // field's own value, change nothing. The effective steps are the two sound calls, which
        // copy CSoundManager state into the current account's entry.
        SaveServerIDChange(nServerID);
        SaveAutoLoginUserChange(strAutoLoginUser);
        SaveAutoLoginDeviceCodeChange(strDeviceCode);
        SaveAutoLoginUserIDChange(nAutoLoginUserID);
        SaveAutoLoginSDKUserChange(strAutoLoginSDKUser);
        SaveAutoLoginSDKPasswordChange(strAutoLoginSDKPassword);
        SaveAutoLoginSDKUserIDChange(strAutoLoginSDKUserID);
        SaveAutoLoginSDKUserDataChange(strAutoLoginSDKUserData);
        SaveLoginEventChange(nLoginEvent);
        SaveInitQualitySystem(bInitQualitySystem);
        SaveMovieSG(bMovieSG);
        SaveSetupComplete(bIsSetupComplete);

        SaveSoundChange();
        SaveSoundEffectChange();
        // The file is rewritten every time, even when nothing changed. bChange is cleared
        // afterwards whether or not CreateSetting succeeded or only logged a warning.
        CreateSetting();

        bChange = false;
    }

    //创建登录界面的设置文件
    private void CreateSetting()
    {
        try
        {
            // An empty device code is filled from the SDK before writing, without setting bChange.
            if (string.IsNullOrEmpty(strDeviceCode))
            {
                strDeviceCode = CSDKInterface.singleton.GetDeviceCode();
            }

            string strSettingInfo = string.Empty;
            // Writes one "Key,value\n" line per field in a fixed order. LoadSetting does not
            // depend on that order.
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOUSER, strAutoLoginUser);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_DEVICECODE, strDeviceCode);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOUSER_ID, nAutoLoginUserID.ToString());
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOSDKUSER, strAutoLoginSDKUser);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOSDKPASSWORD, strAutoLoginSDKPassword);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOSDKUSERID, strAutoLoginSDKUserID);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_AUTOSDKUSERDATA, strAutoLoginSDKUserData);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_LOGINEVENT, nLoginEvent.ToString());
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_QUALITYSYSTEM, bInitQualitySystem ? "1" : string.Empty);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_MOVIE_SG, bMovieSG ? "1" : string.Empty);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_SETUP_COMPLETE, bIsSetupComplete ? "1" : string.Empty);
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_SERVERID, nServerID.ToString());
            // For server IDs 3 and 7, the value becomes "ServerID:3;&ServerID:7;&", in dictionary
            // enumeration order.
            string strTemp = string.Empty;
            foreach (KeyValuePair<int, bool> pair in dicLoginServers)
            {
                string strServerID = string.Empty;
                strServerID += string.Format("{0}:{1};", STR_SETTING_PRE_SERVERID, pair.Key.ToString());
                strTemp += string.Format("{0}&", strServerID);
            }
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_LOGIN_SERVER_LIST, strTemp);
            string strLocal = string.Empty;
            foreach (KeyValuePair<long, CLocalData> pair in dictLocalData)
            {
                // Null entries and the entry keyed 0 are not written, so a placeholder created for
                // ID 0 never reaches the file.
                if (pair.Value == null)
                {
                    continue;
                }
                if (pair.Key == 0)
                {
                    continue;
                }
                string str = string.Empty;
                // Account 42 with both sound flags on and all other fields zero is written as
                // "ID:42;Sound:1;SoundEffect:1;FirstLose:0;Definition:0;StrengthLimitTime:0;ProactivePointLimitTime:0;&".
                str += string.Format("{0}:{1};", STR_SETTING_PRE_ID, pair.Key.ToString());
                str += string.Format("{0}:{1};", STR_SETTING_PRE_SOUND, pair.Value.bSound ? "1" : "0");
                str += string.Format("{0}:{1};", STR_SETTING_PRE_SOUND_EFFECT, pair.Value.bSoundEffect ? "1" : "0");
                str += string.Format("{0}:{1};", STR_SETTING_PRE_FIRST_LOSE, pair.Value.bFirstLose ? "1" : "0");
                str += string.Format("{0}:{1};", STR_SETTING_PRE_DEFINITION, pair.Value.nDefinition.ToString());
                str += string.Format("{0}:{1};", STR_SETTING_PRE_STRENGTHLIMITTIME, pair.Value.nStrengthLimitTime.ToString());
                str += string.Format("{0}:{1};", STR_SETTING_PRE_PROACTIVEPOINTLIMITTIME, pair.Value.nProactivePointLimitTime.ToString());
                strLocal += string.Format("{0}&", str);
            }
            strSettingInfo += string.Format("{0},{1}\n", STR_SETTING_PRE_USERS, strLocal);

            string filePath = strLocalDataDir + "//" + STR_SETTING_FILE;
            if (File.Exists(filePath))
            {
                File.Delete(filePath);
            }
            File.WriteAllText(filePath, strSettingInfo);
        }
        catch(Exception e)
        {
            Debug.LogWarning("CLocalDataManager::CreateSetting():" + e.Message);
        }
    }
    //写文件
    void WriteFile(string strName, string strInfo, bool bOverwrite)
    {
        // Creates the file when it is missing. Otherwise bOverwrite chooses between truncating
        // with CreateText and appending with AppendText. WriteLine adds a line terminator on each
        // call, and no exception is caught here.
        StreamWriter sw = null;
        FileInfo t = new FileInfo(strLocalDataDir + "//" + strName);
        if (!t.Exists)
        {
            sw = t.CreateText();
        }
        else
        {
            if (bOverwrite)
            {
                sw = t.CreateText();
            }
            else
            {
                sw = t.AppendText();
            }
        }
        sw.WriteLine(strInfo);
        sw.Close();
        sw.Dispose();
    }
    //读文件
    string ReadFile(string strName)
    {
        try
        {
            // Returns the whole text of the file. If opening or reading fails, it logs a warning
            // and returns an empty string, so callers cannot tell a failed read from an empty
            // file.
            StreamReader sr = File.OpenText(strLocalDataDir + "//" + strName);
            string str = sr.ReadToEnd();
            sr.Close();
            sr.Dispose();
            return str;
        }
        catch(Exception e)
        {
            Debug.LogWarning("CLocalDataManager::ReadFile():" + strName + "Fail." + e.Message);
            return string.Empty;
        }
    }
    void AddLocalData(long nAccountID, bool bSound, bool bSoundEffect, bool bFirstLose, int nDefinition, int nStrengthLimitTime, int nProactivePointLimitTime)
    {
        // The first insertion wins: an existing entry for the ID is left untouched, and the values
        // passed in are discarded.
        if (dictLocalData.ContainsKey(nAccountID))
        {
            return;
        }
        CLocalData lpData = new CLocalData();
        lpData.bSound = bSound;
        lpData.bSoundEffect = bSoundEffect;
        lpData.bFirstLose = bFirstLose;
        lpData.nDefinition = nDefinition;
        lpData.nStrengthLimitTime = nStrengthLimitTime;
        lpData.nProactivePointLimitTime = nProactivePointLimitTime;
        dictLocalData[nAccountID] = lpData;
    }
    CLocalData GetLocalDataByID(long nAccountID)
    {
        // Always returns a stored entry. An unknown ID first gets a fresh CLocalData added under
        // it, so each new account ID that is queried adds one entry, and later saves write that
        // entry unless its ID is 0.
        if (!dictLocalData.ContainsKey(nAccountID))
        {
            CLocalData lpData = new CLocalData();
            dictLocalData[nAccountID] = lpData;
        }
        return dictLocalData[nAccountID];
    }
    //定时器相关
    public void SaveSettingRightNow()
    {
        // Writes only when something has changed since the last save, and skips the write entirely
        // otherwise.
        if (bChange)
        {
            SaveSetting();
        }
    }
    /// <summary>
    /// Intended to be polled. If it is called every frame, every frame within a matching second
    /// passes the time test, but only the first one saves because SaveSetting clears bChange. A
    /// multiple of 120 seconds with no poll in it is simply missed until the next one.
    /// </summary>
    public void OnCheckWriteToDisk()
    {
        //2分钟刷新一次
        if ((int)(Time.time) % DEFAULT_SYNC_TIME_INTERVAL == 0
            && bChange)
        {
            SaveSetting();
        }
    }
    public string GetAutoLoginUser()
    {
        return strAutoLoginUser;
    }
    public void SaveAutoLoginUserChange(string strValue)
    {
        // Every scalar setter follows this pattern: an equal value returns without marking
        // anything, and a different value is stored and sets bChange. Nothing reaches the disk
        // until a save path runs.
        if(strAutoLoginUser.Equals(strValue))
        {
            return;
        }
        strAutoLoginUser = strValue;
        bChange = true;
    }
    public string GetDeviceCode()
    {
        return strDeviceCode;
    }
    public void SaveAutoLoginDeviceCodeChange(string strValue)
    {
        if (strDeviceCode.Equals(strValue))
        {
            return;
        }
        strDeviceCode = strValue;
        bChange = true;
    }
    public void SaveAutoLoginUserIDChange(long nValue)
    {
        if(nAutoLoginUserID == nValue)
        {
            return;
        }
        nAutoLoginUserID = nValue;
        bChange = true;
    }
    public string GetAutoLoginSDKUser()
    {
        return strAutoLoginSDKUser;
    }
    public void SaveAutoLoginSDKUserChange(string strValue)
    {
        if (strAutoLoginSDKUser.Equals(strValue))
        {
            return;
        }
        strAutoLoginSDKUser = strValue;
        bChange = true;
    }
    public string GetAutoLoginSDKPassword()
    {
        return strAutoLoginSDKPassword;
    }
    public void SaveAutoLoginSDKPasswordChange(string strValue)
    {
        if (strAutoLoginSDKPassword.Equals(strValue))
        {
            return;
        }
        strAutoLoginSDKPassword = strValue;
        bChange = true;
    }
    public string GetAutoLoginSDKUserID()
    {
        return strAutoLoginSDKUserID;
    }
    public void SaveAutoLoginSDKUserIDChange(string strValue)
    {
        if (strAutoLoginSDKUserID.Equals(strValue))
        {
            return;
        }
        strAutoLoginSDKUserID = strValue;
        bChange = true;
    }
    public string GetAutoLoginSDKUserData()
    {
        return strAutoLoginSDKUserData;
    }
    public void SaveAutoLoginSDKUserDataChange(string strValue)
    {
        if (strAutoLoginSDKUserData.Equals(strValue))
        {
            return;
        }
        strAutoLoginSDKUserData = strValue;
        bChange = true;
    }
    public int GetLoginEvent()
    {
        return nLoginEvent;
    }
    public void SaveLoginEventChange(int nValue)
    {
        if(nLoginEvent==nValue)
        {
            return;
        }
        nLoginEvent = nValue;
        bChange = true;
    }
    public bool IsInitQualitySystem()
    {
        return bInitQualitySystem;
    }
    public void SaveInitQualitySystem(bool bInit)
    {
        if(bInitQualitySystem==bInit)
        {
            return;
        }
        bInitQualitySystem = bInit;
        bChange = true;
    }
    public bool IsMovieSG()
    {
        return bMovieSG;
    }
    public void SaveMovieSG(bool bValue)
    {
        if (bMovieSG == bValue)
        {
            return;
        }
        bMovieSG = true;
        bChange = true;
    }
    public bool IsSetupComplete()
    {
        return bIsSetupComplete;
    }
    public void SaveSetupComplete(bool bValue)
    {
        if(bIsSetupComplete==bValue)
        {
            return;
        }
        bIsSetupComplete = true;
        bChange = true;
    }
    public int GetServerID()
    {
        return nServerID;
    }
    public void SaveServerIDChange(int nValue)
    {
        if (nServerID == nValue)
        {
            return;
        }
        nServerID = nValue;
        bChange = true;
    }
    /// <summary>
    /// Adds a server ID to the remembered set once. An ID that is already known changes nothing and
    /// does not set bChange.
    /// </summary>
    public void ChangeLoginServerID(int nValue)
    {
        if (!dicLoginServers.ContainsKey(nValue))
        {
            dicLoginServers.Add(nValue, true);
            bChange = true;
        }
    }
    public List<int> GetLoginServerIDList()
    {
        // Builds a new list of the keys, so changing the list does not affect the stored set. The
        // order follows dictionary enumeration.
        List<int> lstServerID = new List<int>();
        foreach(KeyValuePair<int, bool> pair in dicLoginServers)
        {
            lstServerID.Add(pair.Key);
        }
        return lstServerID;
    }
    public void SaveSoundChange()
    {
        // The entry is chosen by the current CData.playerInfo.nAccountID, so each per-account
        // method acts on whichever account is current at the moment of the call.
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if(lpData==null)
        {
            return;
        }
        if(lpData.bSound.Equals(CSoundManager.singleton.sound))
        {
            return;
        }
        lpData.bSound = CSoundManager.singleton.sound;
        bChange = true;
    }
    public void SaveSoundEffectChange()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        if (lpData.bSoundEffect.Equals(CSoundManager.singleton.soundEffect))
        {
            return;
        }
        lpData.bSoundEffect = CSoundManager.singleton.soundEffect;
        bChange = true;
    }
    public void SaveFirstLoseChange()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        // A one-way flag: once it is true, nothing in this class clears it, and repeated calls do
        // nothing.
        if (lpData.bFirstLose)
        {
            return;
        }
        lpData.bFirstLose = true;
        bChange = true;
    }
    public void SaveDefinitionChange(CommonDefine.DEFINITION_TYPE nDefinition)
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        if (lpData.nDefinition == (int)nDefinition)
        {
            return;
        }
        // Stored as the enum's int value. GetDefiniton casts it back without a range check, so a
        // file value such as 9 comes back as an enum value outside the named members.
        lpData.nDefinition = (int)nDefinition;
        bChange = true;
    }
    public void SaveStrengthLimitTime(int nStrengthLimitTime)
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        if (lpData.nStrengthLimitTime == nStrengthLimitTime)
        {
            return;
        }
        lpData.nStrengthLimitTime = nStrengthLimitTime;
        bChange = true;
    }
    public void SaveProactivePointLimitTime(int nProactivePointLimitTime)
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        if (lpData.nProactivePointLimitTime == nProactivePointLimitTime)
        {
            return;
        }
        lpData.nProactivePointLimitTime = nProactivePointLimitTime;
        bChange = true;
    }
    public bool IsFirstLose()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return false;
        }
        return lpData.bFirstLose;
    }
    public CommonDefine.DEFINITION_TYPE GetDefiniton()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return CommonDefine.DEFINITION_TYPE.DEFINITION_TYPE_HIGH;
        }
        return (CommonDefine.DEFINITION_TYPE)lpData.nDefinition;
    }
    /// <summary>
    /// Returns the stored int, which is 0 when the loaded record did not contain this field.
    /// </summary>
    public int GetStrengthLimitTime()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return 0;
        }
        return lpData.nStrengthLimitTime;
    }
    public int GetProactivePointLimitTime()
    {
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return 0;
        }
        return lpData.nProactivePointLimitTime;
    }
    /// <summary>
    /// Call this once CData.playerInfo holds the logged-in account. It records that ID as the
    /// auto-login user, setting bChange if the ID changed, and applies the account's saved sound
    /// flags to CSoundManager, as LoadSetting does at startup for the stored ID.
    /// </summary>
    public void ExtractLocalData()
    {
        SaveAutoLoginUserIDChange(CData.playerInfo.nAccountID);
        CLocalData lpData = GetLocalDataByID(CData.playerInfo.nAccountID);
        if (lpData == null)
        {
            return;
        }
        CSoundManager.singleton.sound = lpData.bSound;
        CSoundManager.singleton.soundEffect = lpData.bSoundEffect;
    }
}
