/*
 * Shows the result of an awake-box draw by taking award lists from CGlobalData.lstAwardList one at
 * a time and laying them out as cards. Up to ten cards go in a fixed layout of at most two rows of
 * five; more go into a scrolling grid. UpdateDisplay opens the panel, binds the continue button to
 * a one-draw or ten-draw handler and shows the first queued list. OK clicks advance to the next
 * list once a short guard time has passed, and the panel hides when the queue is empty. The
 * continue handlers check the cost before hiding the panel and sending a new draw request.
 */
using System.Collections.Generic;
using Network;
using UnityEngine;

public class AwakeBoxGetAwardPanel : MonoBehaviour {
    const int MAX_ITEM_PER_LINE = 5;
    const int MAX_LINE = 2;
    const float DEFAULT_CLICK_MASK_TIME = 0.3f;

    /// <summary>
    /// Hides the effect, the scroll panel and the scroll template, and clears the title and cost
    /// labels. Only OK gets a click handler here; the continue button is bound in UpdateDisplay.
    /// </summary>
    void Awake() {
        if ( Utils.AttachGameObjectByPath( ref goPanel, transform, "AwardPanel/PanelMain" ) ) {
        }
        if ( Utils.AttachGameObjectByPath( ref goAward, transform, "AwardPanel/PanelMain/AwardList" ) ) {
        }
        if ( Utils.AttachGameObjectByPath( ref goAwardItem, transform, "AwardPanel/PanelMain/AwardList/CommonAward" ) ) {
        }
        if ( Utils.AttachComponentByPath<UIGrid>( ref mGrid, transform, "AwardPanel/PanelMain/AwardList/AwardScrollList/Scroll View/Grid" ) )
        { }
        if ( Utils.AttachGameObjectByPath( ref goMask, transform, "MaskPanel/sprMask" ) ) {
        }
        if ( Utils.AttachGameObjectByPath( ref goEffect, transform, "UI_HuoDe" ) ) {
            Utils.SetActiveSafety( goEffect, false );
        }
        if ( Utils.AttachGameObjectByPath( ref goAwardScrollPanel, transform, "AwardPanel/PanelMain/AwardList/AwardScrollList" ) ) {
            Utils.SetActiveSafety( goAwardScrollPanel, false );
        }
        if ( Utils.AttachGameObjectByPath( ref goAwardScrollItem, transform, "AwardPanel/PanelMain/AwardList/AwardScrollList/CommonAward" ) ) {
            Utils.SetActiveSafety( goAwardScrollItem, false );
        }
        if ( Utils.AttachComponentByPath<UILabel>( ref m_labelTitle, transform, "AwardPanel/PanelMain/txtTitle", false, true ) ) {
            m_labelTitle.text = string.Empty;
        }
        if ( Utils.AttachComponentByPath<ExButton>( ref m_btnOK, transform, "btnOK", false, true ) ) {
            m_btnOK.onClick.Add( new EventDelegate( OnBtnOK ) );
        }
        if ( Utils.AttachComponentByPath<ExButton>( ref m_btnContiue, transform, "btnContinue", false, true ) ) {
        }
        if ( Utils.AttachComponentByPath<UILabel>( ref m_lableContiueCost, transform, "btnContinue/cost", false, true ) ) {
            m_lableContiueCost.text = string.Empty;
        }
    }

