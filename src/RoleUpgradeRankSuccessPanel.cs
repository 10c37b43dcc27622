/*
 * Shows a role's before-and-after state after a rank upgrade. Awake registers for LoadUIComplete
 * and OnDestroy removes that listener. When the event carries this panel's ID, the panel fills the
 * left and right role icons from CGlobalData.savePrevRoleInfo and saveNextRoleInfo and builds an
 * attribute comparison list. It also starts a one-second wait before a mask click can close the
 * panel. Attribute rows come from a pool in m_attList. ResetAttribList rewinds the pool, and
 * GetCell hands out rows stacked downward from the template's position.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleUpgradeRankSuccessPanel : MonoBehaviour
{
    private UIRoleIconObject   m_roleIconLeft;             //角色Icon
    private UIRoleIconObject   m_roleIconRight;            //目标角色Icon
    private UIScrollView       m_scAttribList;             //滚动列表
    private GameObject         m_goAttribCell;             //属性谅解Cell
    private GameObject         m_goMask;                   //背景按钮
    /// <summary>
    /// 允许点击 Mask
    /// </summary>
    private bool               m_bAllowClickMask = false;

    /// 数据信息
    private int                            nowIndex = 0;
    /// <summary>
    /// xNow and yNow give the position of the next row; they start at the template position and
    /// yNow drops by nHeight per row.
    /// </summary>
    private int                            xNow = 0;
    private int                            yNow = 0;
    /// <summary>
    /// Pool of cloned rows. It only grows, and rows beyond the current count stay hidden.
    /// </summary>
    private List<UIAttribLineCell>         m_attList = new List<UIAttribLineCell>();
    /// <summary>
    /// Row spacing: rows land at y0, y0 - 26, y0 - 52 and so on.
    /// </summary>
    private int                            nHeight = 26;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        // The first event parameter is the loaded panel ID; loads of other panels are ignored.
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_UPGRADE_RANK_SUCCESS_PANEL)
        {
            UpdateUI();
            StartDelayByClose();
        }

        return null;
    }

    /// <summary>
    /// 开始控制关闭的延时操作
    /// </summary>
    void StartDelayByClose()
    {
        m_bAllowClickMask = false;
        // Cancels any pending invoke, so reopening the panel restarts the full one-second wait.
        CancelInvoke();
        Invoke("OnDisplayDefaultDone", 1.0f);
    }

    /// <summary>
    /// 延时操作触发
    /// </summary>
    void OnDisplayDefaultDone()
    {
        m_bAllowClickMask = true;
    }

    void UpdateUI()
    {
        CreateUI();

        // If either saved role info is null, nothing is updated and the list keeps its previous
        // state.
        if (CGlobalData.savePrevRoleInfo != null && CGlobalData.saveNextRoleInfo != null)
        {
            m_roleIconLeft.roleType = CGlobalData.savePrevRoleInfo.nTypeID;
            m_roleIconLeft.roleName = CStringUtils.GetRoleName(CGlobalData.savePrevRoleInfo.nTypeID, 2, CGlobalData.savePrevRoleInfo.nRank);
            m_roleIconLeft.roleLevel = CGlobalData.savePrevRoleInfo.nLevel;
            m_roleIconLeft.roleRank = CGlobalData.savePrevRoleInfo.nRank;

            m_roleIconRight.roleType = CGlobalData.saveNextRoleInfo.nTypeID;
            m_roleIconRight.roleName = CStringUtils.GetRoleName(CGlobalData.saveNextRoleInfo.nTypeID, 2, CGlobalData.saveNextRoleInfo.nRank);
            m_roleIconRight.roleLevel = CGlobalData.saveNextRoleInfo.nLevel;
            m_roleIconRight.roleRank = CGlobalData.saveNextRoleInfo.nRank;

            //更新属性列表数据
            CAttribUnitData prevRoleAttrib = CAttribData.GetRoleAttribData(CGlobalData.savePrevRoleInfo.nTypeID, CGlobalData.savePrevRoleInfo.nLevel, CGlobalData.savePrevRoleInfo.nRank);
            CAttribUnitData attrib = CAttribData.GetRoleAttribData(CGlobalData.saveNextRoleInfo.nTypeID, CGlobalData.saveNextRoleInfo.nLevel, CGlobalData.saveNextRoleInfo.nRank);
            List<CAttribChangeInfoData> arrayData = CAttribData.CompAttribData(prevRoleAttrib, attrib, true);

            // Resets the pool before filling so nowIndex restarts at 0 and existing rows are
            // reused. The scroll view stays hidden while rows are filled and is shown again
            // afterwards.
            ResetAttribList();
            for (int i = 0; i < arrayData.Count; ++i)
            {
                UIAttribLineCell cell = GetCell();
                cell.SetData(arrayData[i], string.Empty, "[5fd1ff]", true);
            }

            m_scAttribList.gameObject.SetActive(true);
        }
    }

    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = transform.FindChild("BGPanel/sprMask").gameObject;
            // The mask click handler is registered only once, when the mask is first found.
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
            // The template row stays hidden; GetCell activates its clones.
            m_goAttribCell.SetActive(false);
        }
    }

    private void OnClickMaskEvent(GameObject go)
    {
        // Clicks during the first second after the panel loads are ignored.
        if (!m_bAllowClickMask)
        {
            return;
        }

        // Closes this panel through the UI manager.
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void ResetAttribList()
    {
        // The template position is the start point for the first row.
        var vPos = m_goAttribCell.transform.localPosition;
        xNow = (int)vPos.x;
        yNow = (int)vPos.y;
        nowIndex = 0;

        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);

        for (int i = 0; i < m_attList.Count; ++i)
        {
            // Old rows are cleared with null data, hidden and moved back to the template position,
            // ready for reuse.
            m_attList[i].SetData(null, string.Empty, string.Empty, true);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = vPos;
        }
    }

    UIAttribLineCell GetCell()
    {
        UIAttribLineCell cell = null;
        // Reuses the pooled row at nowIndex, or clones the template under the scroll view.
        // Example: a first show with 5 rows creates 5 clones; a later show with 3 reuses the first
        // 3 and leaves 2 hidden.
        if (m_attList.Count > nowIndex)
        {
            cell = m_attList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(cell);	
        }

        ++nowIndex;
        if (cell != null)
        {
            //显示
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            // Moves the next row one row height down.
            yNow -= nHeight;
        }

        return cell;
    }
}
