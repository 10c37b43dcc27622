/*
 * Shows a popup listing the rewards in CGlobalData.nowShowBoxTipAwardInfoList, under the title in
 * CGlobalData.nowShowBoxTipsTitleDesc. Nothing is built in Awake. The list is drawn only when
 * LoadUIComplete reports this panel's UI ID: one row per award is cloned from a hidden template
 * cell and stacked downward, then the background grows and the panel moves to fit. A mask click,
 * the "strHiddenBoxAwardTips" event or Hidden() closes it, and the last two also destroy the rows
 * and clear the shared title.
 */
using UnityEngine;
using System.Collections.Generic;

public class BoxAwardPanel : MonoBehaviour
{
    private GameObject sprMask;
    private GameObject goPanel;
    private GameObject goAward;
    private GameObject goAwardItemCell;
    private UILabel txtAwardTitle;
    private UISprite sprBackground;
    private List<AwardItemObject> itemList = new List<AwardItemObject>();
    /// <summary>
    /// Vertical step in pixels between award rows; it also sets how much the background grows and
    /// how far the panel shifts.
    /// </summary>
    private int nItemHight = 80;

    void Awake()
    {
        sprMask = this.transform.FindChild("bgMask").gameObject;
        UIEventListener.Get(sprMask).onClick = onMaskClickEvent;

        goPanel = this.transform.FindChild("PanelMain").gameObject;
        goAward = goPanel.transform.FindChild("AwardList").gameObject;
        goAwardItemCell = goAward.transform.FindChild("ItemCell").gameObject;
        txtAwardTitle = goPanel.transform.FindChild("title").GetComponent<UILabel>();
        sprBackground = goPanel.GetComponent<UISprite>();

        // The template stays hidden and serves only as the source for clones in InitDisplay.
        goAwardItemCell.SetActive(false);

        EventDispatcher.GameWorld.Regist(EventID.LoadUIComplete, OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("strHiddenBoxAwardTips", onHiddenTipsEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventID.LoadUIComplete, OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("strHiddenBoxAwardTips", onHiddenTipsEvent);
    }

    private void onMaskClickEvent(GameObject go)
    {
        // Closing through the mask skips OnHiddenDone, so the row list and the global title text
        // are left as they are.
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nUIResID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nUIResID == CUIIDDefine.UI_BOX_AWARD_PANEL)
        {
            InitScreen();
        }

        return null;
    }

    private void InitScreen()
    {
        // With no award list the panel closes at once instead of showing an empty popup.
        if (CGlobalData.nowShowBoxTipAwardInfoList == null)
        {
            OnHiddenDone();
            return;
        }

        InitDisplay();
    }

    private object onHiddenTipsEvent(params object[] objs)
    {
        Hidden();
        return null;
    }

    public void Hidden()
    {
        OnHiddenDone();
    }

    private void OnHiddenDone()
    {
        for (int i = 0; i < itemList.Count; ++i)
        {
            if (itemList[i] != null)
            {
                Destroy(itemList[i].gameObject);
            }
        }
        itemList.Clear();
        // InitDisplay only sets the title when this text is non-empty, so clearing it stops a
        // later popup from showing this title.
        CGlobalData.nowShowBoxTipsTitleDesc = string.Empty;
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }

    private void InitDisplay()
    {
        if (!string.IsNullOrEmpty(CGlobalData.nowShowBoxTipsTitleDesc))
        {
            txtAwardTitle.text = CGlobalData.nowShowBoxTipsTitleDesc.ToString();
        }

        if (CGlobalData.nowShowBoxTipAwardInfoList == null)
            return;

        List<AwardInfo> awardInfoList = CGlobalData.nowShowBoxTipAwardInfoList;
        int nAwardCount = awardInfoList.Count;
        float nStartX = goAwardItemCell.transform.localPosition.x;
        float nStartY = goAwardItemCell.transform.localPosition.y;
        for (int i = 0; i < nAwardCount; i++)
        {
            // A clone whose root has no AwardItemObject is skipped and gets no position.
            AwardItemObject itemObj = NGUITools.AddChild(goAward, goAwardItemCell).GetComponent<AwardItemObject>();
            if (itemObj != null)
            {
                itemList.Add(itemObj);
                itemObj.gameObject.SetActive(true);
                itemObj.SetData(awardInfoList[i], true, false, true, false);
                // Every row except the last shows a separator line.
                itemObj.showLine = i < nAwardCount - 1 ? true : false;
                // Row i sits i*80 below the template; for example, the third row (i = 2) is 160
                // lower.
                itemObj.transform.localPosition = new Vector3(nStartX, nStartY - nItemHight * i, 0f);
            }
        }

        // Grows from the current height; for example, 3 awards add 3*80 + 15 = 255.
        sprBackground.height = sprBackground.height + nAwardCount * nItemHight + 15;
        if (sprBackground.width < txtAwardTitle.width)
        {
            // Widens only when the title is wider than the background, adding two font sizes of
            // padding.
            sprBackground.width = txtAwardTitle.width + txtAwardTitle.fontSize * 2;
        }

        // 往上偏移一点，让弹窗中间固定;
        if (nAwardCount > 0)
        {
            // Integer arithmetic: 4 awards shift the panel up by 3*80/3 = 80, 2 awards by 80/3 =
            // 26, and a single award leaves it in place.
            float nOffsetY = goPanel.transform.localPosition.y + (nAwardCount - 1) * nItemHight / 3;
            goPanel.transform.localPosition = new Vector3(goPanel.transform.localPosition.x, nOffsetY);
        }
    }
}
