/*
 * Builds a grid of icons for the player's recruited roles, lets the user pick one to preview as a
 * 3D model, and lets the set button save it as the world skin. SetPanelData rebuilds the grid and
 * records which index holds the role whose name matches the control role's type. It then calls
 * SetRoleNameAndBtnStatus to refresh the name label, the icon highlights and the button. A click
 * goes through OnRoleBtnClick, which reads the index back from the cell's name, updates
 * m_nowSelectShowData and refreshes the display. Cells are pooled in m_cellList and reused across
 * rebuilds through GetCell and the m_nowScrollViewIndex cursor.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 角色小面板-外观子面板
/// </summary>
public class AppearanceAndMountPanelSubAppearance : MonoBehaviour
{
    /// <summary>
    /// 每行最多显示个数
    /// </summary>
    private const int MAX_COUNT_PER_ROW = 4;

    private UIScrollView m_scrollView;
    /// <summary>
    /// 选择角色cell
    /// </summary>
    private GameObject m_roleCell;
    /// <summary>
    /// 角色名字文本
    /// </summary>
    private UILabel m_roleNamme;
    /// <summary>
    /// 设置/已设置按钮
    /// </summary>
    private ExButton m_btnSet;
    /// <summary>
    /// scrollview的cell的下标
    /// </summary>
    private int m_nowScrollViewIndex;
    /// <summary>
    /// 当前选中的下标
    /// </summary>
    private int m_nowSelectIndex;
    /// <summary>
    /// 当前选中的角色配置
    /// </summary>
    private CRoleTypeUnitConfig m_nowSelectRole;
    /// <summary>
    /// 显示列表
    /// </summary>
    private List<GameObject> m_cellList = new List<GameObject>();
    /// <summary>
    /// 角色列表
    /// </summary>
    private List<CRoleUnitData> m_roleList = new List<CRoleUnitData>();
    /// <summary>
    /// 当前选中的数据
    /// </summary>
    private CRoleUnitData m_nowSelectShowData = new CRoleUnitData();


    void Awake()
    {
        m_scrollView = transform.FindChild("RightInfo/Scroll View").GetComponent<UIScrollView>();

        m_roleCell = m_scrollView.transform.FindChild("RoleCell").gameObject;
        // The template cell is only cloned by GetCell, so it stays hidden and never shows in the
        // grid itself.
        Utils.SetActiveSafety(m_roleCell.gameObject, false);

        m_roleNamme = transform.FindChild("CenterInfo/RoleName").GetComponent<UILabel>();
        m_btnSet = transform.FindChild("CenterInfo/Button").GetComponent<ExButton>();

        m_btnSet.onClick.Add(new EventDelegate(SetWorldSkin));

        // This registration is paired with the UnRegist in OnDestroy, so the handler is removed
        // when this component is destroyed.
        EventDispatcher.GameWorld.Regist("SaveWorldSkin", SaveWorldSkin);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("SaveWorldSkin", SaveWorldSkin);
    }

    /// <summary>
    /// Runs on the "SaveWorldSkin" event: it shows a success tip and dispatches an appearance
    /// refresh, and returns null as its result.
    /// </summary>
    object SaveWorldSkin(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("role_skin_change_world_succ");
        EventDispatcher.GameWorld.DispatchEvent("strMountRefreshAppearance");
        return null;
    }

    /// <summary>
    /// 3D设置角色模型
    /// </summary>
    public void ShowRoleModel(bool isSet = true)
    {
        // True previews the control role's current type and skin; false previews the selected
        // data, and is skipped when that data is null.
        if (isSet)
        {
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleApprearance", new object[2] { CSocialRole.controlRole.roleTypeID, CSocialRole.controlRole.roleSkinID });
        }
        else if (m_nowSelectShowData != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strShowRoleAvatarSingleApprearance", new object[2] { m_nowSelectShowData.nTypeID, m_nowSelectShowData.nSkinID });
        }
    }
    /// <summary>
    /// 3D设置角色模型隐藏
    /// </summary>
    public void HideRoleModel()
    {
        EventDispatcher.GameWorld.DispatchEvent("strHideRoleAvatarSingle");
    }

    /// <summary>
    /// 设置角色名字及设置/选择角色按钮状态
    /// </summary>
    public void SetRoleNameAndBtnStatus()
    {
        // The type id comes from the selected data when its nTypeID is non-zero, and from the
        // control role only when there is no selected data. Selected data with nTypeID 0 leaves
        // the id at 0, and that id is what gets looked up.
        int _roleTypeId = 0;
        if (m_nowSelectShowData != null)
        {
            if (m_nowSelectShowData.nTypeID != 0)
            {
                _roleTypeId = m_nowSelectShowData.nTypeID;
            }
        }
        else
        {
            _roleTypeId = CSocialRole.controlRole.roleTypeID;
        }

        CRoleTypeUnitConfig _roleType = CConfig.RoleType.GetRoleTypeByID(_roleTypeId);
        if (_roleType != null)
        {
            m_nowSelectRole = _roleType;

            CRoleUnitData _roleData = CData.role.GetRoleByTypeID(_roleTypeId);
            // The label only changes when the player owns a role of this type; otherwise the
            // previous text stays.
            if (_roleData != null)
            {
                m_roleNamme.text = CStringUtils.GetStringByQuality(_roleType.strName, _roleType.nQuality);
            }
        }
        // Highlights and button state are refreshed even when the type lookup fails.
        SetRoleBtnStatus();
        SetSetButtonStatus();
    }

    /// <summary>
    /// Fills m_roleList with the player's data for each config from GetProfessionRoles(0), in
    /// config order. Null configs and unowned roles are skipped, so list indices line up with grid
    /// cell indices.
    /// </summary>
    private void GetRecruitedRoleList()
    {
        m_roleList.Clear();

        List<CRoleTypeUnitConfig> roles = CConfig.RoleOriginal.GetProfessionRoles(0);
        for (int i = 0; i < roles.Count; i++)
        {
            if (roles[i] != null)
            {
                CRoleUnitData cd = CData.role.GetRoleByTypeID(roles[i].nID);
                if (cd != null)
                {
                    m_roleList.Add(cd);
                }
            }
        }
    }

    /// <summary>
    /// 设置角色信息的数据
    /// </summary>
    public void SetPanelData()
    {
        // If the lookup fails, m_nowSelectRole keeps its previous value.
        CRoleTypeUnitConfig _roleType = CConfig.RoleType.GetRoleTypeByID(CSocialRole.controlRole.roleTypeID);
        if (_roleType != null)
        {
            m_nowSelectRole = _roleType;
        }

        // Resets the selection to the control role's own data, which may be null;
        // SetRoleNameAndBtnStatus then falls back to the control role's type.
        m_nowSelectShowData = CData.role.GetRoleByTypeID(CSocialRole.controlRole.roleTypeID);

        Vector3 _cellPosition = m_roleCell.transform.localPosition;
        int _startPosX = (int)_cellPosition.x;
        int _startPosY = (int)_cellPosition.y;
        // Every pooled cell is hidden and moved back to the template position, and the cursor is
        // reset. Cells are then reused from the start, and leftovers from a longer earlier list
        // stay hidden.
        m_scrollView.ResetPosition();
        for (int i = 0; i < m_cellList.Count; i++)
        {
            Utils.SetActiveSafety(m_cellList[i].gameObject, false);
            m_cellList[i].transform.localPosition = _cellPosition;
        }
        m_nowScrollViewIndex = 0;

        GetRecruitedRoleList();
        for (int j = 0; j < m_roleList.Count; j++)
        {
            GameObject _obj = GetCell();
            if (_obj != null)
            {
                Utils.SetActiveSafety(_obj.gameObject, true);
                ExButton _exBtn = _obj.GetComponent<ExButton>();
                if (_exBtn != null)
                {
                    // The cell's GameObject name carries its list index, which OnRoleBtnClick
                    // parses back with int.Parse.
                    _exBtn.name = j.ToString();
                    UIEventListener.Get(_exBtn.gameObject).onClick = OnRoleBtnClick;
                }

                UIRoleIconObject _icon = _obj.GetComponent<UIRoleIconObject>();
                if (_icon != null)
                {
                    _icon.roleType = m_roleList[j].nTypeID;
                    CRoleTypeUnitConfig _type = CConfig.RoleType.GetRoleTypeByID(m_roleList[j].nTypeID);
                    if (_type != null)
                    {
                        _icon.roleQuality = _type.nQuality;
                    }
                }

                // The index only changes on a name match; with no match it keeps its old value.
                if (m_nowSelectRole != null && m_roleList[j].strRoleName == m_nowSelectRole.strName)
                {
                    m_nowSelectIndex = j;
                }

                // Four cells per row, 105 apart horizontally and 120 lower per row. For example, j
                // = 5 gives row 1, column 1, so the cell sits at startX + 105, startY - 120.
                int _nRow = j / MAX_COUNT_PER_ROW;
                int _nLine = j % MAX_COUNT_PER_ROW;
                _obj.transform.localPosition = new Vector3(_startPosX + 105 * _nLine, _startPosY - 120 * _nRow, _cellPosition.z);
            }
        }

        SetRoleNameAndBtnStatus();
    }

    /// <summary>
    /// Returns the pooled cell at the cursor, or clones the template under the scroll view when the
    /// pool runs out, then advances the cursor. The pool only ever grows.
    /// </summary>
    private GameObject GetCell()
    {
        GameObject cell;
        if (m_cellList.Count > m_nowScrollViewIndex)
        {
            cell = m_cellList[m_nowScrollViewIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scrollView.gameObject, m_roleCell).gameObject;
            m_cellList.Add(cell);
        }

        ++m_nowScrollViewIndex;
        return cell;
    }

    private void OnRoleBtnClick(GameObject go)
    {
        m_nowSelectIndex = int.Parse(go.name);

        // An index outside the list leaves the selection unchanged, but the model and UI are still
        // refreshed below.
        for (int i = 0; i < m_roleList.Count; i++)
        {
            if (m_nowSelectIndex == i)
            {
                if (m_nowSelectShowData == null)
                {
                    m_nowSelectShowData = m_roleList[i];
                }
                else
                {
                    // Clicking the role already being shown returns early, with no model or UI
                    // refresh.
                    if (m_roleList[i].nTypeID == m_nowSelectShowData.nTypeID)
                    {
                        return;
                    }
                    m_nowSelectShowData = m_roleList[i];
                }
                break;
            }
        }

        ShowRoleModel(false);
        SetRoleNameAndBtnStatus();
    }

    /// <summary>
    /// 设置角色按钮状态
    /// </summary>
    private void SetRoleBtnStatus()
    {
        for (int i = 0; i < m_cellList.Count; i++)
        {
            UIRoleIconObject _icon = m_cellList[i].GetComponent<UIRoleIconObject>();
            if (_icon != null)
            {
                _icon.bSelect = false;
                // The icon mark follows the control role's applied type, while SpriteSelect2
                // follows the clicked index, so the two can differ.
                if (i < m_roleList.Count && m_roleList[i] != null && m_roleList[i].nTypeID == CSocialRole.controlRole.roleTypeID)
                {
                    _icon.bSelect = true;
                }
            }

            UISprite _sprSelect = m_cellList[i].transform.FindChild("SpriteSelect2").GetComponent<UISprite>();
            if (_sprSelect != null)
            {
                Utils.SetActiveSafety(_sprSelect.gameObject, m_nowSelectIndex == i);
            }
        }
    }

    /// <summary>
    /// 设置按钮的状态
    /// </summary>
    private void SetSetButtonStatus()
    {
        if (m_nowSelectShowData != null && CSocialRole.controlRole != null)
        {
            // The button is active with the "set" text only when the selection differs from the
            // control role; otherwise it is grey and shows "already set". When either side is
            // null, the button is left as it was.
            if (m_nowSelectShowData.nTypeID != CSocialRole.controlRole.roleTypeID)
            {
                m_btnSet.isGrayModel = false;
                m_btnSet.txtLabel.text = CConfig.CString.FormatStr("str_appearance_button_set");
            }
            else
            {
                m_btnSet.isGrayModel = true;
                m_btnSet.txtLabel.text = CConfig.CString.FormatStr("str_appearance_button_haveset");
            }
        }
    }
    private void SetWorldSkin()
    {
        // Clicking while the selection already matches the control role does nothing, which
        // matches the grey button state.
        if (CSocialRole.controlRole.roleTypeID != m_nowSelectShowData.nTypeID)
        {
            CData.role.SaveWorldSkin(m_nowSelectShowData.nID, m_nowSelectShowData.nSkinID);
        }
    }
}
