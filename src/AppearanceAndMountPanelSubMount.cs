/*
 * Drives the mount tab: a wrapping list of every configured mount on the right, details and buy or
 * equip buttons for the selected mount in the center, and the summed bonuses of all owned mounts
 * at the bottom. Awake caches child widgets and subscribes to three game-world events, and
 * OnDestroy removes them again. SetPanelInfoData rebuilds all three areas, and while the list
 * fills its items OnInitializeItem settles which mount is selected. Selection events then refresh
 * the center and the shown model. The center buttons forward their clicks to the selected list
 * cell, and save or obtain events send a new mount-info query.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AppearanceAndMountPanelSubMount : MonoBehaviour
{

    private UIScrollView m_scrollView;
    private GameObject m_mountCell;
    private ScrollViewWrapContent m_scWrap;
    /// <summary>
    /// Cells built by the wrap content; RefreshDataAfterSelect walks them to move the selection
    /// highlight.
    /// </summary>
    private List<MountInfoCell> m_cellList = new List<MountInfoCell>();
    /// <summary>
    /// Mounts in display order from GetSortMountList; a wrap item's realIndex indexes straight into
    /// this list.
    /// </summary>
    private List<CMountUnitConfig> m_mConfigList = new List<CMountUnitConfig>();
    /// <summary>
    /// Row spacing, passed both to InitChilds and to InitWrapInfo so cell placement and wrapping
    /// use the same step.
    /// </summary>
    private int MOUNT_CELL_SPACEING = 115;
    /// <summary>
    /// Start position of the list, restored by InitScrollViewWrapInfo to scroll back to the top.
    /// </summary>
    private Vector3 m_scViewPos;  


    private UIScrollView m_attrScrollView;
    private GameObject m_attrTitle;
    private Vector3 m_attrScViewPos;
    private GameObject m_attrCell;
    /// <summary>
    /// Pool of attribute rows; it only grows and is reused by GetAttrCell on every refill.
    /// </summary>
    private List<MountAttrCell> m_attrCellList = new List<MountAttrCell>();
    /// <summary>
    /// Attributes are laid out three per row, with columns 175 apart in x and rows 30 apart in y.
    /// </summary>
    private int ATTR_PER_COUNT = 3;
    private int ATTR_CELL_SPACEING_X = 175;
    private int ATTR_CELL_SPACEING_Y = 30;

    private CMountUnitConfig m_selectMountConfig;
    /// <summary>
    /// Right-list cell that shows the selected mount; the Buy and Set buttons forward to it and do
    /// nothing while it is null.
    /// </summary>
    private MountInfoCell m_selectAttrCell;
    private UITexture m_mountName;
    private ExButton m_btnSet;
    private ExButton m_btnBuy1;
    private ExButton m_btnBuy2;
    private UISprite m_sprVIP;
    private UISprite m_sprVIP2;
    private UILabel m_txtDesc;
    private GameObject m_goEffect;


    /// <summary>
    /// Next pool slot GetAttrCell hands out; reset to 0 at the start of each attribute fill.
    /// </summary>
    private int m_nowIndexAttr;

    private UILabel m_mountTotalFightValue;
    private UILabel m_totalAttrValue1;
    private UILabel m_totalAttrValue2;
    private UILabel m_totalAttrValue3;
    private UILabel m_totalAttrValue4;
    private UILabel m_totalAttrValue5;


    void Awake()
    {
        // Each path must exist: FindChild returns null otherwise, and the chained GetComponent
        // call then throws.
        m_scrollView = transform.FindChild("RightInfo/Scroll View").GetComponent<UIScrollView>();
        m_scViewPos = m_scrollView.transform.localPosition;
        m_mountCell = m_scrollView.transform.FindChild("MountCell").gameObject;
        // The template stays hidden so only the cells built from it are seen.
        m_mountCell.SetActive(false);
        m_scWrap = m_scrollView.transform.FindChild("GameObject").GetComponent<ScrollViewWrapContent>();
        // Every item the wrap content fills is passed to OnInitializeItem with its on-screen and
        // list indexes.
        m_scWrap.onInitializeItem = OnInitializeItem;
        m_cellList = m_scWrap.InitChilds<MountInfoCell>(m_mountCell, 1, 7, 0, MOUNT_CELL_SPACEING);
        m_scWrap.InitWrapInfo(MOUNT_CELL_SPACEING, String.Empty);

        m_attrScrollView = transform.FindChild("CenterInfo/Scroll View").GetComponent<UIScrollView>();
        m_attrScViewPos = m_attrScrollView.transform.localPosition;
        m_attrCell = m_attrScrollView.transform.FindChild("attrCell").gameObject;
        // Hidden template for attribute rows; GetAttrCell clones it under the attribute scroll
        // view.
        m_attrCell.SetActive(false);
        m_attrTitle = transform.FindChild("CenterInfo/AttrTitle").gameObject;

        m_mountName = transform.FindChild("CenterInfo/sprName").GetComponent<UITexture>();
        m_btnSet = transform.FindChild("CenterInfo/SetButton").GetComponent<ExButton>();
        m_btnSet.onClick.Add(new EventDelegate(OnBtnSetClick));
        m_btnBuy1 = transform.FindChild("CenterInfo/BuyButton1").GetComponent<ExButton>();
        m_btnBuy1.onClick.Add(new EventDelegate(OnBtnBuyClick));
        m_btnBuy2 = transform.FindChild("CenterInfo/BuyButton2").GetComponent<ExButton>();
        m_btnBuy2.onClick.Add(new EventDelegate(OnBtnBuyClick));

        m_sprVIP = transform.FindChild("CenterInfo/sprVIP").GetComponent<UISprite>();
        UILabel label = m_sprVIP.transform.FindChild("Label").GetComponent<UILabel>();
        if (label != null)
        {
            // The text is prefixed with an NGUI color tag; both VIP hints are set once here
            // because their wording never changes.
            label.text = "[ff3131]" + CConfig.CString.FormatStr("str_mount_vip_can_buy");
        }
        m_sprVIP2 = transform.FindChild("CenterInfo/sprVIP2").GetComponent<UISprite>();
        UILabel label1 = m_sprVIP2.transform.FindChild("Label").GetComponent<UILabel>();
        if (label1 != null)
        {
            label1.text = "[ff3131]" + CConfig.CString.FormatStr("str_mount_get_by_vip_gift");
        }

        m_txtDesc = transform.FindChild("CenterInfo/Desc").GetComponent<UILabel>();
        m_goEffect = transform.FindChild("CenterInfo/UI_ZhenYiBao").gameObject;
        // The effect starts hidden and is replayed only by SaveMount.
        SetEffect(false);


        m_mountTotalFightValue = transform.FindChild("BottomInfo/FightValue/txtValue").GetComponent<UILabel>();
        m_totalAttrValue1 = transform.FindChild("BottomInfo/txtAttr1/value").GetComponent<UILabel>();
        m_totalAttrValue2 = transform.FindChild("BottomInfo/txtAttr2/value").GetComponent<UILabel>();
        m_totalAttrValue3 = transform.FindChild("BottomInfo/txtAttr3/value").GetComponent<UILabel>();
        m_totalAttrValue4 = transform.FindChild("BottomInfo/txtAttr4/value").GetComponent<UILabel>();
        m_totalAttrValue5 = transform.FindChild("BottomInfo/txtAttr5/value").GetComponent<UILabel>();


        // Each registration is undone in OnDestroy with the same name and handler.
        EventDispatcher.GameWorld.Regist("strMountSelect", RefreshDataAfterSelect);
        EventDispatcher.GameWorld.Regist("saveMount", SaveMount);
        EventDispatcher.GameWorld.Regist("strMountGetSuccess",GetMountSuccess);

    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strMountSelect", RefreshDataAfterSelect);
        EventDispatcher.GameWorld.UnRegist("saveMount", SaveMount);
        EventDispatcher.GameWorld.UnRegist("strMountGetSuccess", GetMountSuccess);
    }
	


    /// <summary>
    /// An id of 0 means "show the current selection"; with nothing selected, 0 is dispatched as is.
    /// </summary>
    public void ShowMountModel(int nMountID)
    {
        if (nMountID == 0 && m_selectMountConfig!=null)
        {
            nMountID = m_selectMountConfig.nID;
        }
        EventDispatcher.GameWorld.DispatchEvent("show_role_mount_model", nMountID);
    }

    public void HideMountModel()
    {
        EventDispatcher.GameWorld.DispatchEvent("hide_role_mount_model");
    }


    /// <summary>
    /// Expects the clicked list cell at index 0 and its mount config at index 1; a null cell leaves
    /// every highlight unchanged.
    /// </summary>
    object RefreshDataAfterSelect(params object[] objs)
    {
        m_selectAttrCell = EventDispatcher.GetParamValue<MountInfoCell>(0, objs);
        m_selectMountConfig = EventDispatcher.GetParamValue<CMountUnitConfig>(1, objs);
        if (m_selectAttrCell != null)
        {
            for (int i = 0; i < m_cellList.Count; i++)
            {
                if (m_selectAttrCell == m_cellList[i])
                {
                    m_cellList[i].SetSelectState(true);
                }
                else
                {
                    m_cellList[i].SetSelectState(false);
                }
            }
        }
        if (m_selectMountConfig != null)
        {
            ShowMountModel(m_selectMountConfig.nID);
        }

        // Returns at once inside SetCenterMountData when no config was passed.
        SetCenterMountData();
        return null;
    }

    public void SetEffect(bool isTrue)
    {
        m_goEffect.SetActive(isTrue);
    }

    /// <summary>
    /// A non-zero known mount id shows a tip and restarts the effect. The selected cell is always
    /// cleared and a mount-info query is sent.
    /// </summary>
    object SaveMount(params object[] objs)
    {
        int mountID = EventDispatcher.GetParamValue<int>(0, objs);
        if (mountID != 0)
        {
            CMountUnitConfig config = CConfig.Mount.GetMountConfigByID(mountID);
            if (config != null)
            {
                CUIPanelContral.ShowTipByKey("str_mount_get_success", config.strName);
                SetEffect(false);
                // Turning the object off before on lets the effect play again even if it was
                // already active.
                SetEffect(true);
            }
        }
        // Cleared so Buy and Set do nothing until a list fill or a selection event binds a cell
        // again.
        m_selectAttrCell = null;
        CData.mount.SendMsgToQueryMountInfo();
        return null;
    }

    /// <summary>
    /// Unlike SaveMount, this sends the query only for a non-zero id, plays no effect and keeps the
    /// current selection.
    /// </summary>
    object GetMountSuccess(params object[] objs)
    {
        int mountID = EventDispatcher.GetParamValue<int>(0, objs);
        if (mountID != 0)
        {
            CMountUnitConfig config = CConfig.Mount.GetMountConfigByID(mountID);
            if (config != null)
            {
                CUIPanelContral.ShowTipByKey("str_mount_get_success", config.strName);
            }
            CData.mount.SendMsgToQueryMountInfo();
        }
        return null;
    }


    /// <summary>
    /// The right list goes first because it clears the selection; SetCenterMountData shows nothing
    /// new unless a selection has been set again by then.
    /// </summary>
    public void SetPanelInfoData()
    {
        SetRightScrollViewData();
        SetCenterMountData();
        SetBottomAttrData();
    }


    void SetRightScrollViewData()
    {
        // With both cleared, OnInitializeItem picks the equipped mount, or else the first list
        // entry.
        m_selectMountConfig = null;
        m_selectAttrCell = null;
        List<CMountUnitData> ownIDList = CData.mount.GetMountOwnList();
        List<CMountUnitConfig> mList = CConfig.Mount.GetMountList();

        m_mConfigList = GetSortMountList(mList, ownIDList);
        InitScrollViewWrapInfo();
    }

    /// <summary>
    /// Fills one list item: marks the mount as owned or not and keeps the selected cell bound to
    /// whichever item shows the selected mount. Example: list [A equipped, B, C], nothing selected,
    /// item for B: the owned loop selects A and points the selected cell at B's cell. B's id
    /// differs from A's, so that binding is dropped again and B is drawn unselected.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go != null)
        {
            go.SetActive(true);
            // A negative index shows the item but leaves its content as it was.
            if (realIndex < 0)
            {
                return;
            }
            List<CMountUnitData> ownIDList = CData.mount.GetMountOwnList();
            // Each item holds a single row, a child named "0".
            for (int row = 0; row < 1; row++)
            {
                int colIndex = realIndex;
                Transform trans = go.transform.FindChild(row.ToString());
                if (trans != null)
                {
                    MountInfoCell cell = trans.GetComponent<MountInfoCell>();
                    if (cell != null)
                    {
                        cell.gameObject.SetActive(true);

                        // Indexes outside the list hide the cell, and through row 0 the whole
                        // item.
                        if (colIndex < m_mConfigList.Count
                            && colIndex >= 0)
                        {
                            bool isOwn = false;
                            // Ownership is a plain id match against every owned entry.
                            for (int j = 0; j < ownIDList.Count; j++)
                            {
                                if (m_mConfigList[colIndex].nID == ownIDList[j].nMountID)
                                {
                                    isOwn = true;
                                }
                                // This looks at every owned entry, not only the matched one, so
                                // while nothing is selected the equipped mount becomes the
                                // selection. The selected cell is bound below to the cell that
                                // shows the selected mount.
                                if (ownIDList[j].ucMountState == (int)mount_state.SETTED && m_selectMountConfig == null)
                                {
                                    m_selectMountConfig = CConfig.Mount.GetMountConfigByID(ownIDList[j].nMountID);
                                    if (m_selectAttrCell == null)
                                    {
                                        m_selectAttrCell = cell;
                                    }
                                }
                            }
                            // If no owned mount is equipped, the selection falls back to the first
                            // list entry. The selected cell is then kept only while it shows the
                            // selected mount.
                            if (m_selectMountConfig == null && m_mConfigList.Count > 0)
                            {
                                m_selectMountConfig = m_mConfigList[0];
                                m_selectAttrCell = cell;
                            }
                            if (m_selectMountConfig != null && m_mConfigList[colIndex].nID == m_selectMountConfig.nID)
                            {
                                m_selectAttrCell = cell;
                            }
                            else if (m_selectAttrCell == cell)
                            {
                                m_selectAttrCell = null;
                            }
                           
                            // The cell also gets the selected config, so it can compare it with
                            // its own mount.
                            cell.SetData(m_mConfigList[colIndex], isOwn,m_selectMountConfig);
                        }
                        else
                        {
                            cell.gameObject.SetActive(false);
                            if (row == 0)
                            {
                                go.SetActive(false);
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Resets the list to its top before a new range is set. Any running SpringPanel is destroyed
    /// so it cannot pull the view back, and the position and clip offset are restored to their
    /// start values.
    /// </summary>
    void InitScrollViewWrapInfo()
    {
        SpringPanel sprintPanel = m_scrollView.GetComponent<SpringPanel>();
        if (sprintPanel != null)
        {
            GameObject.Destroy(sprintPanel);
        }
        m_scrollView.transform.localPosition = m_scViewPos;
        UIPanel panel = m_scrollView.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.clipOffset = Vector2.zero;
        }

        m_scWrap.minIndex = 0;
        // The range is taken from the list size; items outside the list are hidden by
        // OnInitializeItem.
        m_scWrap.maxIndex = m_mConfigList.Count;
        m_scWrap.SortBasedOnScrollMovement();
    }

    /// <summary>
    /// Orders mounts as: the mount the controlled role has equipped, then the other owned ones,
    /// then the rest, each group keeping config order. Example: configs [1,2,3,4], owned {2,4},
    /// equipped 4 gives [4,2,1,3]. The equipped check uses the role's mountID only, not the owned
    /// list.
    /// </summary>
    List<CMountUnitConfig> GetSortMountList(List<CMountUnitConfig> mList,List<CMountUnitData> ownIDList)
    {
        List<CMountUnitConfig> setList = new List<CMountUnitConfig>();
        List<CMountUnitConfig> getedList = new List<CMountUnitConfig>();
        List<CMountUnitConfig> notGetList = new List<CMountUnitConfig>();

        for (int i = 0; i < mList.Count; i++)
        {
            if (mList[i].nID == CSocialRole.controlRole.mountID)
            {
                setList.Add(mList[i]);
                continue;
            }
            bool isOwn = false;
            for (int j = 0; j < ownIDList.Count; j++)
            {
                if (mList[i].nID == ownIDList[j].nMountID)
                {
                    getedList.Add(mList[i]);
                    isOwn = true;
                    break;
                }
            }
            if (!isOwn)
            {
                notGetList.Add(mList[i]);
            }
        }
        setList.AddRange(getedList);
        setList.AddRange(notGetList); 
        return setList;
    }

    /// <summary>
    /// Sums fight value and five attributes over every owned entry; entries without a config are
    /// skipped. With no owned mounts, fixed zero texts are shown.
    /// </summary>
    void SetBottomAttrData()
    {
        List<CMountUnitData> ownIDList = CData.mount.GetMountOwnList();
        if (ownIDList.Count > 0)
        {
            int fight = 0;
            int attrHP = 0;
            int attrAttackP = 0;
            int attrDefingP = 0;
            int attrAttackM = 0;
            int attrDefingM = 0;
            for (int i = 0; i < ownIDList.Count; i++)
            {
                     CMountUnitConfig config = CConfig.Mount.GetMountConfigByID(ownIDList[i].nMountID);
                     if (config != null)
                     {
                         fight += GetMountFightValue(config);
                         // The attribute set is looked up by the mount's global attribute id; a
                         // null result adds nothing.
                         CAttribUnitData attrdata = new CAttribUnitData().InitBytAttribID(config.nGlobalAttrID);
                         if(attrdata!=null)
                         {
                             attrHP += attrdata.nLife;
                             attrAttackP += attrdata.nPhysicalAttack;
                             attrDefingP += attrdata.nPhysicalDefense;
                             attrAttackM += attrdata.nMagicAttack;
                             attrDefingM += attrdata.nMagicDefense;
                         }
                     }
            }
            m_mountTotalFightValue.text = "+" + fight;
            m_totalAttrValue1.text = "+" + attrHP;
            m_totalAttrValue2.text = "+" + attrAttackP;
            m_totalAttrValue3.text = "+" + attrDefingP;
            m_totalAttrValue4.text = "+" + attrAttackM;
            m_totalAttrValue5.text = "+" + attrDefingM;
        }
        else
        {
            m_mountTotalFightValue.text = "0";
            m_totalAttrValue1.text = "+0";
            m_totalAttrValue2.text = "+0";
            m_totalAttrValue3.text = "+0";
            m_totalAttrValue4.text = "+0";
            m_totalAttrValue5.text = "+0";
        }
    }

    /// <summary>
    /// Weights each attribute by the controlled role type's score in thousandths, truncating each
    /// term by integer division. Example: life 500 with score 2000 gives 1000, physical attack 30
    /// with score 1500 gives 45. Returns 0 if the role type or attribute set is missing.
    /// </summary>
    int GetMountFightValue(CMountUnitConfig mountConfig)
    {
        CRoleTypeUnitConfig config = CConfig.RoleType.GetRoleTypeByID(CSocialRole.controlRole.roleTypeID);
        CAttribUnitData attrdata = new CAttribUnitData().InitBytAttribID(mountConfig.nGlobalAttrID);
        if (config != null && attrdata != null)
        {
            int fightHP = attrdata.nLife * config.nLifeScore / 1000 ;//体力分数*血量
            int fightAttackP = attrdata.nPhysicalAttack * config.nPhysicalAttackScore / 1000;//物理攻击分数*物理攻击
            int fightDefingP = attrdata.nPhysicalDefense * config.nPhysicalDefenseScore / 1000;//物理防御分数*物理防御
            int fightAttackM = attrdata.nMagicAttack * config.nMagicAttackScore / 1000;//魔法攻击分数*魔法攻击
            int fightDefingM = attrdata.nMagicDefense * config.nMagicDefenseScore / 1000;//魔法防御分数*魔法防御
            return fightHP + fightAttackP + fightDefingP + fightAttackM + fightDefingM;
        }
        return 0;
    }

    /// <summary>
    /// Shared by both buy buttons; only one of them is visible at a time.
    /// </summary>
    void OnBtnBuyClick()
    {
        if (m_selectAttrCell != null)
        {
            m_selectAttrCell.OnButtonBuyClick();
        }
    }

    void OnBtnSetClick()
    {
        if (m_selectAttrCell != null)
        {
            m_selectAttrCell.OnButtonSetClick();
        }
    }


    //中间生物
    void SetCenterMountData()
    {
        // Shows the selected mount in one of three states: equipped, owned but not equipped, or
        // not owned. Every button, VIP hint and the description are hidden first, so only the
        // widgets of the reached state stay visible.
        if (m_selectMountConfig == null)
        {
            return;
        }
        CResManager.singleton.LoadMountNameUIRes(m_mountName, m_selectMountConfig.nLookface);
        //属性设置
        SetAttrScrollViewData();

        m_txtDesc.text = " ";
        Utils.SetActiveSafety(m_btnSet.gameObject,false);
        Utils.SetActiveSafety(m_btnBuy1.gameObject, false);
        Utils.SetActiveSafety(m_btnBuy2.gameObject, false);
        Utils.SetActiveSafety(m_sprVIP.gameObject, false);
        Utils.SetActiveSafety(m_sprVIP2.gameObject, false);

        // The Set button's label carries both the "set" and the "already set" wording.
        UILabel label = m_btnSet.transform.FindChild("Label").GetComponent<UILabel>();
        
        //已设置
        if (CSocialRole.controlRole.mountID == m_selectMountConfig.nID)
        {
            Utils.SetActiveSafety(m_btnSet.gameObject, true);
            if (label != null)
            {
                label.text = CConfig.CString.FormatStr("str_mount_button_haveset");
                Utils.SetActiveSafety(m_attrScrollView.gameObject, false);
                Utils.SetActiveSafety(m_attrTitle.gameObject, false);
            }
            return;
        }

        //已获得未设置
        List<CMountUnitData> ownIDList = CData.mount.GetMountOwnList();
        // Owned but not equipped: only the Set button is shown.
        for (int i = 0; i < ownIDList.Count; i++)
        {
            if (m_selectMountConfig.nID == ownIDList[i].nMountID)
            {
                Utils.SetActiveSafety(m_btnSet.gameObject, true);
                if (label != null)
                {
                    label.text = CConfig.CString.FormatStr("str_mount_button_set");
                }
                Utils.SetActiveSafety(m_attrScrollView.gameObject, false);
                Utils.SetActiveSafety(m_attrTitle, false);
                return;
            }
        }

        //未获得
        Utils.SetActiveSafety(m_btnSet.gameObject, false);
        // Not owned, VIP condition. Cost type 0 shows the VIP gift hint with the needed level.
        // Otherwise a player below the level sees the VIP purchase hint, and one at or above it
        // gets Buy1 when the cost is 0, or Buy2 with price and currency icon. The other conditions
        // only write a text.
        if (m_selectMountConfig.nPreCondition == (int)mount_precondition.VIP)
        {
            if (m_selectMountConfig.nCostType == 0)
            {
                Utils.SetActiveSafety(m_sprVIP2.gameObject, true);
                m_sprVIP2.transform.FindChild("vip").GetComponent<UILabel>().text = m_selectMountConfig.nCondition.ToString();
            }
            else
            {
                if (CData.playerInfo.nVip < m_selectMountConfig.nCondition)
                {
                    Utils.SetActiveSafety(m_sprVIP.gameObject, true);
                    m_sprVIP.transform.FindChild("vip").GetComponent<UILabel>().text = m_selectMountConfig.nCondition.ToString();
                }
                else
                {
                    //免费可购买
                    if (m_selectMountConfig.nCostAmount == 0)
                    {
                        Utils.SetActiveSafety(m_btnBuy1.gameObject, true);
                    }
                    else
                    {
                        Utils.SetActiveSafety(m_btnBuy2.gameObject, true);
                        // The currency icon follows the cost type: BD picks one sprite, any other
                        // type the second.
                        string iconName = m_selectMountConfig.nCostType == (int)mount_currency_type.BD ? "sIcon4" : "sIcon3";
                        UISprite spr = m_btnBuy2.transform.FindChild("Sprite").GetComponent<UISprite>();
                        UILabel lbl = m_btnBuy2.transform.FindChild("Money").GetComponent<UILabel>();
                        if (spr != null && lbl != null)
                        {
                            spr.spriteName = iconName;
                            lbl.text = m_selectMountConfig.nCostAmount.ToString();
                        }
                    }
                }
            }

        }
        else if (m_selectMountConfig.nPreCondition == (int)mount_precondition._RANK)
        {
            // Here nCondition is a peerage id; without its config the text shows an empty rank
            // name.
            CPeerageTypeUnitConfig config = CConfig.PeerageType.GetPeerageUnitConfig(m_selectMountConfig.nCondition);
            string rankName = String.Empty;
            if (config != null)
            {
                rankName = config.strName;
            }
            m_txtDesc.text = "[ff3131]" + CConfig.CString.FormatStr("str_mount_need_title", rankName);
        }
        else if (m_selectMountConfig.nPreCondition == (int)mount_precondition.CHONGZHI)
        {
            m_txtDesc.text = "[ff3131]" + CConfig.CString.FormatStr("str_mount_first_charge");
        }
        else if (m_selectMountConfig.nPreCondition == (int)mount_precondition.ACTIVE)
        {
            m_txtDesc.text = "[ff3131]" + CConfig.CString.FormatStr("str_mount_get_by_active");
        }

    }


    /// <summary>
    /// Builds the attribute rows by comparing an empty attribute set with the mount's, which gives
    /// one entry per attribute the mount changes. Entry i sits at row i / 3 and column i % 3.
    /// Example: i = 4 is row 1, column 1, so the row is placed 175 right of and 30 below the
    /// template.
    /// </summary>
    void SetAttrScrollViewData()
    {
        if (m_selectMountConfig == null)
        {
            return;
        }
        m_nowIndexAttr = 0;
        Vector3 localPos = m_attrCell.transform.localPosition;
        int itemLocalPosx = (int)localPos.x;
        int itemLocalPosy = (int)localPos.y;
        int itemLocalPosz = (int)localPos.z;

        m_attrScrollView.transform.localPosition = m_attrScViewPos;

        for (int i = 0; i < m_attrCellList.Count; i++ )
        {
            // Rows left over from a longer earlier list are hidden and sent back to the template
            // position.
            m_attrCellList[i].gameObject.SetActive(false);
            m_attrCellList[i].transform.localPosition = localPos;
        }

        

        List<CAttribChangeInfoData> newList = new List<CAttribChangeInfoData>();
        CAttribUnitData attrdata = new CAttribUnitData().InitBytAttribID(m_selectMountConfig.nGlobalAttrID);
        newList = CAttribData.CompAttribData(new CAttribUnitData(), attrdata);

        // With no entries, both the attribute list and its title are hidden.
        Utils.SetActiveSafety(m_attrScrollView.gameObject, newList.Count > 0);
        Utils.SetActiveSafety(m_attrTitle,newList.Count > 0);
        for (int i = 0; i < newList.Count; i++)
        {
            MountAttrCell cell = GetAttrCell();
            if (cell != null)
            {
                cell.gameObject.SetActive(true);
                cell.SetData(newList[i]);
                int row = i / ATTR_PER_COUNT;
                int col = i % ATTR_PER_COUNT;
                cell.transform.localPosition = new Vector3(itemLocalPosx + col * ATTR_CELL_SPACEING_X, itemLocalPosy - row * ATTR_CELL_SPACEING_Y, itemLocalPosz);
                if (col == 2)
                {
                    itemLocalPosx = (int)localPos.x;
                }
            }
        }

    }

    /// <summary>
    /// Hands out the pooled row at m_nowIndexAttr, or clones the template and adds it to the pool
    /// when the pool is used up. The pool therefore grows to the largest number of attributes shown
    /// so far.
    /// </summary>
    MountAttrCell GetAttrCell()
    {
        MountAttrCell cell;
        if (m_attrCellList.Count > m_nowIndexAttr)
        {
            cell = m_attrCellList[m_nowIndexAttr];
        }
        else
        {
            cell = NGUITools.AddChild(m_attrScrollView.gameObject, m_attrCell).GetComponent<MountAttrCell>();
            m_attrCellList.Add(cell);
        }
        m_nowIndexAttr++;
        return cell;
    }

    
}
