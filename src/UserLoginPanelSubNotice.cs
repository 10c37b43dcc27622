/*
 * Shows a notice popup on the login panel. UpdateUI reads a URL from the version manager and
 * starts LoadNotice, which downloads XML and falls back to a default notice when the download does
 * not parse. LoadNotice then turns each child of the body element into a page button cloned from a
 * hidden template. Buttons and this panel talk only through the "LoginPanelNoticeSelect" event: a
 * button click, or the end of a load, dispatches an index, and ChangeSelect highlights that button
 * and copies its title and content into the shared content view. The background mask and the close
 * button both hide the panel and dispatch "loginTipPanelClose".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


//公告
public class UserLoginPanelSubNotice : MonoBehaviour
{
    private const int PAGE_BTN_HEIGHT = 82;

    private GameObject goBGMask;
    private GameObject goMainPanel;

    private UILabel lblTip;

    private UIScrollView scrollViewContent;
    private UILabel m_title;
    private UILabel m_content;
    
    private UIScrollView scrollViewPage;
    private GameObject goPageBtn;


    /// <summary>
    /// Serves first as the running index while LoadNotice numbers new buttons, then as the index of
    /// the selected page.
    /// </summary>
    private int nPageCur = 0;
    /// <summary>
    /// Buttons from the latest successful load, in page order; each button's stored index equals
    /// its position, so the range check in ChangeSelect matches the indices the buttons dispatch.
    /// </summary>
    private List<UserLoginPanelSubNoticePageItem> lstPageBtn = new List<UserLoginPanelSubNoticePageItem>();

    /// <summary>
    /// Set by UpdateUI just before LoadNotice starts and reads it.
    /// </summary>
    private string strNoticeURL = string.Empty;

    void Awake()
    {
        goBGMask = transform.FindChild("sprMask").gameObject;
        goMainPanel = transform.FindChild("MainPanel").gameObject;

        UIEventListener.Get(goBGMask).onClick = this.OnClickMaskEvent;

        lblTip = goMainPanel.transform.FindChild("Tip").GetComponent<UILabel>();

        m_title = goMainPanel.transform.FindChild("Title").GetComponent<UILabel>();
        scrollViewContent = goMainPanel.transform.FindChild("ContentScrollView").GetComponent<UIScrollView>();
        m_content = scrollViewContent.transform.FindChild("Content").GetComponent<UILabel>();

        scrollViewPage = goMainPanel.transform.FindChild("PageScrollView").GetComponent<UIScrollView>();
        goPageBtn = scrollViewPage.transform.FindChild("PageItem").gameObject;
        // The template stays inactive so that only its clones, activated in LoadNotice, appear in
        // the list.
        goPageBtn.SetActive(false);

        ExButton btnClose = goMainPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = this.OnClickMaskEvent;

        // Paired with the UnRegist in OnDestroy; both the page buttons and the end of LoadNotice
        // reach ChangeSelect through this event.
        EventDispatcher.GameWorld.Regist("LoginPanelNoticeSelect", OnSelectPage);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoginPanelNoticeSelect", OnSelectPage);
    }

    void OnClickMaskEvent(GameObject go)
    {
        gameObject.SetActive(false);
        EventDispatcher.GameWorld.DispatchEvent("loginTipPanelClose");
    }

    /// <summary>
    /// Each call starts a new load; the buttons of the previous load are removed once the new pages
    /// are read, and the pages are numbered from 0 again.
    /// </summary>
    public void UpdateUI()
    {
        strNoticeURL = Singleton<CVersionManager>.singleton.GetNoticeURL();
        StartCoroutine(LoadNotice());
    }

    IEnumerator LoadNotice()
    {
        // The loading icon stays up during the request and is hidden again right after it.
        EventDispatcher.GameWorld.DispatchEvent(CEvent.UserLoginPanel_LoadingIconShow);
        WWW www = new WWW(strNoticeURL);
        yield return www;

        EventDispatcher.GameWorld.DispatchEvent("LoginPanelHideLoading");

        Mono.Xml.SecurityParser securityParser = new Mono.Xml.SecurityParser();

        // 解析xml
        string result;
        System.Exception parException;
        System.Security.SecurityElement securityE;
        System.Security.SecurityElement body;
        int timeOut = 0;
        while (true)
        {
            result = www.text;
            if (result != null)
            {
                break;
            }
            timeOut++;
            yield return 1;
            if (timeOut == 10)
            {
                break;
            }
        }
        securityParser.LoadXml(result);

        // 解析公告
        parException = securityParser.GetParseException();
        // Any parse error in the downloaded text switches to the default notice XML, and the load
        // stops only if that also fails to parse.
        if (parException != null)
        {
            securityParser.LoadXml(CResLoader.GetDefaultNoticeXml());
            parException = securityParser.GetParseException();
            if (parException != null)
            {
                Debug.LogError("[LoadNotice]公告采用预制体版本： " + parException.Message);
                OnLoadNoticeFail();
                yield break;
            }
        }

        // 获取页面信息
        securityE = securityParser.ToXml();

        // Fewer than two root children counts as an empty notice; this and the parse failure both
        // return before the old buttons are destroyed, so a failed load keeps the previous pages
        // on screen.
        if (securityE.Children.Count < 2)
        {
            Debug.LogError("[LoadNotice]公告返回数据为空");
            OnLoadNoticeFail();
            yield break;
        }
        foreach (UserLoginPanelSubNoticePageItem item in lstPageBtn)
        {
            if (item != null) Destroy(item.gameObject);
        }
        lstPageBtn.Clear();
        // Numbering restarts from 0 so the new buttons' indices match their positions in
        // lstPageBtn.
        nPageCur = 0;
        foreach (System.Security.SecurityElement pageSE in  securityE.Children)
        {
            // Only root children tagged "body" produce pages, and every child of a body becomes
            // exactly one page.
            if(string.Equals("body", pageSE.Tag))
            {
                body = pageSE;
                IEnumerator bodyChildrenIE = body.Children.GetEnumerator();
                while (bodyChildrenIE.MoveNext())
                {
                    //创建按钮
                    GameObject goPageItem = NGUITools.AddChild(scrollViewPage.transform.gameObject, goPageBtn);
                    goPageItem.SetActive(true);
                    UserLoginPanelSubNoticePageItem uiPageBtn = goPageItem.AddComponent<UserLoginPanelSubNoticePageItem>();
            
                    // The element's ToString is the fallback title, kept when the page has no
                    // "title" child.
                    string pageTitle = bodyChildrenIE.Current.ToString();
                    string pageContent = string.Empty;
                    string pageContentUTF;
                    System.Security.SecurityElement pageItemSE = (System.Security.SecurityElement)bodyChildrenIE.Current;
                    IEnumerator bodyPageChildrenIE = pageItemSE.Children.GetEnumerator();
                    while (bodyPageChildrenIE.MoveNext())
                    {
                        System.Security.SecurityElement pageChildrenSE = (System.Security.SecurityElement)bodyPageChildrenIE.Current;
                        string tag = pageChildrenSE.Tag;
                        if (tag == "title")
                        {
                            pageTitle = pageChildrenSE.Text;
                        }
                        else if (tag == "content")
                        {
                            pageContentUTF = pageChildrenSE.Text;
                            // Content is URL-unescaped, so "%20" in the XML becomes a space in the
                            // shown text.
                            pageContent = WWW.UnEscapeURL(pageContentUTF);
                        }
                    }

                    //更新界面
                    uiPageBtn.UpdateUI(nPageCur, pageTitle, pageTitle, pageContent);
                    nPageCur++;
                    lstPageBtn.Add(uiPageBtn);
                }
            }
        }
        // Going through the event instead of calling ChangeSelect directly still shows the first
        // page; if no page was created, the range check in ChangeSelect ignores index 0.
        EventDispatcher.GameWorld.DispatchEvent("LoginPanelNoticeSelect", 0);
    }
    void ChangeSelect(int nIndex)
    {
        // Out-of-range indices change nothing: with 3 pages, -1 or 3 returns at once.
        if (nIndex < 0 || nIndex >= lstPageBtn.Count)
            return;

        nPageCur = nIndex;

        foreach (UserLoginPanelSubNoticePageItem item in lstPageBtn)
        {
            if (item == null) continue;
            // One pass both sets every highlight and fills the content view from the matching
            // button.
            item.UpdateSelect(item.GetIndex() == nPageCur);
            if (item.GetIndex() == nPageCur)
            {
                // The content view is scrolled back to its start before the new page's text
                // replaces the old.
                scrollViewContent.ResetPosition();
                m_title.text = item.GetTitle();
                m_content.text = item.GetContent();
            }
        }
    }

    object OnSelectPage(params object[] objs)
    {
        // The page index is read from parameter 0 of the event.
        int nSelect = EventDispatcher.GetParamValue<int>(0, objs);
        ChangeSelect(nSelect);

        return null;
    }

    /// <summary>
    /// Only hides the loading indicator; the panel and any earlier pages stay as they were.
    /// </summary>
    void OnLoadNoticeFail()
    {
        EventDispatcher.GameWorld.DispatchEvent("LoginPanelHideLoading");
    }
}
