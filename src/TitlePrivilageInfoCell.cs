/*
 * Draws one cell of the privilege list: the name, a background image, the level text and a status
 * flag, and greys the cell out when the privilege cannot be used yet. SetData takes a privilege ID
 * and an active flag. A new pair redraws everything through UpdateDisplay, while an unchanged pair
 * only re-runs UpdateStatus, because the player's title and conditions can change while the ID
 * stays the same. A click dispatches "strChangePrivilageSelect" with the stored ID on
 * EventDispatcher.GameWorld. The getters return the stored state, and isSelect shows or hides the
 * selection marker.
 */
using UnityEngine;

/// <summary>
/// 称号特权列表.
/// </summary>
public class TitlePrivilageInfoCell : MonoBehaviour
{
    UISprite m_sprBackground;
    UITexture m_imgPrivilageBG;
    UILabel m_labelPrivilageName;
    UILabel m_labelPrivilageLevel;
    UISprite m_sprPrivilageStatus;
    GameObject m_goSelect;
    GameObject m_goLocked;
    ExButton m_btnEvent;
    bool m_bCreateUI = false;
    int m_nSavePrivilageID = 0;
    /// <summary>
    /// Set by SetData. When it is false, status is judged against the requirements of the current
    /// level's config instead of the next level's.
    /// </summary>
    bool m_bActiveFlag = false;
    /// <summary>
    /// Set in UpdateDisplay as nType * 100 + nAdditionType; for example, type 2 with addition type
    /// 5 gives 205. It stays 0 until a config is found.
    /// </summary>
    int m_nIndex = 0;

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    public void SetData(int nPrivilageTypeID, bool isActive)
    {
        // With the same ID and flag the name and background are not reloaded, but the status is
        // still re-checked.
        if (nPrivilageTypeID == m_nSavePrivilageID && isActive == m_bActiveFlag)
        {
            UpdateStatus();
            return;
        }
        m_nSavePrivilageID = nPrivilageTypeID;
        m_bActiveFlag = isActive;
        UpdateDisplay();
    }

    public int GetData()
    {
        return m_nSavePrivilageID;
    }

    public bool GetActiveFlag()
    {
        return m_bActiveFlag;
    }

    public int GetIndex()
    {
        return m_nIndex;
    }

    public bool isSelect
    {
        set
        {
            Utils.SetActiveSafety(m_goSelect, value);
        }
    }

