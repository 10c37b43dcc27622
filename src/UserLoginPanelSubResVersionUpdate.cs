/*
 * Prompts for a resource update. UpdateUI shows the main prompt with the current and new version
 * numbers and the download size in megabytes. The OK button hides the prompt, reveals the brief
 * panel and the download-progress child, passes it the size, dispatches
 * "loginResVersionPanelUpdate" and asks the version manager to start downloading. The close button
 * only hides the main prompt.
 */
using UnityEngine;

//登录界面资源更新子界面
public class UserLoginPanelSubResVersionUpdate : MonoBehaviour
{
    /// <summary>
    /// Smallest size, in megabytes, that the prompt will display.
    /// </summary>
    private const float MIN_SIZE = 0.01f;

    private GameObject objMain = null;
    private GameObject briefPanel = null;
    private UILabel uilVersion = null;
    private UILabel uilSize = null;
    private UserLoginPanelSubResVersionUpdateResLoad uiSubResLoad = null;

    private float fSizeTotal = 0;

    void Awake()
    {
        uiSubResLoad = GetComponentInChildren<UserLoginPanelSubResVersionUpdateResLoad>();
        objMain = transform.FindChild("Main").gameObject;
        briefPanel = transform.FindChild("UpdateBriefPanel").gameObject;
        briefPanel.SetActive(false);

        ExButton buttonClose = transform.FindChild("Main/BtnClose").GetComponent<ExButton>();
        EventDelegate.Set(buttonClose.onClick, delegate { objMain.SetActive(false); });

        uilVersion = transform.FindChild("Main/Tip/Version").GetComponent<UILabel>();
        uilSize = transform.FindChild("Main/Tip/Size").GetComponent<UILabel>();

        ExButton buttonOK = transform.FindChild("Main/BtnOK").GetComponent<ExButton>();
        buttonOK.onClick.Add(new EventDelegate(OnBtnOKClick));

        objMain.SetActive(true);
        // The progress child stays hidden until OK is pressed.
        uiSubResLoad.gameObject.SetActive(false);
    }

    // 更新界面
    public void UpdateUI(int nNewVersion, int nSize)
    {
        objMain.SetActive(true);
        uiSubResLoad.gameObject.SetActive(false);

        // Bytes to megabytes: 524288 bytes gives 0.5, and anything below about 10486 bytes (under
        // 0.01 MB) is raised to MIN_SIZE so the label never shows zero.
        fSizeTotal = (float)nSize / 1024.0f / 1024.0f;

        if (fSizeTotal < MIN_SIZE)
            fSizeTotal = MIN_SIZE;

        uilVersion.text = CConfig.CString.FormatStr("strLoginNewVersion", Singleton<CVersionManager>.singleton.GetAppVersion(), nNewVersion);
		string text = CConfig.CString.FormatStr("strLoginNewVersionSize", fSizeTotal);
        uilSize.text = text;
    }

    void OnBtnOKClick()
    {
        objMain.SetActive(false);
        briefPanel.SetActive(true);
        uiSubResLoad.gameObject.SetActive(true);
        // The same megabyte figure becomes the total shown in the progress text.
        uiSubResLoad.UpdateUI(fSizeTotal);
        EventDispatcher.GameWorld.DispatchEvent("loginResVersionPanelUpdate");
        Singleton<CVersionManager>.singleton.DownloadResNewVersionPackage();
    }
}
