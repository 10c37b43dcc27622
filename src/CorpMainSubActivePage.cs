/*
 * Controls one activity panel on the corps main screen. The panel has a go button that invokes a
 * callback supplied by the caller, an unlock tip, a notification flag and a row of award icons.
 * CreateUI binds child objects lazily, guarded by m_bCreateUI, so the setters and
 * UpdateActivifyFlag can run before Awake. Setting funOpenID decides whether the activity is
 * unlocked. SetClickFunc stores the callback and lays out award cells, reusing pooled CommonAward
 * instances through GetCell.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 军团主界面的一个活动的信息
/// </summary>
public class CorpMainSubActivePage : MonoBehaviour
{
    private ExButton m_btnGO;
    private GameObject m_goWaitTip;
    private UILabel m_labelFunOpen;
    private GameObject m_goFlag;
    private UILabel m_txtBossLev;
    private GameObject goBossLev;

    private ExButton m_btnBossHelp;

    /// <summary>
    /// Function-open ID set through funOpenID. UpdateActivifyFlag reads it again to refresh the
    /// flag.
    /// </summary>
    private int m_nFunOpenID;

    /// <summary>
    /// Set at the very start of CreateUI, so the child lookups run at most once whichever entry
    /// point reaches CreateUI first.
    /// </summary>
    private bool m_bCreateUI = false;

    private UIScrollView m_scView;
    private GameObject m_itemCell;

    /// <summary>
    /// Next slot of m_cellList for GetCell to hand out. It is reset to 0 at each layout.
    /// </summary>
    private int m_nowIndex;
    private VoidDelegateEventHandler m_onGoToEvent;

    private bool m_isActivated = true;

    /// <summary>
    /// Pool of award cells kept across layouts. Cells beyond the current item count are hidden
    /// rather than destroyed.
    /// </summary>
    private List<CommonAward> m_cellList = new List<CommonAward>();

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }


    /// <summary>
    /// 更新显示，通过检测activity来调用
    /// </summary>
    public void UpdateActivifyFlag()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        if (m_goFlag != null)
        {
             // The flag shows only when CheckCorpFunOpenTimes reports the timed activity as
             // available.
             Utils.SetActiveSafety(m_goFlag, CheckCorpFunOpenTimes(m_nFunOpenID));
        }
    }

    public void SetClickFunc(VoidDelegateEventHandler func, List<int> lstItemID, bool isBoss = false, bool isShowHelp = false)
    {
        m_onGoToEvent = func;
        // An empty list leaves the award row as it was. Only a non-empty list triggers a relayout.
        if (lstItemID.Count > 0)
        {
            SetActiveAwardData(lstItemID, isBoss, isShowHelp);
        }
    }

    /// <summary>
    /// 设置活动界面
    /// </summary>
    public int funOpenID
    {
        set
        {
            m_nFunOpenID = value;
            if (!m_bCreateUI)
            {
                CreateUI();
            }

            // Starts from the locked state: button hidden and wait tip shown. The branches below
            // leave this state only when a config exists for the ID and the ID is either 0 or not
            // locked in the config.
            m_isActivated = false;
            m_btnGO.gameObject.SetActive(false);
            if (m_goWaitTip != null)
            {
                m_goWaitTip.SetActive(true);
            }

            CFunOpenUnitConfig unitConfig = CConfig.FunOpen.GetFunOpenConfigUnit(m_nFunOpenID);
            if (unitConfig != null)
            {
                // ID 0 only marks the panel as activated and removes the grey from the button. The
                // button's and wait tip's visibility stay as set above.
                if (m_nFunOpenID == 0)
                {
                    m_isActivated = true;
                    m_btnGO.isGrayModel = false;
                }
                else if (!CConfig.FunOpen.IsLocked(m_nFunOpenID))
                {
                    // The config allows the function. The player's own unlock status then decides
                    // between showing the go button and showing the unlock tip text.
                    if (CData.playerInfo.IsFunOpen(m_nFunOpenID))
                    {
                        m_isActivated = true;
                        m_btnGO.isGrayModel = false;
                        Utils.SetActiveSafety(m_labelFunOpen, false);
                        Utils.SetActiveSafety(m_btnGO.gameObject, true);
                        if (m_goFlag != null)
                        {
                            Utils.SetActiveSafety(m_goFlag, CheckCorpFunOpenTimes(m_nFunOpenID));
                        }
                    }
                    else
                    {
                        m_isActivated = false;
                        m_btnGO.isGrayModel = true;
                        Utils.SetActiveSafety(m_labelFunOpen, true);
                        Utils.SetActiveSafety(m_btnGO.gameObject, false);
                        m_labelFunOpen.text = GetFunOpenTipString(m_nFunOpenID);
                    }
                    // For any configured ID that the config does not lock, the wait tip is hidden
                    // whether or not the player has the function.
                    if (m_goWaitTip != null)
                    {
                        m_goWaitTip.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获得开放提示
    /// </summary>
    string GetFunOpenTipString(int nFunOpenTypeID)
    {
        // The corps-level requirement is checked before the player level, so when both are unmet
        // only the corps-level tip appears. The tip is empty when neither requirement is unmet or
        // when the config is missing.
        CFunOpenUnitConfig unitConfig = CConfig.FunOpen.GetFunOpenConfigUnit(nFunOpenTypeID);
        if (unitConfig != null)
        {
            if (unitConfig.nUnlockCorpLevel > CData.playerInfo.nCorpLevel)
            {
                return CConfig.CString.FormatStr("fun_open_tips_corp_level", unitConfig.nUnlockCorpLevel);
            }
            else if (unitConfig.nUnlockLevel > CData.playerInfo.nLev)
            {
                return CConfig.CString.FormatStr("fun_open_short_tips_level", unitConfig.nUnlockLevel);
            }
        }

        return string.Empty;
    }

    //检测限时活动的开放时间
    bool CheckCorpFunOpenTimes(int nFunOpenTypeID)
    {
        // Only two IDs have timed checks; every other ID returns false, which hides the flag. For
        // 5002, the result is true when remaining uses (configured times minus used times) are
        // positive and the player's corps donation covers the base fee. For example, 3 allowed, 1
        // used, fee 100 and donation 150 give true.
        if (nFunOpenTypeID == 5002)
        {
            CFunConfigUnitConfig configUnit = Utils.GetHeroVipFunConfigUnit((int)CommonDefine.CORPS_RECRUIT_FUN_ID);
            int nFundTimes = CData.playerInfo.GetFunUserTime((int)FunctionEnum.FUN_CORPS_RECRUIT);

            if (configUnit != null)
            {
                int nLeftTimes = configUnit.nFunTimes - nFundTimes;
                return (configUnit.nFunBaseFee <= CData.playerInfo.nCorpsDonate) && (nLeftTimes > 0);
            }
        }
        else if (nFunOpenTypeID == 4024)
        {
            // For 4024, availability comes straight from the guild war activity state.
            if (CData.guildwar.CheckGuildWarActivityOpen())
            {
                return true;
            }
        }

        return false;
    }

    public bool showButton
    {
        set
        {
            if (!m_bCreateUI)
            {
                CreateUI();
            }

            // Only the go button's visibility changes here. The grey state and m_isActivated stay
            // as funOpenID set them.
            Utils.SetActiveSafety(m_btnGO, value);
        }
    }

    public bool isActivated
    {
        get { return m_isActivated; }
    }
    #region UI控制部分

    void CreateUI()
    {
        m_bCreateUI = true;

        // The button starts hidden, and funOpenID decides when to show it.
        if(Utils.AttachComponentByPath(ref m_btnGO, transform, "btnGO", false, false))
        {
            m_btnGO.onClick.Add(new EventDelegate(OnBtnGoClickEvent));
            Utils.SetActiveSafety(m_btnGO, false);
        }

        if (Utils.AttachGameObjectByPath(ref m_goWaitTip, transform, "txtTip", false, false))
        {
            Utils.SetActiveSafety(m_goWaitTip, false);
        }
        if(Utils.AttachComponentByPath(ref m_labelFunOpen, transform, "txtFunOpen", false, true))
        {
            m_labelFunOpen.text = string.Empty;
            Utils.SetActiveSafety(m_labelFunOpen, false);
        }

        // The flag is found under the button, so hiding the button also hides the flag in the
        // hierarchy.
        if (Utils.AttachGameObjectByPath(ref m_goFlag, transform, "btnGO/sprFlag", false, true))
        {
            m_goFlag.SetActive(false);
        }
    }

    private void OnBtnGoClickEvent()
    {
        if (m_onGoToEvent != null)
        {
            m_onGoToEvent();
        }
    }

    private void OnBtnBossHelpClickEvent()
    {
        CUIPanelContral.ShowHelpPanel((int)CHelp.CHelpEnum.CHelp_MainBoss);
    }

    private void OnBtnFamilyHelpClickEvent()
    {
        CUIPanelContral.ShowHelpPanel((int)CHelp.CHelpEnum.CHelp_Formation);
    }

    private void SetActiveAwardData(List<int> lstItemID, bool isBoss = false, bool isShowHelp = false)
    {
        // The scroll view and template cell are looked up once. The template is then hidden and
        // used only as the prefab and position reference for cloned cells.
        if (m_scView == null)
        {
            Utils.AttachComponentByPath<UIScrollView>(ref m_scView, transform, "Scroll View");
            if(Utils.AttachGameObjectByPath(ref m_itemCell, transform, "Scroll View/award"))
            {
                Utils.SetActiveSafety(m_itemCell, false);
            }
        }

        // Boss-level objects are bound only on the first boss call; non-boss panels never look
        // them up.
        if (m_txtBossLev == null && isBoss)
        {
            Utils.AttachComponentByPath(ref m_txtBossLev, transform, "txtBossLev/value");
        } 
        if (goBossLev == null && isBoss)
        {
            Utils.AttachGameObjectByPath(ref goBossLev, transform, "txtBossLev");
            Utils.SetActiveSafety(goBossLev, false);
        } 
        if (isBoss)
        {
            Utils.SetActiveSafety(goBossLev, true);
            int nDunpID = CData.duplicate.GetCorpBossDuplicateID();
            // When the boss duplicate ID is positive, the level shown is that of the first monster
            // listed for that duplicate; otherwise the label shows 1. If the monster lookup fails,
            // the label keeps its previous text.
            if (nDunpID > 0)
            {
                List<CMonsterTypeUnitConfig> lstUnitConfig = CConfig.MonsterType.GetMonsterInDuplicateData(nDunpID);
                if (lstUnitConfig != null && lstUnitConfig.Count > 0)
                {
                    int nMonsterID = lstUnitConfig[0].nMonsterID;
                    CMonsterDataUnitConfig unitConfig = CConfig.MonsterData.GetMonsterTypeByID(nMonsterID);
                    if (unitConfig != null)
                    {
                        m_txtBossLev.text = unitConfig.nLevel.ToString();
                    }
                }
            }
            else
            {
                m_txtBossLev.text = "1";
            }
        }

        // The help button is bound once. Its handler (boss or formation help) is chosen by isBoss
        // on that first call, and later calls with a different isBoss do not rewire it.
        if (isShowHelp && m_btnBossHelp == null)
        {
            Utils.AttachComponentByPath(ref m_btnBossHelp, this.transform, "btnHelp", false, false);
            if(isBoss)
            {
                m_btnBossHelp.onClick.Add(new EventDelegate(OnBtnBossHelpClickEvent));
            }
            else
            {
                m_btnBossHelp.onClick.Add(new EventDelegate(OnBtnFamilyHelpClickEvent));
            } 
        }

        Vector3 itemLocalPos = m_itemCell.transform.localPosition;
        int nStartX = (int)itemLocalPos.x;
        int nY = (int)itemLocalPos.y;
        m_nowIndex = 0;

        // Resets the scroll offset before the cell positions are recomputed.
        m_scView.ResetPosition();

        // Every pooled cell is hidden and moved back to the template position, and GetCell then
        // reactivates only as many as are needed.
        for (int i = 0; i < m_cellList.Count; ++i)
        {
            m_cellList[i].gameObject.SetActive(false);
            m_cellList[i].transform.localPosition = itemLocalPos;
        }

        if (lstItemID != null)
        {
            // Icons are spaced 85 units apart, starting from the template's x. One item is shifted
            // right by 85. Two items are shifted by 42 (integer 85 / 2), so they sit at x + 42 and
            // x + 127.
            if(lstItemID.Count == 1)
            {
                nStartX += 85;
            }
            else if (lstItemID.Count == 2)
            {
                nStartX += 85 / 2;
            }

            for (int i = 0; i < lstItemID.Count; ++i)
            {
                CommonAward cell = GetCell();
                if(cell != null)
                {
                    cell.InitAward(lstItemID[i], 1, false);
                    cell.transform.localPosition = new Vector3(nStartX + 85 * i, nY, itemLocalPos.z);
                }
            }
        }
    }

    CommonAward GetCell()
    {
        CommonAward cell;
        // Hands out pooled cells in order and clones the template under the scroll view only once
        // the pool runs out.
        if (m_cellList.Count > m_nowIndex)
        {
            cell = m_cellList[m_nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scView.gameObject, m_itemCell).GetComponent<CommonAward>();
            m_cellList.Add(cell);
        }

        m_nowIndex++;

        if (cell != null)
        {
            Utils.SetActiveSafety(cell.gameObject, true);
        }

        return cell;
    }

    #endregion
}
