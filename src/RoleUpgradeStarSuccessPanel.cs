/*
 * After a role's star upgrade, shows the role before and after, lists the changed attributes, and
 * names any talent the upgrade unlocked. Awake caches the child widgets and registers a load
 * handler. When the star-success panel finishes loading, that handler refills the view from the
 * before and after role snapshots in CGlobalData. Attribute rows come from a reusable pool that
 * ResetAttribList rewinds and GetCell hands out in order. Clicks on the mask close the panel, but
 * only after a one-second delay that restarts on each load.
 */
using UnityEngine;
using System.Collections.Generic;
public class RoleUpgradeStarSuccessPanel : MonoBehaviour 
{
    private UIRoleIconObject m_roleIconLeft;
    private UIRoleIconObject m_roleIconRight;
    private UIScrollView m_scAttribList;
    private GameObject m_goAttribCell;
    private UILabel m_labelActiveTalent;
    private GameObject m_goMask;
    private List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>(); // 属性显示列表
    /// <summary>
    /// Stays false until the one-second Invoke after each load has run, so an early tap cannot
    /// close the panel.
    /// </summary>
    private bool m_bAllowClickMask = false;
    /// <summary>
    /// Index of the next pooled row GetCell hands out; ResetAttribList sets it back to 0.
    /// </summary>
    private int nowIndex;
    private int nHeight = 26;
    /// <summary>
    /// Layout cursor for the next row: it starts at the template cell's position and moves down
    /// nHeight per placed row.
    /// </summary>
    private int xNow;
    private int yNow;

