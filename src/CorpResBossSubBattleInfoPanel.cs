/*
 * A pop-up that lists the full score history for the corps and for the player, each in its own
 * scroll view. ShowPanel activates it and draws both lists at once from CData.corps. After that,
 * the two resource sync events redraw the lists, but only while the pop-up is active in the
 * hierarchy. Clicking the mask or the close button hides it again.
 */
using System.Collections.Generic;
using UnityEngine;

public class CorpResBossSubBattleInfoPanel : MonoBehaviour
{
    GameObject m_goMask = null;
    ExButton m_btnClose = null;

    UIScrollView m_scCorpBattleInfo = null; // 军团
    UILabel m_labelCorpBattleInfo = null;   // 军团
    GameObject m_goNoCorpInfoTip = null;    // 军团

    UIScrollView m_scMyBattleInfo = null;   //玩家自己
    UILabel m_labelMyBattleInfo = null;     // 玩家自己
    GameObject m_goNoMyBattleInfoTip = null;  // 玩家自己

    bool m_bCreateUI = false;

    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }

        EventDispatcher.GameWorld.Regist("strQueryCorpsResourceSync", OnCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.Regist("strQueryUserCorpsResourceSync", OnUserCorpsResourceSyncEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strQueryCorpsResourceSync", OnCorpsResourceSyncEvent);
        EventDispatcher.GameWorld.UnRegist("strQueryUserCorpsResourceSync", OnUserCorpsResourceSyncEvent);
    }

    /// <summary>
    /// Activates the object before drawing, because both handlers return early while it is
    /// inactive.
    /// </summary>
    public void ShowPanel()
    {
        gameObject.SetActive(true);
        OnCorpsResourceSyncEvent(null);
        OnUserCorpsResourceSyncEvent(null);
    }

    public void HiddenPanel()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Walks the list from its last entry to its first, so the last entry becomes the top line. For
    /// entries A, B and C, the text reads C, B, A on separate lines. The first pass, at the last
    /// index, sets the text without a leading newline. An empty list leaves the text empty and
    /// shows the no-info tip.
    /// </summary>
    object OnCorpsResourceSyncEvent(params object[] objs)
    {
        if (!gameObject.activeInHierarchy)
            return null;

        string strCurrentTips = string.Empty;
        List<CCorpsResourceUnitData> lstInfos = CData.corps.GetCorpsResourceList();
        for (int i = (lstInfos.Count - 1); i >= 0; --i )
        {
            if (i < (lstInfos.Count - 1))
            {
                strCurrentTips = Utils.FormatString(strCurrentTips, "\n", lstInfos[i].toString());
            }
            else
            {
                strCurrentTips = lstInfos[i].toString();
            }
        }

        m_labelCorpBattleInfo.text = strCurrentTips;
        Utils.SetActiveSafety(m_goNoCorpInfoTip, (lstInfos.Count == 0));

        return null;
    }

    /// <summary>
    /// Builds the player's own entries in the same reverse order, and shows its tip when the list
    /// is empty.
    /// </summary>
    object OnUserCorpsResourceSyncEvent(params object[] objs)
    {
        if (!gameObject.activeInHierarchy)
            return null;

        string strCurrentTips = string.Empty;
        List<CUserCorpsResourceUnitData> lstInfos = CData.corps.GetUserCorpsResourceList();
        for (int i = (lstInfos.Count - 1); i >= 0; --i)
        {
            if (i < (lstInfos.Count - 1))
            {
                strCurrentTips = Utils.FormatString(strCurrentTips, "\n", lstInfos[i].toString());
            }
            else
            {
                strCurrentTips = lstInfos[i].toString();
            }
        }

        m_labelMyBattleInfo.text = strCurrentTips;
        Utils.SetActiveSafety(m_goNoMyBattleInfoTip, (lstInfos.Count == 0));

        return null;
    }

    /// <summary>
    /// Click handlers are attached only when their object is found by path. Missing text labels are
    /// simply left unset.
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;

        if (Utils.AttachGameObjectByPath(ref m_goMask, transform, "sprMask", false, true) )
        {
            Utils.UIOnClick(m_goMask, OnClickMaskEvent, true);
        }

        if (Utils.AttachComponentByPath<ExButton>(ref m_btnClose, transform, "MainPanel/PanelBackground/btnClose", false, true))
        {
            Utils.UIOnClick(m_btnClose.gameObject, OnClickMaskEvent, true);
        }

        Utils.AttachComponentByPath<UIScrollView>(ref m_scCorpBattleInfo, transform, "MainPanel/CorpBattleInfo/Scroll View", false, true);
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelCorpBattleInfo, transform, "MainPanel/CorpBattleInfo/Scroll View/txtInfo", false, true))
        {
            m_labelCorpBattleInfo.text = string.Empty;
        }

        Utils.AttachComponentByPath<UIScrollView>(ref m_scMyBattleInfo, transform, "MainPanel/MyBattleInfo/Scroll View", false, true);
        if (Utils.AttachComponentByPath<UILabel>(ref m_labelMyBattleInfo, transform, "MainPanel/MyBattleInfo/Scroll View/txtInfo", false, true))
        {
            m_labelMyBattleInfo.text = string.Empty;
        }

        Utils.AttachGameObjectByPath(ref m_goNoCorpInfoTip, transform, "MainPanel/CorpBattleInfo/txtNoInfoTip", false, true);
        Utils.AttachGameObjectByPath(ref m_goNoMyBattleInfoTip, transform, "MainPanel/MyBattleInfo/txtNoInfoTip", false, true);

        Utils.SetActiveSafety(m_goNoCorpInfoTip, false);
        Utils.SetActiveSafety(m_goNoMyBattleInfoTip, false);
    }

    void OnClickMaskEvent(GameObject go)
    {
        HiddenPanel();
    }
}