    void UpdateDisplay()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
        // When the ID has no config nothing changes, so the cell keeps what it last showed, or the
        // blanks set by CreateUI.
        CTitleRightExtentionUnitConfig cfg = CConfig.TitleRight.GetConfigByID(m_nSavePrivilageID);
        if (cfg != null)
        {
            m_nIndex = cfg.nType * 100+ cfg.nAdditionType;
            m_labelPrivilageName.text = cfg.strName;
            CResManager.singleton.LoadSpecialPrivilegeTypeBackgroundUIRes(m_imgPrivilageBG, cfg.nIcon);
            UpdateStatus();
        }
    }

    void UpdateStatus()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        // Only the two level-1 branches that cannot be activated yet set this to true, so every
        // other outcome draws in normal colours.
        bool isGrayModel = false;

        CTitleRightExtentionUnitConfig cfg
            = CConfig.TitleRight.GetConfigByID(m_nSavePrivilageID);
        if (cfg != null)
        {
            int nMaxLevel = CConfig.TitleRight.GetMaxLevelByID(m_nSavePrivilageID);
            // At max level the cell uses the "bgPrivilage-1" background and the "actFlag4" flag,
            // hides the lock and shows the level in normal colours.
            if (cfg.nLev >= nMaxLevel)
            {
                m_sprBackground.spriteName = "bgPrivilage-1";
                Utils.SetActiveSafety(m_sprPrivilageStatus, true);
                m_sprPrivilageStatus.spriteName = "actFlag4";
                Utils.SetActiveSafety(m_goLocked, false);
                ShowLevel(cfg.nLev, nMaxLevel, false);
            }
            else
            {
                m_sprBackground.spriteName = "bgPrivilage-2";

                CTitleRightExtentionUnitConfig nextCfg
                    = CConfig.TitleRight.GetNextConfigByID(m_nSavePrivilageID);

                // When the privilege is not active, the current config's requirements are checked
                // instead of the next level's.
                if (!m_bActiveFlag)
                {
                    nextCfg = cfg;
                }

                // When the privilege is active and there is no next config, only the background
                // changes; the flag, the lock and the level text keep their earlier state.
                if (nextCfg != null)
                {
                    bool bTitleReached = false;
                    bool bConditionMet = false;

                    // The title counts as reached when the required title ID is not above the
                    // player's current title, so title IDs are compared as ranks.
                    bTitleReached = nextCfg.nUpgradeTitleID <= CData.playerInfo.nTitle;
                    CPeerageUpgradeConditionUnitConfig conditionCfg
                        = CConfig.PeerageUpgradeCondition.GetConfigByID(nextCfg.nUpgradeReqTypeID);
                    // A missing condition config leaves bConditionMet false, so the requirement
                    // counts as unmet.
                    if (conditionCfg != null)
                    {
                        bConditionMet = Utils.CheckCondition(
                            conditionCfg.nType, conditionCfg.nAmount, conditionCfg.nCondition);
                    }
                    // A target config at level 1 means the privilege is being activated. Title and
                    // condition both met show "actFlag2". Title met but condition not met shows
                    // "actFlag1" in grey. Title not reached shows "actFlag3" with the lock, in
                    // grey, and replaces the level text with the required title's name.
                    if (nextCfg.nLev == 1)
                    {
                        if (bTitleReached)
                        {
                            if (bConditionMet)
                            {
                                Utils.SetActiveSafety(m_sprPrivilageStatus, true);
                                m_sprPrivilageStatus.spriteName = "actFlag2";
                                Utils.SetActiveSafety(m_goLocked, false);
                                ShowLevel(cfg.nLev, nMaxLevel, false);
                            }
                            else
                            {
                                Utils.SetActiveSafety(m_sprPrivilageStatus, true);
                                m_sprPrivilageStatus.spriteName = "actFlag1";
                                Utils.SetActiveSafety(m_goLocked, false);
                                isGrayModel = true;
                                ShowLevel(cfg.nLev, nMaxLevel, true);
                            }
                        }
                        else
                        {
                            Utils.SetActiveSafety(m_sprPrivilageStatus, true);
                            m_sprPrivilageStatus.spriteName = "actFlag3";
                            Utils.SetActiveSafety(m_goLocked, true);
                            isGrayModel = true;
                            string strTitleName = CConfig.PeerageType.GetPeerageNameByID(nextCfg.nUpgradeTitleID);
                            m_labelPrivilageLevel.text = CConfig.CString.FormatStr("title_privilage_unlock_info", strTitleName);
                        }
                    }
                    else
                    {
                        // For upgrades above level 1 the lock is hidden. The "actFlag5" flag shows
                        // only when both title and condition are met, otherwise the flag is
                        // hidden, and the level always shows in normal colours.
                        Utils.SetActiveSafety(m_goLocked, false);
                        if (bTitleReached && bConditionMet)
                        {
                            Utils.SetActiveSafety(m_sprPrivilageStatus, true);
                            m_sprPrivilageStatus.spriteName = "actFlag5";
                        }
                        else
                        {
                            Utils.SetActiveSafety(m_sprPrivilageStatus, false);
                        }
                        ShowLevel(cfg.nLev, nMaxLevel, false);
                    }                    
                }
            }

            // Grey mode tints the background and the image black, and sets the same grey mode on
            // the button when one is bound.
            m_sprBackground.color = isGrayModel ? Color.black : Color.white;
            m_imgPrivilageBG.color = isGrayModel ? Color.black : Color.white;
            if (m_btnEvent != null)
            {
                m_btnEvent.isGrayModel = isGrayModel;
            }
        }
    }

    /// <summary>
    /// Builds the "now/max" level text with colour prefixes. Grey mode puts one prefix over the
    /// whole text and uses the "not active" string key. Otherwise, a level at or above max gets a
    /// single prefix, and a level below max gets one prefix for the current level and a different
    /// one for "/max".
    /// </summary>
    void ShowLevel(int nNow, int nMax, bool isGrayModel)
    {
        string strLevel = string.Empty;
        if (isGrayModel)
        {
            strLevel = Utils.FormatString("[747474]", nNow, "/", nMax);
        }
        else
        {
            if (nNow >= nMax)
            {
                strLevel = Utils.FormatString("[ffd97d]", nNow, "/", nMax);
            }
            else
            {
                strLevel = Utils.FormatString("[e7e7e7]", nNow, "[ffd97d]", "/", nMax);
            }
        }

        if (isGrayModel)
        {
            m_labelPrivilageLevel.text = CConfig.CString.FormatStr("title_privilage_level_not_active", strLevel);
        }
        else
        {
            m_labelPrivilageLevel.text = CConfig.CString.FormatStr(
                "title_privilage_level", strLevel);
        }
    }

    void CreateUI()
    {
        m_bCreateUI = true;

        Utils.AttachComponentByPath(ref m_sprBackground, transform);

        Utils.AttachComponentByPath(
            ref m_imgPrivilageBG, transform, "imagePrivalege");

        Utils.AttachComponentByPath(
            ref m_labelPrivilageName, transform, "txtName");

        Utils.AttachComponentByPath(
            ref m_labelPrivilageLevel, transform, "txtLevel");

        Utils.AttachComponentByPath(
            ref m_sprPrivilageStatus, transform, "sprFlag");

        Utils.AttachGameObjectByPath(
            ref m_goSelect, transform, "sprSelect");
        Utils.AttachGameObjectByPath(
            ref m_goLocked, transform, "sprLocked");

        Utils.SetActiveSafety(m_goSelect, false);
        Utils.SetActiveSafety(m_goLocked, false);
        Utils.SetActiveSafety(m_sprPrivilageStatus, false);

        // The ExButton on the cell's own object receives clicks, which dispatch the selection
        // event.
        Utils.AttachComponentByPath(ref m_btnEvent, transform);

        Utils.UIOnClick(m_btnEvent.gameObject, OnClickEvent);

        m_btnEvent.SetNotIncludeSprite("sprSelect");
        m_btnEvent.SetNotIncludeSprite("sprFlag");

        m_imgPrivilageBG.mainTexture = null;
        m_labelPrivilageName.text = string.Empty;
        m_labelPrivilageLevel.text = string.Empty;
    }

    /// <summary>
    /// Sends the stored ID, which is 0 if SetData has never been called.
    /// </summary>
    void OnClickEvent(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent(
            "strChangePrivilageSelect", m_nSavePrivilageID);
    }
}
