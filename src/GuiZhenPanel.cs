/*
 * Shows a popup that previews the GuiZhen operation on either the selected role or that role's
 * god-weapon equipment, then asks for confirmation. Awake caches the widgets and builds a scroll
 * grid of six cells per row. The panel's content is filled only when a "LoadUIComplete" event
 * names this panel. The mode comes from the shared globals CGlobalData.isGuiZhenRole and
 * CGlobalData.nGuiZhenSelectRoleData, which are read here and cleared on close or on confirm.
 * SetData fills the left preview, the returned-item list and the cost, after which the wrap
 * content calls OnInitializeItem to draw one row at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuiZhenPanel : MonoBehaviour
{
    /// <summary>
    /// Number of cells in each grid row. It is passed twice to InitChilds, and the row index math
    /// in InitWrapBagInfo and OnInitializeItem divides and multiplies by it, so all of these must
    /// agree with the six child cells named "0" to "5" in each row.
    /// </summary>
    const int EVERY_ROW_AMOUNT = 6;
    const int ROW_SPACE = 80;
    const int COL_SPACE = 80;

    ExButton m_btnClose;

    ExButton m_btnChoose;
    ExButton m_btnGuiZhen;

    UILabel m_txtLeftTitle;

    GameObject goRoleFace;
    UIRoleIconObject m_roleFace1;
    UIRoleIconObject m_roleFace2;

    GameObject goGodWeapon;

    UIEquipmentItem m_godWeapon1;
    UIEquipmentItem m_godWeapon2;

    GameObject m_goWeaponLock1;
    GameObject m_goWeaponLock2;

    UILabel m_txtDesc;
    UILabel m_txtNothing;

    UIScrollView m_scView;
    GameObject m_itemCell;
    ScrollViewWrapContent m_wrapBag;

    UILabel m_labelBtn;
    UISprite m_sprTitle;

    UILabel m_txtCostTitle;
    UILabel m_txtCostValue;

    /// <summary>
    /// Cost of the confirm action; 0 means free. SetData sets a non-zero value only in role mode
    /// above the free level, so in weapon mode the money check in OnBtnGuiZhenClick never blocks.
    /// </summary>
    int m_nGuiZhenCost = 0;

    /// <summary>
    /// Preview of the items returned. SetData replaces it with the list from CData.guiZhen, and
    /// OnInitializeItem indexes it row by row.
    /// </summary>
    List<CItemUnitData> m_listItem = new List<CItemUnitData>();
    List<CommonAward> m_listChilds = new List<CommonAward>();

    // Use this for initialization
    private void Awake()
    {
        // The background mask and the close button both go through OnBtnCloseClick, so either way
        // of closing clears the shared selection.
        Utils.UIOnClick(gameObject, "Mask", OnBtnCloseClick);
        m_btnClose = transform.FindChild("PanelMain/BtnClose").GetComponent<ExButton>();
        UIEventListener.Get(m_btnClose.gameObject).onClick = OnBtnCloseClick;

        m_btnGuiZhen = transform.FindChild("PanelMain/Center/BtnOK").GetComponent<ExButton>();
        m_btnGuiZhen.onClick.Add(new EventDelegate(OnBtnGuiZhenClick));
        m_labelBtn = transform.FindChild("PanelMain/Center/BtnOK/Label").GetComponent<UILabel>();
        m_sprTitle = transform.FindChild("PanelMain/Center/sprUp/Sprite").GetComponent<UISprite>();

        GameObject goLeft = transform.FindChild("PanelMain/Left").gameObject;
        m_txtLeftTitle = goLeft.transform.FindChild("leftTitle/Label").GetComponent<UILabel>();
        m_btnChoose = goLeft.transform.FindChild("buttonChoose").GetComponent<ExButton>();
        m_btnChoose.onClick.Add(new EventDelegate(OnBtnChooseClick));

        goRoleFace = goLeft.transform.FindChild("RoleFace").gameObject;
        m_roleFace1 = goRoleFace.transform.FindChild("RoleFace1").GetComponent<UIRoleIconObject>();
        m_roleFace2 = goRoleFace.transform.FindChild("RoleFace2").GetComponent<UIRoleIconObject>();

        goGodWeapon = goLeft.transform.FindChild("GodWeapon").gameObject;
        m_godWeapon1 = goGodWeapon.transform.FindChild("weapon1/EquipmentItem").GetComponent<UIEquipmentItem>();
        m_godWeapon2 = goGodWeapon.transform.FindChild("weapon2/EquipmentItem").GetComponent<UIEquipmentItem>();
        m_goWeaponLock1 = goGodWeapon.transform.FindChild("weapon1/LabelGodWeaponLock").gameObject;
        m_goWeaponLock2 = goGodWeapon.transform.FindChild("weapon2/LabelGodWeaponLock").gameObject;

        Utils.AttachComponentByPath(ref m_txtCostTitle, transform, "PanelMain/Center/txtCostTitle");
        Utils.AttachComponentByPath(ref m_txtCostValue, transform, "PanelMain/Center/txtCostTitle/txtValue");

        // Hidden until SetData decides that a role cost line applies.
        if (m_txtCostTitle != null) Utils.SetActiveSafety(m_txtCostTitle, false);

        m_txtDesc = transform.FindChild("PanelMain/Center/Desc").GetComponent<UILabel>();
        m_txtNothing = transform.FindChild("PanelMain/Center/Nothing").GetComponent<UILabel>();

        m_scView = transform.FindChild("PanelMain/Center/Scroll View").GetComponent<UIScrollView>();
        m_itemCell = m_scView.transform.FindChild("UICommonAward").gameObject;
        // The template cell stays hidden; InitChilds clones it into the grid rows.
        Utils.SetActiveSafety(m_itemCell, false);

        m_wrapBag = m_scView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        m_wrapBag.onInitializeItem = OnInitializeItem;

        // Builds the row objects once, with spacing ROW_SPACE and COL_SPACE. From here on, rows
        // are only refilled through onInitializeItem.
        m_listChilds = m_wrapBag.InitChilds<CommonAward>(m_itemCell, EVERY_ROW_AMOUNT, EVERY_ROW_AMOUNT, ROW_SPACE, COL_SPACE, false);
        m_wrapBag.InitWrapInfo(ROW_SPACE, string.Empty);

        // Data is loaded on this event rather than in Awake. OnDestroy removes the same handler.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    // 加载完成
    private object OnLoadUIComplete(params object[] objs)
    {
        // The event is broadcast for every panel that loads, so any id other than this panel's is
        // ignored.
        int panelid = EventDispatcher.GetParamValue<int>(0, objs);

        if (panelid != CUIIDDefine.UI_GUIZHEN_PANEL)
            return null;

        SetData();

        return null;
    }

    /// <summary>
    /// 加载数据
    /// </summary>
    void SetData()
    {
        // Exactly one of the two left-side groups is shown: role faces in role mode, the weapon
        // pair otherwise.
        Utils.SetActiveSafety(goRoleFace, CGlobalData.isGuiZhenRole);
        Utils.SetActiveSafety(goGodWeapon, !CGlobalData.isGuiZhenRole);

        // The cost line and cost are reset on every call so that a previous role's price does not
        // carry over into weapon mode or to a free role.
        Utils.SetActiveSafety(m_txtCostTitle, false);
        m_nGuiZhenCost = 0;

        // The choose button appears only in the item-use model.
        Utils.SetActiveSafety(m_btnChoose, CGlobalData.isGuiZhenUseItemModel);

        m_listItem.Clear();
        if (CGlobalData.isGuiZhenRole)
        {
            m_txtLeftTitle.text = CConfig.CString.FormatStr("guizhen_choose_role");
            SetLeftRoleData();
            m_listItem = CData.guiZhen.GetPreViewRolelstItem();
            if (m_labelBtn != null) m_labelBtn.text = CConfig.CString.GetStr("guizheng_btnTxt");
            if (m_sprTitle != null) m_sprTitle.spriteName = "title";
            // The return ratio is shown as a truncated percent; for example, 0.755 becomes 75.
            if (m_txtDesc != null) m_txtDesc.text = CConfig.CString.FormatStr("guizhen_desc", (int)(CConfig.Config.nGuiZhenRoleEXPReturnPer * 100f));

            CRoleUnitData roleData = CGlobalData.nGuiZhenSelectRoleData;
            if (roleData != null)
            {
                int freelvl = CConfig.Config.GetRoleGuiZhenFreeLevel();
                Utils.SetActiveSafety(m_txtCostTitle, true);
                // The free level is inclusive. With a free level of 30, a level-30 role costs 0
                // and a level-31 role costs GetRoleGuiZhenCost().
                if (roleData.nLevel <= freelvl)
                {
                    m_nGuiZhenCost = 0;
                    // When the operation is free, the title carries the free-level text and the
                    // separate value label is hidden.
                    m_txtCostTitle.text = CConfig.CString.FormatStr("guizhen_cost", CConfig.CString.GetStr("guizheng_btnTxt"), CConfig.CString.FormatStr("guizhen_cost_free", freelvl));
                    Utils.SetActiveSafety(m_txtCostValue, false);
                }
                else
                {
                    m_nGuiZhenCost = CConfig.Config.GetRoleGuiZhenCost();
                    // When it is paid, the title's second argument is left empty and the amount
                    // goes in the value label instead.
                    m_txtCostTitle.text = CConfig.CString.FormatStr("guizhen_cost", CConfig.CString.GetStr("guizheng_btnTxt"), string.Empty);
                    Utils.SetActiveSafety(m_txtCostValue, true);
                    m_txtCostValue.text = m_nGuiZhenCost.ToString();
                }
            }
        }
        else
        {
            m_txtLeftTitle.text = CConfig.CString.FormatStr("guizhen_choose_weapon");
            SetLeftWeaponData();
            m_listItem = CData.guiZhen.GetPreViewGodWeaponlstItem();
            if (m_sprTitle != null) m_sprTitle.spriteName = "title1";
            if (m_labelBtn != null) m_labelBtn.text = CConfig.CString.GetStr("chongliang_btnTxt");
            // The weapon description is formatted with the same role EXP return percentage as role
            // mode.
            if (m_txtDesc != null) m_txtDesc.text = CConfig.CString.FormatStr("chonglianshi_desc", (int)(CConfig.Config.nGuiZhenRoleEXPReturnPer * 100f));
        }
        // An empty preview list shows the "nothing" text instead of the grid content.
        m_txtNothing.text = m_listItem.Count > 0 ? string.Empty : CConfig.CString.FormatStr("guizhen_nothing");

        // Must run after m_listItem is assigned, because the row count comes from it.
        InitWrapBagInfo();
    }

    /// <summary>
    /// Face 1 shows the role as it is now, with its name. Face 2 shows the same role at level 1 and
    /// rank 1 as the after-state, without a name.
    /// </summary>
    void SetLeftRoleData()
    {
        CRoleUnitData data = CGlobalData.nGuiZhenSelectRoleData;
        if (data != null)
        {
            m_roleFace1.roleID = data.nID;
            m_roleFace1.roleType = data.nTypeID;
            m_roleFace1.roleLevel = data.nLevel;
            m_roleFace1.roleRank = data.nRank;
            m_roleFace1.UpdateRoleStar();
            m_roleFace1.roleName = CStringUtils.GetRoleName(data.nTypeID, 2, data.nRank);

            m_roleFace2.roleID = data.nID;
            m_roleFace2.roleType = data.nTypeID;
            m_roleFace2.roleLevel = 1;
            m_roleFace2.roleRank = 1;
            m_roleFace2.UpdateRoleStar();
        }
    }

    void SetLeftWeaponData()
    {
        // Looks up whatever item the selected role has in its god-weapon equipment slot. If there
        // is none, the weapon pair is left as it was.
        CItemUnitData data = CData.item.GetRoleEqumentByPos(CGlobalData.nGuiZhenSelectRoleData.nID, (int)CommonDefine.R_Equip_Pos.R_EQUIP_POS_GODWEAPON);
        if (data != null)
        {
            m_godWeapon1.SetData(data);
            UILabel labelName1 = goGodWeapon.transform.FindChild("weapon1/itemName").GetComponent<UILabel>();
            if (labelName1 != null) labelName1.text = data.GetItemName(true, -1, -1);

            // Builds a separate display-only copy with the same identity and star, but with
            // strength level 0 and quality 1, as the after-state. The equipped item itself is not
            // modified.
            CItemUnitData newItem = new CItemUnitData();
            newItem.nItemID = data.nItemID;
            newItem.nItemTypeID = data.nItemTypeID;
            newItem.nOwnerID = data.nOwnerID;
            newItem.nSaverID = data.nSaverID;
            newItem.nStrengthLev = 0;
            newItem.nStar = data.nStar;
            newItem.nQuality = 1;
            m_godWeapon2.SetData(newItem);
            UILabel labelName2 = goGodWeapon.transform.FindChild("weapon2/itemName").GetComponent<UILabel>();
            if (labelName2 != null) labelName2.text = newItem.GetItemName(true, -1, -1);
        }
    }


    /// <summary>
    /// Both shared globals are cleared before the panel is popped, so the next opening starts with
    /// no selection and in weapon mode.
    /// </summary>
    void OnBtnCloseClick(GameObject go)
    {
        CGlobalData.nGuiZhenSelectRoleData = null;
        CGlobalData.isGuiZhenRole = false;

        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnBtnChooseClick()
    {
        // Tells the role select panel that it was opened for this feature, and clears the current
        // choice before loading it.
        CGlobalData.roleBattleSelectPanelOpenModel = (int)CommonDefine.CGlobalData_RoleSelectPanel_OpenModel.USE_WHAT_ROLE_GUIZHEN;
        CGlobalData.nGuiZhenSelectRoleData = null;
        CUIManager.singleton.DelayLoadUIPanelToScene(CUIIDDefine.UI_BATTLE_ROLE_SELECT_PANEL);
    }

    void OnBtnGuiZhenClick()
    {
        // The money check applies only to a paid action. With too little currency the pay tips
        // panel opens and no confirm dialog is shown.
        if (m_nGuiZhenCost > 0 && CData.playerInfo.nEMoney < m_nGuiZhenCost)
        {
            //元宝不足
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
            return;
        }

        CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), CConfig.CString.FormatStr("guizhen_prompt"),
            delegate
            {
                // The callback runs when the user confirms, so the selection is read again at that
                // moment and nothing is sent if it has been cleared.
                if (CGlobalData.nGuiZhenSelectRoleData == null)
                    return;

                if (CGlobalData.isGuiZhenRole)
                {
                    // 英雄归真
                    CData.guiZhen.SendRoleGuiZhenMsg(CGlobalData.nGuiZhenSelectRoleData.nID);
                }
                else
                {
                    // 神兵归真
                    CData.guiZhen.SendWeaponGuiZhenMsg(CGlobalData.nGuiZhenSelectRoleData.nID);
                }

                // Only the mode flag is cleared here; the selected role data is left as is, unlike
                // the close path.
                CGlobalData.isGuiZhenRole = false;

                CUIManager.singleton.PopUIPanel(gameObject);
            });
    }

    /// <summary>
    /// 组装背包信息
    /// </summary>
    void InitWrapBagInfo()
    {
        m_wrapBag.minIndex = 0;
        // The row count is items / 6 + 1. For example, 7 items gives 2 rows, 12 items gives 3 rows
        // with the last one empty, and 0 items gives 1 row, which OnInitializeItem hides.
        m_wrapBag.maxIndex = m_listItem.Count / EVERY_ROW_AMOUNT + 1;
        m_wrapBag.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Fills one grid row. realIndex is the data row, so row r covers items r*6 through r*6+5.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (null != go)
        {
            go.SetActive(true);

            // A negative data row leaves the row active without touching its cells.
            if (realIndex < 0) { return; }

            int start_index = realIndex * EVERY_ROW_AMOUNT;
            for (int i = start_index; i < start_index + EVERY_ROW_AMOUNT; i++)
            {
                // Cells inside a row are named by their column, so i % 6 selects the child. For
                // example, item 8 goes to cell "2" of row 1.
                CommonAward item = go.transform.FindChild((i % EVERY_ROW_AMOUNT).ToString()).GetComponent<CommonAward>();
                if (null != item)
                {
                    item.gameObject.SetActive(true);

                    // Indices past the end of the list hide their cell, which is how a partial
                    // last row ends early.
                    if (i < m_listItem.Count && i >= 0)
                    {
                        item.InitAward(m_listItem[i].nItemTypeID, m_listItem[i].nAmount);
                    }
                    else
                    {
                        item.gameObject.SetActive(false);

                        // Item 0 is missing only when the list is empty; in that case the whole
                        // first row is hidden. Other empty rows stay active with every cell
                        // hidden.
                        if (i == 0)
                        {
                            go.SetActive(false);
                        }
                    }
                }
            }
        }
    }
    
}
