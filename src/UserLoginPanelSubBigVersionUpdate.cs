/*
 * Shows the major-update prompt: the brief panel with OK and Cancel buttons, where Cancel quits
 * the game. OK shows the loading indicator and starts a coroutine that downloads the channel's XML
 * settings and picks a download URL for the current platform, channel and sub-channel. When no
 * channel entry matches, it falls back to the package update URL. On success the buttons are
 * hidden, the large-file download panel is reset and shown, and the package download starts; every
 * failure path shows a tip instead. Each exit of the coroutine hides the loading indicator again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using Mono.Xml;

/// <summary>
/// 登录界面子界面（大版本更新）
/// </summary>
public class UserLoginPanelSubBigVersionUpdate : MonoBehaviour
{

    /// <summary>
    /// 确定按钮
    /// </summary>
    GameObject m_goBtnOK;

    /// <summary>
    /// 取消按钮
    /// </summary>
    GameObject m_goBtnCancel;

    /// <summary>
    /// 版本更新简要界面
    /// </summary>
    UserLoginPanelSubBigVersionUpdateBrief m_updateBrief;

    /// <summary>
    /// 大文件下载界面
    /// </summary>
    UserLoginPanelSubBigVersionUpdateBigLoad m_updateBigLoad;

    /// <summary>
    /// awake
    /// </summary>
    void Awake()
    {
        // Both sub-panels are looked up first and hidden at the end of Awake, so neither shows
        // until UpdateUI is called.
        Utils.AttachComponentByPath<UserLoginPanelSubBigVersionUpdateBrief>(ref m_updateBrief, transform, "UpdateBriefPanel");

        Utils.AttachComponentByPath<UserLoginPanelSubBigVersionUpdateBigLoad>(ref m_updateBigLoad, transform, "ResLoadPanel");

        Utils.AttachGameObjectByPath(ref m_goBtnOK, transform, "UpdateConfirmCancel/BtnOK");
        Utils.AttachGameObjectByPath(ref m_goBtnCancel, transform, "UpdateConfirmCancel/BtnCancel");

        Utils.UIOnClick(m_goBtnOK, OnBtnOKClick);
        Utils.UIOnClick(m_goBtnCancel, OnBtnCancelClick);

        Utils.SetActiveSafety(m_updateBrief, false);
        Utils.SetActiveSafety(m_updateBigLoad, false);
    }

    /// <summary>
    /// 更新UI
    /// </summary>
    public void UpdateUI()
    {
        // Puts the panel in its prompt state; the download panel stays hidden until a download URL
        // has been resolved.
        Utils.SetActiveSafety(m_updateBrief, true);
        Utils.SetActiveSafety(m_goBtnOK, true);
        Utils.SetActiveSafety(m_goBtnCancel, true);
        Utils.SetActiveSafety(m_updateBigLoad, false);
    }

    /// <summary>
    /// 确认按钮点击回调
    /// </summary>
    void OnBtnOKClick(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("LoginPanelShowLoading");

        // The loading indicator shown here is hidden by the coroutine on success or by
        // OnLoadDownloadURLFail, so both outcomes must reach one of them.
        StartCoroutine(OnLoadDownloadURL());
        return;
    }

    /// <summary>
    /// 取消按钮点击回调
    /// </summary>
    void OnBtnCancelClick(GameObject go)
    {
        CGameApp.singleton.Quit();
    }

    /// <summary>
    /// URL下载回调
    /// </summary>
    /// <returns></returns>
    IEnumerator OnLoadDownloadURL()
    {
        string strPath = Singleton<CVersionManager>.singleton.GetChannelDownloadURL();
        WWW www = new WWW(strPath);
        yield return www;
        // A network error ends the coroutine before parsing, and no URL is opened.
        if (www.error != null)
        {
            OnLoadDownloadURLFail();
            yield break;
        }

        try
        {
            bool bMatch = false;
            string strDownloadURL = string.Empty;
            string strChannelName = CSDKInterface.singleton.GetChannel();
            string strSubChannelName = CSDKInterface.singleton.GetSubChannel();
            int nPlatform = CSDKInterface.singleton.GetPlatform();
            string strPlatformCode = nPlatform.ToString();
            

            byte[] bytes = www.bytes;
            string strServerList = Encoding.UTF8.GetString(bytes);
            strServerList = strServerList.Trim();
            // Any parse error or later exception in this block is caught below and treated like a
            // failed download.
            SecurityParser securityParser = new SecurityParser();
            securityParser.LoadXml(strServerList);
            SecurityElement securityElementRoot = securityParser.ToXml();
            if (securityElementRoot == null)
            {
                OnLoadDownloadURLFail();
                yield break;
            }

            SecurityElement securityElementSetting = securityElementRoot.SearchForChildByTag("Setting");
            if (securityElementSetting == null)
            {
                OnLoadDownloadURLFail();
                yield break;
            }

            // Expected layout: Setting > SDK(id) > channel(name, subname) > URL. Only an SDK
            // element whose id equals the platform number as text is searched.
            foreach (SecurityElement childElement in securityElementSetting.Children)
            {
                if (string.IsNullOrEmpty(childElement.Tag))
                    continue;

                if (childElement.Tag.Equals("SDK"))
                {
                    if (childElement.Attribute("id") != strPlatformCode)
                        continue;

                    foreach (SecurityElement usersElement in childElement.Children)
                    {
                        if (string.IsNullOrEmpty(usersElement.Tag))
                            continue;

                        if (usersElement.Tag.Equals("channel"))
                        {
                            string strChannelNameCur = usersElement.Attribute("name");
                            string strSubChannelNameCur = usersElement.Attribute("subname");
                            // Missing name or subname attributes count as empty strings, so they
                            // only match an empty channel or sub-channel.
                            if (strChannelNameCur == null)
                                strChannelNameCur = string.Empty;
                            if (strSubChannelNameCur == null)
                                strSubChannelNameCur = string.Empty;
                            // A channel element matches on exact name and subname, on exact name
                            // with subname "*", or on "*" for both. The first matching element in
                            // document order wins, not the most specific one. Example: channel "a"
                            // with sub-channel "b" matches name="a" subname="*" but not name="*"
                            // subname="b".
                            if (strChannelNameCur.Equals(strChannelName) && strSubChannelNameCur.Equals(strSubChannelName))
                            {
                                bMatch = true;
                            }
                            else if (strChannelNameCur.Equals(strChannelName) && strSubChannelNameCur.Equals("*"))
                            {
                                bMatch = true;
                            }
                            else if (strChannelNameCur.Equals("*") && strSubChannelNameCur.Equals("*"))
                            {
                                bMatch = true;
                            }

                            if (bMatch)
                            {
                                // Only the first URL child's text is taken; if there is none, the
                                // URL stays empty and the download fails below.
                                foreach (SecurityElement userElement in usersElement.Children)
                                {
                                    if (string.IsNullOrEmpty(userElement.Tag))
                                        continue;

                                    if (userElement.Tag.Equals("URL"))
                                    {
                                        strDownloadURL = userElement.Text;
                                        break;
                                    }
                                    else
                                        continue;
                                }

                                // The placeholders {name} and {subname} in the URL are replaced
                                // with the current channel and sub-channel.
                                strDownloadURL = strDownloadURL.Replace("{name}", strChannelName);
                                strDownloadURL = strDownloadURL.Replace("{subname}", strSubChannelName);
                                break;
                            }
                        }
                        else
                            continue;
                    }

                    // Stops after the first SDK element that yields a channel match; otherwise
                    // later SDK elements with the same id are still searched.
                    if (bMatch)
                        break;
                }
            }

            string strOpenURL = string.Empty;

            if (bMatch)//渠道渠道子渠道匹配
            {
                // A matching channel with no URL text is a failure rather than a fallback to the
                // package update URL.
                if (string.IsNullOrEmpty(strDownloadURL))
                {
                    OnLoadDownloadURLFail();
                    yield break;
                }
                strOpenURL = strDownloadURL;
            }
            else
                strOpenURL = Singleton<CVersionManager>.singleton.GetPakUpdateURL();

            // UI
            Utils.SetActiveSafety(m_goBtnOK, false);
            Utils.SetActiveSafety(m_goBtnCancel, false);
            Utils.SetActiveSafety(m_updateBigLoad, true);
            // UpdateUI resets the download panel's counters before the download starts sending
            // progress events.
            m_updateBigLoad.UpdateUI();
            Singleton<CVersionManager>.singleton.DownloadPakNewVersionPackage(strOpenURL);//下载
            EventDispatcher.GameWorld.DispatchEvent("LoginPanelHideLoading");
        }
        catch (Exception)
        {
            OnLoadDownloadURLFail();
        }

        yield break;
    }

    /// <summary>
    /// URL下载失败回调
    /// </summary>
    void OnLoadDownloadURLFail()
    {
        CUIPanelContral.ShowTipByKey("loadDownloadURLFail");
        EventDispatcher.GameWorld.DispatchEvent("LoginPanelHideLoading");
    }
}
