/*
 * The fate panel. A scrolling list on the left holds one RoleMarriageClassButton per fate config
 * of the partner type in CGlobalData.nowViewFateRolePartnerType. The right side shows the selected
 * fate's name and level, its conditions, the "now" and "next" attribute views, and up to six
 * component cells. The panel is driven by dispatcher events. On "LoadUIComplete" for this panel,
 * buttons are rebuilt if the partner type changed, then the first button is selected. The mask or
 * the close button pops the panel from CUIManager.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

public class RoleMarriagePanel : MonoBehaviour
{
    const int MAX_ROLE_FATE_AMOUT = 6;
    // Panel
    private GameObject goMask;   //蒙蔽
    private GameObject goPanel;  //菜单本体
    // left Class Button
    private UIScrollView btnScrollView; //ScrollView
    private GameObject goButtonCell;  //Item Cell
    // Right side message
    private GameObject goRoleFaceCell;  // Fate Cell
    private GameObject goRoleItemCell; // Item Cell
    private GameObject goRoleTreasureCell; // Item Cell
    // Attrib Info
    private RoleMarriageAttribInfo subAttribInfoNow;
    private RoleMarriageAttribInfo subAttribInfoLast;
    private RoleMarriageCondition subCondition;
    private GameObject goRoleFaceLayer;
    private RoleMarriageClassButton btnSelect;
    private UILabel uiLabelName;
    private UILabel uiLabelLevel;
    /// <summary>
    /// Partner type the current buttons were built for; CheckCleanScreen compares it with the
    /// global to decide whether to rebuild.
    /// </summary>
    private int m_nSaveRoleTypeID; 

#region VAR

    List<RoleMarriageClassButton> btnList = new List<RoleMarriageClassButton>();
    List<RoleMarriageRoleCell> roleList = new List<RoleMarriageRoleCell>();
    List<RoleMarriageItemCell> itemList = new List<RoleMarriageItemCell>();
    List<RoleMarriageTreasureCell> treasureList = new List<RoleMarriageTreasureCell>();
#endregion

    // Use this for initialization
    void Awake()
    {
        goMask = this.transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = new UIEventListener.VoidDelegate(OnClickMaskEvent);

        goPanel = this.transform.FindChild("PanelMain").gameObject;
        uiLabelName = goPanel.transform.FindChild("Marriage/txtName").GetComponent<UILabel>();
        uiLabelLevel = goPanel.transform.FindChild("Marriage/txtLevel").GetComponent<UILabel>();
        // Left select Class
        btnScrollView = goPanel.transform.FindChild("ButtonScrollView").GetComponent<UIScrollView>();
        goButtonCell = btnScrollView.transform.FindChild("MarriageCell").gameObject;
        // The templates stay hidden; only the clones made from them are shown.
        goButtonCell.SetActive(false);
        //Right Message
        goRoleFaceLayer = goPanel.transform.FindChild("AttribMain/RoleFaceList").gameObject;
        goRoleFaceCell = goRoleFaceLayer.transform.FindChild("MRoleCell").gameObject;
        goRoleItemCell = goRoleFaceLayer.transform.FindChild("MItemCell").gameObject;
        goRoleTreasureCell = goRoleFaceLayer.transform.FindChild("MTreasureCell").gameObject;
        goRoleFaceCell.SetActive(false);
        goRoleItemCell.SetActive(false);
        goRoleTreasureCell.SetActive(false);
        // Condition And Attrib
        subCondition = goPanel.transform.FindChild("AttribMain/AttribInfo/sprCondition").GetComponent<RoleMarriageCondition>();
        subAttribInfoNow = goPanel.transform.FindChild("AttribMain/AttribInfo/sprNowInfo").GetComponent<RoleMarriageAttribInfo>();
        subAttribInfoLast = goPanel.transform.FindChild("AttribMain/AttribInfo/sprNextInfo").GetComponent<RoleMarriageAttribInfo>();  
        // Close Button
        ExButton btnColse = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnColse.gameObject).onClick = OnClickMaskEvent;
        // Create
        Vector3 createPos = goRoleFaceCell.transform.localPosition;
        // Six role, item and treasure cells are made from the templates. Each kind is placed in
        // the same row, 120 units apart, so all three kinds share slot positions. UpdateDisplay
        // shows one kind per slot.
        for (int i = 0; i < MAX_ROLE_FATE_AMOUT; i++)
        {
            RoleMarriageRoleCell cell = NGUITools.AddChild(goRoleFaceLayer, goRoleFaceCell).GetComponent<RoleMarriageRoleCell>();
            cell.transform.localPosition = createPos + new Vector3(i * 120.0f, 0, 0);
            roleList.Add(cell);
            RoleMarriageItemCell item = NGUITools.AddChild(goRoleFaceLayer, goRoleItemCell).GetComponent<RoleMarriageItemCell>();
            item.transform.localPosition = createPos + new Vector3(i * 120.0f, 0, 0); ;
            itemList.Add(item);
            RoleMarriageTreasureCell treasture = NGUITools.AddChild(goRoleFaceLayer, goRoleTreasureCell).GetComponent<RoleMarriageTreasureCell>();
            treasture.transform.localPosition = createPos + new Vector3(i * 120.0f, 0, 0); ;
            treasureList.Add(treasture);
        }
        // The handlers are registered in Awake and removed in OnDestroy, so they also fire while
        // the panel is inactive.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("UpdateUIPanel", OnUpdateUI);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    void OnShowDone()
    {
        // Each completed load selects the first button again, dropping any earlier selection.
        if (btnList.Count > 0)
        {
            ChangeFate(btnList[0]);
        }
    }
    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_MARRIAGE_PANEL)
        {
            // This must run before the count check: a changed partner type empties btnList, which
            // makes InitScreen rebuild. For example, four buttons built for type 101 are destroyed
            // when 102 is shown. With the same type, the buttons keep the configs they were built
            // with.
            CheckCleanScreen();
            if (btnList.Count == 0)
            {
                InitScreen();
            }
            
            OnShowDone();
        }
        return null;
    }
    object OnUpdateUI(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_MARRIAGE_PANEL)
        {
            int nDepth = CUIManager.singleton.GetUIPanelDepthByID(CUIIDDefine.UI_ROLE_VIEW_PANEL_ID);
            int nDepth2 = CUIManager.singleton.GetUIPanelDepthByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID);
            // Re-shows whichever of the role view and role info panels has the greater depth, if
            // it is hidden. A depth of 0 is never chosen, and equal depths do nothing.
            if (nDepth > nDepth2 && nDepth != 0)
            {
                if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ROLE_VIEW_PANEL_ID) == false)
                {
                    CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_ROLE_VIEW_PANEL_ID);
                }
            }
            else if (nDepth2 > nDepth && nDepth2 != 0)
            {
                if (CUIManager.singleton.IsUIPanelVisiableByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID) == false)
                {
                    CUIManager.singleton.ShowUIByID(CUIIDDefine.UI_ROLE_INFO_PANEL_ID);
                }
            }
        }
        return null;
    }
    object OnShowUIEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == CUIIDDefine.UI_ROLE_VIEW_PANEL_ID)
        {
            // The role view panel being shown deactivates this panel directly, without popping it
            // from CUIManager.
            gameObject.SetActive(false);
        }
        return null;
    }

    #region Event Handler
    void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }
    void OnHiddenDone()
    {
        CUIManager.singleton.PopUIPanel(this.gameObject);
    }

    #endregion
    
    #region View interface
    void CheckCleanScreen()
    {
        if (CGlobalData.nowViewFateRolePartnerType != m_nSaveRoleTypeID)
        {
            // Destroys the old buttons and empties the list. On the very first load the list is
            // empty, so only the saved type is updated.
            for (int i = 0; i < btnList.Count; i++)
            {
                GameObject.Destroy(btnList[i].gameObject);
            }
            btnList.Clear();
        }
        m_nSaveRoleTypeID = CGlobalData.nowViewFateRolePartnerType;
    }

    void InitScreen()
    {
        List<CRoleFateComposeUnitConfig> configList = CData.role.GetAllFateComposeByID(CGlobalData.nowViewFateRolePartnerType);
        Vector3 createPos = goButtonCell.transform.localPosition;
        for (int i = 0; configList != null && i < configList.Count; i++)
        {
            RoleMarriageClassButton btnItem = NGUITools.AddChild(btnScrollView.gameObject, goButtonCell).GetComponent<RoleMarriageClassButton>();
            if (btnItem != null)
            {
                btnItem.gameObject.SetActive(true);
                // Buttons stack downward from the template position, 72 units apart, in config
                // order.
                btnItem.transform.localPosition = new Vector3(createPos.x, createPos.y - i * 72, createPos.z);
                // The data setter may advance to a later stage of the chain, so btnItem.data can
                // differ from configList[i].
                btnItem.data = configList[i];
                UIEventListener.Get(btnItem.gameObject).onClick = OnClickButtonEvent;
                btnList.Add(btnItem);
                // Every button starts unselected; OnShowDone then selects the first one.
                btnItem.isSelect = false;
            }
        }
    }

    void OnClickButtonEvent(GameObject go)
    {
        RoleMarriageClassButton btnItem = go.GetComponent<RoleMarriageClassButton>();
        if (btnItem != null)
        {
            ChangeFate(btnItem);
        }
    }
    void ChangeFate(RoleMarriageClassButton btnItem)
    {
        if (btnSelect != null)
        {
            // The previous button is re-enabled before the new one is disabled, so only one button
            // is selected at a time.
            btnSelect.isSelect = false;
        }
        btnSelect = btnItem;
        btnSelect.isSelect = true;
        UpdateDisplay(btnItem.data);
    }
    void UpdateDisplay(CRoleFateComposeUnitConfig fateConfig)
    {
        if (fateConfig == null) return;
        uiLabelName.text = fateConfig.strName;
        // The level shown is the star count when condition 0 is satisfied, otherwise one less.
        // Example: a three-star stage that is not satisfied shows level 2. A level of 0 hides the
        // label.
        if(fateConfig.isSatisfy(0))
        {
            int nStar = fateConfig.GetStar();
            uiLabelLevel.text = "[ffd97d]" + CConfig.CString.FormatStr("comm_level_ex_cn", fateConfig.GetStar());
            if (nStar == 0)
            {
                uiLabelLevel.gameObject.SetActive(false);
            }
            else
            {
                uiLabelLevel.gameObject.SetActive(true);
            }
        }
        else 
        {
            int nStar = fateConfig.GetStar() - 1;
            uiLabelLevel.text = "[ffd97d]" + CConfig.CString.FormatStr("comm_level_ex_cn", nStar);
            if (nStar == 0)
            {
                uiLabelLevel.gameObject.SetActive(false);
            }
            else
            {
                uiLabelLevel.gameObject.SetActive(true);
            }
        }
        subCondition.SetAttrib(fateConfig);
        subAttribInfoNow.SetAttrib(fateConfig, true);
        // An owned five-star fate has no next stage, so the "next" attribute view is hidden;
        // otherwise it is filled without names and shown.
        if (fateConfig.GetStar() == 5 && CData.role.isHaveFateByID(fateConfig.nID))
        {
            subAttribInfoLast.gameObject.SetActive(false);
        }
        else
        {
            subAttribInfoLast.SetAttrib(fateConfig, false);
            subAttribInfoLast.gameObject.SetActive(true);
        }
        // Every cell is hidden first, so cells from the previously selected fate never linger.
        ResetDisplay();

        int nIndex = 0;
        List<CRoleFateComposeUnitConfig.ComposeInfo> roleFatelist = fateConfig.GetComposes();
        if (roleFatelist.Count == 0) return;
        // The first component is always shown as a role cell, whatever the type. It is looked up
        // by partner (nCompose) and star (nAdditional1), and nAdditional2 is passed to SetData.
        CRoleTypeUnitConfig star1 = CConfig.RoleType.GetRoleTypeConfigByPartnerAndStar(roleFatelist[0].nCompose, roleFatelist[0].nAdditional1);
        if (star1 != null && nIndex >= 0 && nIndex < roleList.Count)
        {
            roleList[nIndex].gameObject.SetActive(true);
            roleList[nIndex++].SetData(star1, roleFatelist[0].nAdditional2);
        }
        // The other components fill the slots after the first one, from left to right, with a cell
        // kind chosen by type: 1 gives role cells, 2 item cells, 3 treasure cells. Types 2 and 3
        // skip a zero nCompose, and components beyond six slots are dropped.
        switch (fateConfig.nType)
        {
            case 1:
                for (int i = 1; i < roleFatelist.Count; i++)
                {
                    CRoleTypeUnitConfig tStar = CConfig.RoleType.GetRoleTypeConfigByPartnerAndStar(roleFatelist[i].nCompose, roleFatelist[i].nAdditional1);
                    if (tStar != null && nIndex >= 0 && nIndex < roleList.Count)
                    {
                        roleList[nIndex].gameObject.SetActive(true);
                        roleList[nIndex++].SetData(tStar, roleFatelist[i].nAdditional2);
                    }
                }
                break;
            case 2:
                for (int i = 1; i < roleFatelist.Count; i++)
                {
                    if (roleFatelist[i].nCompose != 0 && nIndex >= 0 && nIndex < itemList.Count)
                    {
                        itemList[nIndex].gameObject.SetActive(true);
                        itemList[nIndex++].SetData(roleFatelist[i].nCompose);
                    }
                }
                break;
            case 3:
                for (int i = 1; i < roleFatelist.Count; i++)
                {
                    if (roleFatelist[i].nCompose != 0 && nIndex >= 0 && nIndex < itemList.Count)
                    {
                        treasureList[nIndex].gameObject.SetActive(true);
                        treasureList[nIndex++].SetData(roleFatelist[i].nCompose, 0L);
                    }
                }
                break;
            default:
                break;
        }
    }

    List<int> SortComposesByRoleType(List<int> rList, int nRoleTypeID)
    {
        // Moves the entry whose config has the same RoleType category as nRoleTypeID to the front
        // and keeps the rest in order. For example, [a, b, c] with b matching becomes [b, a, c].
        // If several entries match, the last one takes the front and the earlier matches are
        // dropped. With no match, or an unknown nRoleTypeID, rList is returned as is.
        CRoleTypeUnitConfig rType = CConfig.RoleType.GetRoleTypeByID(nRoleTypeID);
        if ( rType != null)
        {
            List<int> retList = new List<int>();
            // Index 0 is reserved for the matching entry and filled in when it is found.
            retList.Add(0);
            bool findFirst = false;
            for (int i = 0; i < rList.Count; i++)
            {
                CRoleTypeUnitConfig configRole = CConfig.RoleType.GetRoleTypeByID(rList[i]);
                if (configRole != null && configRole.RoleType == rType.RoleType)
                {
                    retList[0] = rList[i];
                    findFirst = true;
                }
                else
                {
                    retList.Add(rList[i]);
                }
            }
            if (findFirst)
            {
                return retList;
            }
        }
        return rList;
    }

    void ResetDisplay()
    {
        // Relies on the three cell lists having the same length; Awake makes six of each.
        for (int i = 0; i < roleList.Count; i++ )
        {
            roleList[i].gameObject.SetActive(false);
            itemList[i].gameObject.SetActive(false);
            treasureList[i].gameObject.SetActive(false);
        }
    }

    #endregion
}
