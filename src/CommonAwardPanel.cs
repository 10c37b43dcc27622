/*
 * Reward popup that shows queued reward batches one at a time. Callers append lists of AwardInfo
 * to CGlobalData.lstAwardList. On "LoadUIComplete" for this panel, UpdateDisplay plays the effect
 * and sounds, starts a short click-guard timer and shows the first batch. Each later mask click
 * shows the next batch; once the queue is empty, the click clears the shared title, hides the
 * effect and destroys the panel. Up to eight items are placed by hand in one or two centered rows,
 * and more go into a scrolling grid built from a separate template.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CommonAwardPanel : MonoBehaviour
{
    /// <summary>
    /// Four per row and two rows give 8 items for the fixed layout; a ninth item switches to the
    /// scroll list.
    /// </summary>
    const int MAX_ITEM_PER_LINE = 4;
    const int MAX_LINE = 2;
    /// <summary>
    /// Seconds after the panel opens during which mask clicks are ignored.
    /// </summary>
    const float DEFAULT_CLICK_MASK_TIME = 0.3f;

    GameObject goMask;

    GameObject goPanel;
    GameObject goAward;
    GameObject goAwardItem;

    GameObject goAwardScrollPanel;
    GameObject goAwardScrollItem;
    UIGrid mGrid;
    UILabel m_labelTitle;

    GameObject   goEffect;

    List<CommonAward> itemList = new List<CommonAward>();
    /// <summary>
    /// Started in UpdateDisplay and checked in OnClickMaskEvent to drop clicks that come too soon.
    /// </summary>
    CTimer m_timerClickMask = new CTimer(); 

    #region refresh UI
    void Awake()
    {
        Utils.AttachGameObjectByPath(ref goPanel,           transform, "AwardPanel/PanelMain");
        Utils.AttachGameObjectByPath(ref goAward,           transform, "AwardPanel/PanelMain/AwardList");
        Utils.AttachGameObjectByPath(ref goAwardItem,       transform, "AwardPanel/PanelMain/AwardList/CommonAward");
        Utils.AttachComponentByPath<UIGrid>(ref mGrid,      transform, "AwardPanel/PanelMain/AwardList/AwardScrollList/Scroll View/Grid");
        
        // Mask clicks are the only path in this class that shows further batches or closes the
        // panel.
        if (Utils.AttachGameObjectByPath(ref goMask,        transform, "MaskPanel/sprMask"))
        {
            UIEventListener.Get(goMask).onClick = OnClickMaskEvent;
        }

        if(Utils.AttachGameObjectByPath(ref goEffect, transform, "UI_HuoDe"))
        {
            Utils.SetActiveSafety(goEffect, false);
        }

        if(Utils.AttachGameObjectByPath(ref goAwardScrollPanel, transform, "AwardPanel/PanelMain/AwardList/AwardScrollList"))
        {
            Utils.SetActiveSafety(goAwardScrollPanel, false);
        }

        if(Utils.AttachGameObjectByPath(ref goAwardScrollItem, transform, "AwardPanel/PanelMain/AwardList/AwardScrollList/CommonAward"))
        {
            Utils.SetActiveSafety(goAwardScrollItem, false);
        }

        if(Utils.AttachComponentByPath<UILabel>(ref m_labelTitle, transform, "AwardPanel/PanelMain/txtTitle", false, true))
        {
            m_labelTitle.text = string.Empty;
        }

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if(nPanelID == CUIIDDefine.UI_COMM_AWARD_PANEL)
        {
            UpdateDisplay();
        }

        return null;
    }
    #endregion

    #region 刷新数据
    private void UpdateDisplay()
    {
        Utils.SetActiveSafety(goEffect, true);

        // The fixed-layout template stays hidden; only its clones are shown.
        Utils.SetActiveSafety(goAwardItem, false);

        CSoundManager.singleton.PlayShowAwardPanelEffect();
        CSoundManager.singleton.PlayGetItemEffect();

        // Keeps a quick tap from skipping a batch or closing the panel the moment it appears.
        m_timerClickMask.Startup(DEFAULT_CLICK_MASK_TIME);

        CheckAndShowAward();
    }
    #endregion

    #region 事件
    private void OnClickMaskEvent(GameObject go)
    {
        // While the started timer is still running, the click returns without changing anything.
        if(m_timerClickMask.IsActive() && !m_timerClickMask.TimeOver())
        {
            return;
        }

        // True means a batch was taken from the queue, so the panel stays open for the next click.
        if(CheckAndShowAward())
        {
            return;
        }

        CGlobalData.strCommonAwardPanelTitle = string.Empty;
        Utils.SetActiveSafety(goEffect, false);
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }
    #endregion

    #region Function
    /// <summary>
    /// Pops the first batch from the shared queue and rebuilds the item widgets for it. Returns
    /// false only when the queue is empty. A null batch is dropped and still returns true, so the
    /// next click moves on. An exception also ends in true.
    /// </summary>
    bool CheckAndShowAward()
    {
        try
        {
            if(CGlobalData.lstAwardList.Count <= 0)
            {
                return false;
            }

            List<AwardInfo> info = CGlobalData.lstAwardList[0];

            // The batch is removed before it is displayed, so each batch is shown once.
            CGlobalData.lstAwardList.RemoveAt(0);

            if(info == null)
            {
                return true;
            }

            // 清理物品栏栏
            for(int i = 0; i < itemList.Count; ++i)
            {
                if(itemList[i] != null)
                {
                    Destroy(itemList[i].gameObject);
                }
            }

            // After the previous widgets are destroyed, the list holds only the widgets for the
            // current batch.
            itemList.Clear();

            if(info.Count > 0)
            {
                int nNum      = info.Count;
                float nStartX = 0;
                float fLineY  = 25;
                float fShowSpaceX = 120;
                float fShowSpaceY = 110;

                // Two rows start higher (y = 25) so the second row lands at y = 25 - 110 = -85. A
                // single row sits at y = -30.
                if(nNum > MAX_ITEM_PER_LINE)
                {
                    fLineY = 25;
                }
                else
                {
                    fLineY = -30;
                }

                if(nNum <= MAX_ITEM_PER_LINE * MAX_LINE)
                {
                    goAwardScrollPanel.SetActive(false);

                    for(int i = 0; i < nNum; i++)
                    {
                        CommonAward item = NGUITools.AddChild(goAward, goAwardItem).GetComponent<CommonAward>();
                        if(item != null)
                        {
                            item.gameObject.SetActive(true);
                            item.InitAward(info[i].awardTypeID, info[i].awardValue);

                            float fShowX = nStartX;
                            float fShowY = fLineY;
                            if(nNum > MAX_ITEM_PER_LINE)
                            {
                                if(i < MAX_ITEM_PER_LINE)
                                {
                                    // Full rows use fixed slots at -1.5, -0.5, 0.5 and 1.5 times
                                    // 120, giving x = -180, -60, 60 and 180.
                                    fShowX = nStartX + ((i % MAX_ITEM_PER_LINE) - 1.5f) * fShowSpaceX;
                                }
                                else
                                {
                                    // A partial second row fills from the left. With 6 items,
                                    // items 4 and 5 land at x = -180 and -60, y = -85.
                                    fShowX = nStartX + (((i - MAX_ITEM_PER_LINE) % MAX_ITEM_PER_LINE) - 1.5f) * fShowSpaceX;
                                    fShowY -= fShowSpaceY;
                                }
                            }
                            else
                            {
                                if(nNum > 1)
                                {
                                    // A single row is centered on its count: 3 items give offsets
                                    // -1, 0 and 1, so x = -120, 0 and 120.
                                    fShowX = nStartX + ((i % MAX_ITEM_PER_LINE) - (nNum - 1) / 2.0f) * fShowSpaceX;
                                }
                                else
                                {
                                    fShowX = nStartX;
                                }
                            }

                            item.transform.localPosition = new Vector3(fShowX, fShowY, 0.0f);

                            itemList.Add(item);
                        }
                    }
                }
                else
                {
                    // More than 8 items go into the grid, which positions them itself.
                    goAwardScrollPanel.SetActive(true);

                    for(int i = 0; i < nNum; ++i)
                    {
                        if(mGrid != null)
                        {
                            GameObject go = NGUITools.AddChild(mGrid.gameObject, goAwardScrollItem);
                            if(go != null)
                            {
                                var tar2 = go.GetComponent<CommonAward>();
                                if(tar2 != null)
                                {
                                    tar2.gameObject.SetActive(true);
                                    tar2.InitAward(info[i].awardTypeID, info[i].awardValue);
                                    itemList.Add(tar2);
                                }
                            }
                        }
                    }

                    // Asks the grid to arrange its new children.
                    mGrid.repositionNow = true;
                }
            }

            return true;
        }
        catch(Exception)
        {

        }

        return true;
    }
    #endregion
}