    /// <summary>
    /// Any nAmount above one makes Continue repeat the ten-draw at its cost; one item makes it
    /// repeat the single draw. nLeftFreeTime is kept for the single-draw check. The guard timer
    /// starts before the first list is shown.
    /// </summary>
    public void UpdateDisplay( int nAmount, int nLeftFreeTime, string strTitle = "" ) {
        Utils.SetActiveSafety( gameObject, true );
        Utils.SetActiveSafety( goEffect, true );
        Utils.SetActiveSafety( goAwardItem, false );
        CSoundManager.singleton.PlayShowAwardPanelEffect();
        CSoundManager.singleton.PlayGetItemEffect();
        m_labelTitle.text = strTitle;
        m_nLeftFreeTime = nLeftFreeTime;
        if ( nAmount > 1 ) {
            m_lableContiueCost.text = CConfig.Config.nAwakeBoxTenCost.ToString();
            UIEventListener.Get( m_btnContiue.gameObject ).onClick = OnBtnBuyTen;
        } else {
            m_lableContiueCost.text = CConfig.Config.nAwakeBoxOneCost.ToString();
            UIEventListener.Get( m_btnContiue.gameObject ).onClick = OnBtnBuyOne;
        }
        m_timerClickMask.Startup( DEFAULT_CLICK_MASK_TIME );
        CheckAndShowAward();
    }

    /// <summary>
    /// Clicks are ignored while the guard timer runs and has not expired. Otherwise the next queued
    /// list is shown. When no list is left, the shared title is cleared and the panel and effect
    /// are hidden.
    /// </summary>
    void OnClickMaskEvent( GameObject go ) {
        if ( m_timerClickMask.IsActive() && !m_timerClickMask.TimeOver() ) {
            return;
        }
        if ( CheckAndShowAward() ) {
            return;
        }
        CGlobalData.strCommonAwardPanelTitle = string.Empty;
        Utils.SetActiveSafety( goEffect, false );
        Utils.SetActiveSafety( gameObject, false );
    }

    void OnBtnOK() {
        OnClickMaskEvent( gameObject );
    }

    /// <summary>
    /// A single draw shows the pay tip only when the player lacks the currency and also has no free
    /// draw left. m_nLeftFreeTime is the value passed to UpdateDisplay and is not refreshed here.
    /// The panel hides before the request is sent.
    /// </summary>
    void OnBtnBuyOne( GameObject go ) {
        if ( CConfig.Config.nAwakeBoxOneCost > CData.playerInfo.nEMoney
            && m_nLeftFreeTime < 1 ) {
            CUIPanelContral.ShowPayTipsPanel( string.Empty );
            return;
        }
        gameObject.SetActive( false );
        CData.playerInfo.LuckyDrawOpt( 62, 0 );
    }

    /// <summary>
    /// The ten-draw has no free path; it only compares its cost with the player's currency.
    /// </summary>
    void OnBtnBuyTen( GameObject go ) {
        if ( CConfig.Config.nAwakeBoxTenCost > CData.playerInfo.nEMoney ) {
            CUIPanelContral.ShowPayTipsPanel( string.Empty );
            return;
        }
        gameObject.SetActive( false );
        CData.playerInfo.LuckyDrawOpt( 63, 0 );
    }