    #region Unity_System
    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }
    #endregion

    #region EventHandle
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)CUIManager.enumPanelID.roleStarSuccess)
        {
            UpdateUI();
            StartDelayByClose();
        }
        return null;
    }

    /// <summary>
    /// 开启延迟显示关闭按钮
    /// </summary>
    void StartDelayByClose()
    {
        m_bAllowClickMask = false;
        // Cancels any pending OnDisplayDefaultDone from an earlier load, so the one-second wait
        // counts from this load.
        CancelInvoke();
        Invoke("OnDisplayDefaultDone", 1);
    }

    /// <summary>
    /// 延迟显示关闭按钮完成
    /// </summary>
    void OnDisplayDefaultDone()
    {
        m_bAllowClickMask = true;
    }

    /// <summary>
    /// 刷新UI
    /// </summary>
    void UpdateUI()
    {
        // CreateUI only looks up fields that are still null, so calling it again costs little and
        // makes sure the widgets exist before use.
        CreateUI();
        // Without both snapshots nothing is refreshed, and the icons and rows keep whatever they
        // showed before.
        if (CGlobalData.savePrevRoleInfo != null && CGlobalData.saveNextRoleInfo != null)
        {
            int nSaveStar = CGlobalData.savePrevRoleInfo.RoleStar;
            m_roleIconLeft.roleType = CGlobalData.savePrevRoleInfo.nTypeID;
            m_roleIconLeft.roleLevel = CGlobalData.savePrevRoleInfo.nLevel;
            m_roleIconLeft.roleRank = CGlobalData.savePrevRoleInfo.nRank;

            nSaveStar = CGlobalData.saveNextRoleInfo.RoleStar;
            m_roleIconRight.roleType = CGlobalData.saveNextRoleInfo.nTypeID;
            m_roleIconRight.roleLevel = CGlobalData.saveNextRoleInfo.nLevel;
            m_roleIconRight.roleRank = CGlobalData.saveNextRoleInfo.nRank;

            UpdateTalentActive(CGlobalData.savePrevRoleInfo.nTypeID, CGlobalData.saveNextRoleInfo.nTypeID);
            CAttribUnitData prevData = CAttribData.GetRoleAttribData(CGlobalData.savePrevRoleInfo.nTypeID, CGlobalData.savePrevRoleInfo.nLevel, CGlobalData.savePrevRoleInfo.nRank);
            CAttribUnitData saveData = CAttribData.GetRoleAttribData(CGlobalData.saveNextRoleInfo.nTypeID, CGlobalData.saveNextRoleInfo.nLevel, CGlobalData.saveNextRoleInfo.nRank);
            // The rewind must come before the loop so GetCell starts from the first pooled row at
            // the top position.
            List<CAttribChangeInfoData> attList = CAttribData.CompAttribData(prevData, saveData, true);
            ResetAttribList();
            for (int i = 0; i < attList.Count; i++)
            {
                UIAttribLineCell kItem = GetCell();
                kItem.SetData(attList[i], string.Empty, "[5fd1ff]", true);
            }
            // The list was hidden by ResetAttribList and is shown again only after every row is
            // filled.
            m_scAttribList.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 更新天赋状态
    /// </summary>
    /// <param name="nSaveRoleTypeID"></param>
    /// <param name="nNowRoleTypeID"></param>
    void UpdateTalentActive(int nSaveRoleTypeID, int nNowRoleTypeID)
    {
        var kStarList = CConfig.RoleType.GetAllStarConfigListByID(nSaveRoleTypeID);
        m_labelActiveTalent.text = string.Empty;
        for (int i = 0; i < kStarList.Count; i++)
        {
            // An entry counts when its ID lies above the earlier type ID and at or below the new
            // one. For example, previous 1001 and new 1003 match entries 1002 and 1003.
            if (kStarList[i].nID > nSaveRoleTypeID && kStarList[i].nID <= nNowRoleTypeID)
            {
                // If several entries match, the last one that has a talent config sets the label
                // text.
                CRoleTalentUnitConfig kTalentConfig = CConfig.RoleTalent.GetConfigByID(kStarList[i].nActiveTalentTypeID);
                if (kTalentConfig != null)
                {
                    // The label is cleared before the loop, so with no match it stays empty
                    // rather than keeping text from a previous upgrade.
                    m_labelActiveTalent.text = CConfig.CString.FormatStr("tips_unlock_talent", kTalentConfig.strName);
                }
            }
        }
    }

    void CreateUI()
    {
        // Each block runs only while its field is null, so the mask listener and the hidden
        // template are set up just once.
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("BGPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }
        if (m_roleIconLeft == null)
        {
            m_roleIconLeft = transform.FindChild("MainPanel/RoleIconLeft").GetComponent<UIRoleIconObject>();
        }
        if (m_roleIconRight == null)
        {
            m_roleIconRight = transform.FindChild("MainPanel/RoleIconRight").GetComponent<UIRoleIconObject>();
        }
        if (m_scAttribList == null)
        {
            m_scAttribList = transform.FindChild("MainPanel/AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }
        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.FindChild("MainPanel/AttribInfo/AttScrollView/attribCell").gameObject;
            // The template stays inactive; GetCell only clones it, and its position marks where
            // the first row goes.
            m_goAttribCell.SetActive(false);
        }
        if (m_labelActiveTalent == null)
        {
            m_labelActiveTalent = transform.FindChild("MainPanel/txtActiveTalent").GetComponent<UILabel>();
            m_labelActiveTalent.text = string.Empty;
        }
    }

    void OnClickMaskEvent(GameObject go)
    {
        if (!m_bAllowClickMask)
            return;
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void ResetAttribList()
    {
        // Every pooled row is emptied, hidden and moved back to the template position, so a
        // shorter list leaves no stale rows visible.
        Vector3 pos = m_goAttribCell.transform.localPosition;
        xNow = (int)pos.x;
        yNow = (int)pos.y;
        nowIndex = 0;
        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);
        for (int i = 0; i < m_attList.Count; i++)
        {
            m_attList[i].SetData(null, string.Empty, string.Empty, true);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = pos;
        }
    }

    UIAttribLineCell GetCell()
    {
        UIAttribLineCell kItem = null;
        // Reuses a pooled row while any remain, otherwise clones the template under the scroll
        // view and adds it to the pool. With 3 pooled rows, the fourth call clones.
        if (m_attList.Count > nowIndex)
        {
            kItem = m_attList[nowIndex];
        }
        else
        {
            kItem = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(kItem);
        }
        // The index advances even when no UIAttribLineCell is found. Only a non-null row is
        // placed, moving the cursor down 26, so rows from a template at y 0 sit at 0, -26 and -52.
        nowIndex++;
        if (kItem != null)
        {
            kItem.transform.localPosition = new Vector3(xNow, yNow, 0f);
            kItem.gameObject.SetActive(true);
            yNow -= nHeight;
        }

        return kItem;
    }
    #endregion
}
