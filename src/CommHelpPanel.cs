/*
 * Help popup that shows a configured text as one label per line inside a scroll view. The string
 * key is CGlobalData.nowShowHelpStringKey, read when "LoadUIComplete" arrives for this panel's ID.
 * The hidden txtInfo label is a template. GetCell hands out pooled labels from m_cellList by
 * nIndex and clones the template only when the pool has no label at that index. Clicking the mask
 * or the close button destroys the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CommHelpPanel : MonoBehaviour
{
    private GameObject goMask;
    private GameObject goPanel;
    private ExButton btnClose;
    private UIScrollView scrollView;

    private GameObject goHelpInfo;
    /// <summary>
    /// Pool index of the next label GetCell returns; labels before it count as already handed out.
    /// </summary>
    private int nIndex;
    List<UILabel> m_cellList = new List<UILabel>();

    #region refresh UI
    void Awake()
    {
        goMask = this.transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        goPanel = this.transform.FindChild("PanelMain").gameObject;

        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;  
       
        scrollView = goPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();

        goHelpInfo = scrollView.transform.FindChild("txtInfo").gameObject;
        // The template stays hidden, so only its clones show text.
        goHelpInfo.SetActive(false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }

    private void OnHiddenDone()
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if(nPanelID == CUIIDDefine.UI_COMMON_HELP_PANEL)
        {
            InitScreen();
        }
        return null;
    }
    #endregion

    #region Initialize Data
    private void InitScreen()
    {
        // The template coordinates are truncated to integers, so each line's y stays whole as
        // heights are subtracted.
        Vector3 tar = goHelpInfo.transform.localPosition;
        Int32 x = (Int32)tar.x;
        Int32 y = (Int32)tar.y;

        // reset grid repositon
        scrollView.ResetPosition();
        // Pooled labels are hidden and moved back to the template position before new text is laid
        // out.
        for(int i = 0; i < m_cellList.Count; ++i)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = tar;
        }

        string strHelpInfo = CConfig.CString.GetStr(CGlobalData.nowShowHelpStringKey);

        // An empty string leaves every label hidden.
        if(strHelpInfo.Length > 0)
        {
            // Splitting with StringSplitOptions.None keeps empty entries, so a blank line still
            // takes a label and a height step.
            var infoList = strHelpInfo.Split(new string[] { "\n" }, StringSplitOptions.None);
            for(int i = 0; i < infoList.Length; ++i)
            {
                UILabel tar1 = GetCell();
                if(tar1 != null)
                {
                    // Set Label Text
                    tar1.text = infoList[i];
                    tar1.transform.localPosition = new Vector3(x, y, 0);

                    // Each line pushes the next one down by its own height plus 5. A label 30 high
                    // at y = 0 puts the next line at y = -35.
                    y -= (int)(tar1.height + 5);
                }
            }
        }        
    }

    UILabel GetCell()
    {
        UILabel tar;

        if(m_cellList.Count > nIndex)
        {
            tar = m_cellList[nIndex];
        }
        else
        {
            // New clones are parented to the scroll view and stored in the pool for later calls.
            tar = NGUITools.AddChild(scrollView.gameObject, goHelpInfo).GetComponent<UILabel>();
            tar.gameObject.SetActive(true);
            m_cellList.Add(tar);
        }

        ++nIndex;

        if(tar != null)
        {
            tar.gameObject.SetActive(true);
        }

        return tar;
    }
    #endregion
}