    /// <summary>
    /// Returns false only when the queue is empty. Every other case, including a null entry or a
    /// caught exception, returns true, which keeps the caller from closing the panel. The front
    /// entry is removed before it is checked, so a null entry is used up without clearing the cards
    /// on screen.
    /// </summary>
    bool CheckAndShowAward() {
        try {
            if ( CGlobalData.lstAwardList.Count <= 0 ) {
                return false;
            }
            List<AwardInfo> lstAward = CGlobalData.lstAwardList[0];
            CGlobalData.lstAwardList.RemoveAt( 0 );
            if ( null == lstAward ) {
                return true;
            }
            // Destroys the previous cards first so that lists shown one after another don't stack.
            for ( int i = 0; i < itemList.Count; i++ ) {
                if ( null != itemList[i] ) {
                    Object.Destroy( itemList[i].gameObject );
                }
            }
            itemList.Clear();
            if ( null != lstAward && lstAward.Count > 0 ) {
                int nCount = lstAward.Count;
                float fStartX = 0;
                float fStartY = 0;
                float nStartXWidth = 120.0f;
                float nStartYWidth = 110.0f;
                // With two rows, row one sits at y 10 and row two at y -100; a single row sits at
                // y -30.
                if ( nCount > MAX_ITEM_PER_LINE ) {
                    fStartY = 10;
                } else {
                    fStartY = -30;
                }
                if ( nCount <= 10 ) {
                    goAwardScrollPanel.SetActive( false );
                    for ( int i = 0; i < nCount; i++ ) {
                        CommonAward award = NGUITools.AddChild( goAward, goAwardItem ).GetComponent<CommonAward>();
                        if ( award != null ) {
                            award.gameObject.SetActive( true );
                            award.InitAward( lstAward[i].awardTypeID, lstAward[i].awardValue, false );
                            float x = fStartX;
                            float y = fStartY;
                            // With six to ten items, the first five fill row one and the rest fill
                            // row two, each at x = (column - 2) * 120, because 5 * 0.4 = 2. This
                            // puts the columns at -240 to 240. For example, i = 7 gives column 2
                            // and x = 0 on the lower row.
                            if ( nCount > MAX_ITEM_PER_LINE ) {
                                if ( i < MAX_ITEM_PER_LINE ) {
                                    x = fStartX + (i % MAX_ITEM_PER_LINE - MAX_ITEM_PER_LINE * 0.4f) * nStartXWidth;
                                } else {
                                    x = fStartX + ((i - MAX_ITEM_PER_LINE) % MAX_ITEM_PER_LINE - MAX_ITEM_PER_LINE * 0.4f) * nStartXWidth;
                                    y = y - nStartYWidth;
                                }
                            } else {
                                // Up to five items are centred on x = 0 using x = (i - (n - 1) /
                                // 2) * 120. For n = 3, i = 0, 1 and 2 give -120, 0 and 120. A
                                // single item sits at 0.
                                if ( nCount > 1 ) {
                                    x = fStartX + (i % MAX_ITEM_PER_LINE - (nCount - 1) / 2.0f) * nStartXWidth;
                                } else {
                                    x = fStartX;
                                }
                            }
                            award.transform.localPosition = new Vector3( x, y, 0 );
                            itemList.Add( award );
                        }
                    }
                } else {
                    // Beyond ten items the cards go into the scroll grid, which places them itself
                    // once repositionNow is set.
                    goAwardScrollPanel.SetActive( true );
                    for ( int i = 0; i < nCount; i++ ) {
                        if ( null != mGrid ) {
                            GameObject go = NGUITools.AddChild( mGrid.gameObject, goAwardScrollItem );
                            if ( null != go ) {
                                CommonAward award = go.GetComponent<CommonAward>();
                                if ( null != award ) {
                                    award.gameObject.SetActive( true );
                                    award.InitAward( lstAward[i].awardTypeID, lstAward[i].awardValue, false );
                                    itemList.Add( award );
                                }
                            }
                        }
                    }
                    mGrid.repositionNow = true;
                }
                
            }
            return true;
        } catch ( System.Exception ) {
        }
        return true;
    }

    GameObject goMask;
    GameObject goPanel;

    GameObject goAward;
    GameObject goAwardItem;
    GameObject goAwardScrollPanel;
    GameObject goAwardScrollItem;

    UIGrid mGrid;

    UILabel m_labelTitle;
    ExButton m_btnOK;

    ExButton m_btnContiue;
    UILabel m_lableContiueCost;

    /// <summary>
    /// Started by UpdateDisplay; while it runs, OnClickMaskEvent ignores clicks.
    /// </summary>
    CTimer m_timerClickMask = new CTimer();

    /// <summary>
    /// The cards on screen, destroyed and cleared whenever a new list is displayed.
    /// </summary>
    List<CommonAward> itemList = new List<CommonAward>();

    GameObject goEffect;

    /// <summary>
    /// Free draws left, as passed to UpdateDisplay.
    /// </summary>
    int m_nLeftFreeTime;
}
