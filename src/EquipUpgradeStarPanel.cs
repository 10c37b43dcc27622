/*
 * Drives the panel for raising or lowering the star level of the currently selected item. Awake
 * binds all widgets once and subscribes to game-world events, and every event handler funnels into
 * UpdateUI. UpdateUI re-reads the item through CGlobalData.nowSelectItemID and redraws the stars,
 * strength text, attribute deltas, material slots and fate text. The attribute list reuses a pool
 * of cloned rows, placed by ResetAttribList and then GetCell in that order. Upgrade clicks rely on
 * the material slots that UpdateUI last filled, and the background mask only closes the panel
 * after a one-second delay following load.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipUpgradeStarPanel : MonoBehaviour
{
    GameObject m_goMask = null;
    ItemIconObject m_itemIcon = null;
    List<UISprite> m_starList = new List<UISprite>();
    UILabel m_labelStrengthLevel = null;
    UIScrollView m_scAttribList = null;
    GameObject m_goAttribCell = null;
    GameObject m_goEffectEquipUpgradeStar = null;
    GameObject m_goFateLayer = null;
    GameObject m_goMaxTip = null;
    UILabel m_labelFate = null;
    ExButton m_btnDownStar = null;

    GameObject m_goMetails = null;
    List<UIMetailItemObject> m_metails = new List<UIMetailItemObject>();
    UILabel m_labelUpgradeTip = null;
    ExButton m_btnUpgrade = null;
    ExButton m_btnArtifacyUpgrade = null;

    /// <summary>
    /// Design-time positions captured in CreateUI, so UpdateUI can put the widgets back after
    /// moving them for non-fate or max-star items.
    /// </summary>
    Vector3 m_posMetails = Vector3.zero;
    Vector3 m_posDownStarBase = Vector3.zero;

    List<UIAttribLineCell> m_attList = new List<UIAttribLineCell>();
    /// <summary>
    /// Row-pool cursor state: nowIndex is the next pooled row to hand out, xNow/yNow is the
    /// position for it, and nHeight is the vertical step between rows.
    /// </summary>
    int nowIndex = 0;
    int xNow = 0;
    int yNow = 0;
    int nHeight = 24;
    /// <summary>
    /// Stays false until OnDisplayDefaultDone runs, which stops a mask click from closing the panel
    /// right after it opens.
    /// </summary>
    bool m_bAllowClickMask = false;

    void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("itemUpgradeStarSuccess", OnEquaipUpgradeStarSuccess);
        EventDispatcher.GameWorld.Regist("itemDownStarSuccess", OnEquaipDownStarSuccess);
        // The shop purchase and item list sync events both map to OnShopBuySuccess, which only
        // redraws the panel.
        EventDispatcher.GameWorld.Regist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.Regist("itemListSync", OnShopBuySuccess);
    }

    void OnDestroy()
    {
        // Mirrors the five registrations made in Awake.
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("itemUpgradeStarSuccess", OnEquaipUpgradeStarSuccess);
        EventDispatcher.GameWorld.UnRegist("itemDownStarSuccess", OnEquaipDownStarSuccess);
        EventDispatcher.GameWorld.UnRegist("BuyShopItem", OnShopBuySuccess);
        EventDispatcher.GameWorld.UnRegist("itemListSync", OnShopBuySuccess);
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        // The handler gets this event for any panel ID and ignores every ID except this panel's.
        int panelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (panelID == (int)CPanelConfig.ID.UI_Equip_UpgradeStar)
        {
            // Hides any upgrade effect left over from an earlier opening before the redraw.
            if (m_goEffectEquipUpgradeStar != null)
            {
                m_goEffectEquipUpgradeStar.SetActive(false);
            }
            UpdateUI();

            StartDelayByClose();
        }
        return null;
    }

    void StartDelayByClose()
    {
        m_bAllowClickMask = false;
        // CancelInvoke drops every pending Invoke on this behaviour, so reopening restarts the
        // one-second wait and an older timer cannot unlock the mask early.
        base.CancelInvoke();
        base.Invoke("OnDisplayDefaultDone", 1f);
    }

    /// <summary>
    /// 该接口执行表示可以关闭界面了
    /// </summary>
    void OnDisplayDefaultDone()
    {
        m_bAllowClickMask = true;
    }

    object OnEquaipUpgradeStarSuccess(params object[] objs)
    {
        //播放一次动画
        m_goEffectEquipUpgradeStar.SetActive(false);
        // Deactivating first makes the activation restart the effect, even if it was still active
        // after a previous success.
        m_goEffectEquipUpgradeStar.SetActive(true);

        UpdateUI();
        return null;
    }

    object OnEquaipDownStarSuccess(params object[] objs)
    {
        CItemUnitData item = EventDispatcher.GetParamValue<CItemUnitData>(0, objs);
        if (item != null)
        {
            // Looks up the step above the item's current star, which is the step just removed if
            // the item data already holds the lower star, and shows that step's materials with the
            // success text. With no config the award panel is skipped, but the panel is still
            // redrawn.
            CItemUpgradeStarUnitConfig cie = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(item.nItemTypeID, item.SaverRoleType, item.nStar + 1);
            if (cie != null)
            {
                List<AwardInfo> materials = cie.GetMaterials();

                string str = CConfig.CString.FormatStr(
                    "str_equip_down_star_success_tip",
                    item.GetItemName(true, -1, -1),
                    item.nStar);

                CUIPanelContral.ShowAwardPanelByCustom(materials, str);
            }
        }

        UpdateUI();
        return null;
    }

    object OnShopBuySuccess(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {
        // Everything is re-read from the selected item ID on every call. If the item is not found,
        // nothing on the panel changes.
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            // Fate-slot items show the fate layer and the down-star button at their design
            // positions. Other items hide both and move the materials block to the origin.
            if (item.nPosition == (int)CItem.GoodsSlot.SLOT_FATE)
            {
                m_goFateLayer.SetActive(true);
                m_btnDownStar.gameObject.SetActive(true);
                m_btnDownStar.transform.localPosition = m_posDownStarBase;
                m_goMetails.transform.localPosition = m_posMetails;
            }
            else
            {
                m_goFateLayer.SetActive(false);
                m_btnDownStar.gameObject.SetActive(false);
                m_goMetails.transform.localPosition = new Vector3(0, 0, 0);
            }
            //UI item
            m_itemIcon.SetData(item.nItemTypeID, item.nItemID, 0);

            //star
            for (int i = 0; i < m_starList.Count; i++)
            {
                // Example: with nStar 3, the first three star sprites get "xx" and the rest get
                // "xx2".
                m_starList[i].spriteName = i < item.nStar ? "xx" : "xx2";
            }

            //strength
            m_labelStrengthLevel.text = CConfig.CString.FormatStr(
                "str_equip_strength_level",
                item.nStrengthLev,
                item.GetMaxStrengthLevel());


            //attrbList
            List<CAttribChangeInfoData> attribList = new List<CAttribChangeInfoData>();
            CAttribUnitData attrbunitNow = CAttribData.GetEquipAttribData(item);

            // A config for nStar + 1 means another star is available. A null result is handled as
            // max star.
            CItemUpgradeStarUnitConfig upgradeInfo = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(item.nItemTypeID, item.SaverRoleType, item.nStar + 1);
            if (upgradeInfo != null)
            {
                m_goMetails.SetActive(true);
                // The deltas come from computing the item's attributes as if its star were one
                // higher, with quality, strength and breakthrough levels unchanged.
                CAttribUnitData attrbunitNext = CAttribData.GetEquipAttribData(item, item.nQuality, item.nStar + 1, item.nStrengthLev, item.nBreakThroughLev);
                attribList = CAttribData.CompAttribData(attrbunitNow, attrbunitNext,false);

                //show metail
                m_goMaxTip.SetActive(false);
                if (item.nPosition == (int)CItem.GoodsSlot.SLOT_FATE)
                {
                    m_btnArtifacyUpgrade.gameObject.SetActive(true);
                    m_btnUpgrade.gameObject.SetActive(false);
                }
                else
                {
                    m_btnArtifacyUpgrade.gameObject.SetActive(false);
                    m_btnUpgrade.gameObject.SetActive(true);
                }
                List<AwardInfo> metails = upgradeInfo.GetMaterials();
                // At most four slots are filled. Unused slots are hidden and cleared, so
                // OnBtnUpgradeClick skips them.
                for (int i = 0; i < m_metails.Count; i++)
                {
                    if (i < metails.Count)
                    {
                        m_metails[i].gameObject.SetActive(true);
                        m_metails[i].SetData(metails[i].awardTypeID, metails[i].awardValue);
                    }
                    else
                    {
                        m_metails[i].gameObject.SetActive(false);
                        m_metails[i].ClearData();
                    }
                }
            }
            else
            {
                m_goMetails.SetActive(false);
                // At max star the current attributes are compared against an empty set, and then
                // every change is zeroed, so the rows carry no change value.
                attribList = CAttribData.CompAttribData(attrbunitNow, new CAttribUnitData(), false);
                for (int i = 0; i < attribList.Count; i++)
                {
                    attribList[i].nDataChange = 0;
                }

                m_goMaxTip.SetActive(true);

                // This overrides the fate-slot branch above: at max star the fate layer is hidden
                // even for fate items, and the down-star button sits 35 units below its base
                // position.
                m_goFateLayer.SetActive(false);

                m_btnUpgrade.gameObject.SetActive(false);

                m_btnDownStar.transform.localPosition = m_posDownStarBase + new Vector3(0, -35, 0);
                m_btnArtifacyUpgrade.gameObject.SetActive(false);
            }
            //fate info
            CItemUpgradeStarUnitConfig fateConfig = CConfig.ItemUpgradeStar.GetFateConfig(item.nItemTypeID, item.SaverRoleType);
            // The fate text needs two lookups. If either the fate config or its compose entry is
            // missing, the generic upgrade tip is shown instead.
            if (fateConfig != null)
            {
                CRoleFateComposeUnitConfig cr = CConfig.RoleFateCompose.GetRoleEquipmentComoseByID(fateConfig.nFateID);
                if (cr != null)
                {
                    // The fate counts as active once the item's star reaches the config's star;
                    // for example, a fate needing 5 stars is active at 5 and above.
                    if (item.nStar >= fateConfig.nStar)
                    {
                        m_labelFate.text = CConfig.CString.FormatStr(
                            "str_equip_fate_active_tip", 
                            item.GetItemName(true, -1, -1),
                            cr.GetAttribDesc());
                    }
                    else
                    {
                        m_labelFate.text = CConfig.CString.FormatStr(
                            "str_equip_fate_not_active_tip",
                            item.GetItemName(true, -1, -1),
                            cr.GetAttribDesc());
                    }
                }
                else
                {
                    m_labelFate.text = CConfig.CString.GetStr("str_equip_upgrade_star_tip");
                }
            }
            else
            {
                m_labelFate.text = CConfig.CString.GetStr("str_equip_upgrade_star_tip");
            }

            //刷列表
            ResetAttribList();
            // ResetAttribList has hidden the scroll view and rewound the pool, so each GetCell
            // call here takes rows from the top. The view is shown again once all rows are placed.
            for (int i = 0; i < attribList.Count; i++)
            {
                UIAttribLineCell cell = GetCell();
                cell.SetData(attribList[i], string.Empty, "[5fd1ff]", true);
            }
            m_scAttribList.gameObject.SetActive(true);
        }
    }

    void CreateUI()
    {
        if (m_goMask == null)
        {
            // Each lookup is guarded by a null or empty check, so widgets are bound only once.
            // Every child path must exist, or the FindChild result is null and the access throws.
            m_goMask = transform.FindChild("BGPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_itemIcon == null)
        {
            m_itemIcon = transform.FindChild("MainPanel/UIItemIcon").GetComponent<ItemIconObject>();
        }

        if (m_labelStrengthLevel == null)
        {
            m_labelStrengthLevel = transform.FindChild("MainPanel/txtStrengthenLevel").GetComponent<UILabel>();
            m_labelStrengthLevel.text = string.Empty;
        }

        if (m_starList.Count == 0)
        {
            // Sprites are named Star_1 through Star_MAX_EQUIP_STAR_LEVEL, so list index i matches
            // star i + 1.
            for (int i = 1; i <= DefineConst.MAX_EQUIP_STAR_LEVEL; i++)
            {
                string strName = "MainPanel/StarList/Star_" + i;
                UISprite sprite = transform.FindChild(strName).GetComponent<UISprite>();
                sprite.spriteName = "xx2";
                m_starList.Add(sprite);
            }
        }

        if (m_scAttribList == null)
        {
            m_scAttribList = transform.FindChild("MainPanel/AttribInfo/AttScrollView").GetComponent<UIScrollView>();
        }

        if (m_goAttribCell == null)
        {
            m_goAttribCell = transform.FindChild("MainPanel/AttribInfo/AttScrollView/attribCell").gameObject;
            // The template row stays hidden; only the clones made in GetCell are shown.
            m_goAttribCell.SetActive(false);
        }

        if (m_goMaxTip == null)
        {
            m_goMaxTip = transform.FindChild("MainPanel/txtTip").gameObject;
            m_goMaxTip.SetActive(false);
        }

        if (m_goEffectEquipUpgradeStar == null)
        {
            m_goEffectEquipUpgradeStar = transform.FindChild("EffectPanel/UI_XingJiTiSheng").gameObject;
            m_goEffectEquipUpgradeStar.SetActive(false);
        }

        if (m_goFateLayer == null)
        {
            m_goFateLayer = transform.FindChild("MainPanel/ActiveInfo").gameObject;
            m_goFateLayer.gameObject.SetActive(false);
        }

        if (m_labelFate == null)
        {
            m_labelFate = transform.FindChild("MainPanel/ActiveInfo/txtFateInfo").GetComponent<UILabel>();
            m_labelFate.text = string.Empty;
        }

        if (m_btnDownStar == null)
        {
            m_btnDownStar = transform.FindChild("MainPanel/btnDownStar").GetComponent<ExButton>();
            m_btnDownStar.onClick.Add(new EventDelegate(OnBtnEquipDownStarClick));
            m_btnDownStar.gameObject.SetActive(false);
            // The base position is captured here, before UpdateUI ever moves the button.
            m_posDownStarBase = m_btnDownStar.transform.localPosition;
        }

        if (m_goMetails == null)
        {
            m_goMetails = transform.FindChild("MainPanel/ExendInfo").gameObject;
            m_goMetails.gameObject.SetActive(false);
            m_posMetails = m_goMetails.transform.localPosition;
        }

        if (m_metails.Count == 0)
        {
            // Exactly four material slots are bound, which caps how many materials UpdateUI can
            // display.
            for (int i = 1; i <= 4; i++)
            {
                string strName = "MainPanel/ExendInfo/ItemList/UIMetailItem_" + i;
                UIMetailItemObject sprite = transform.FindChild(strName).GetComponent<UIMetailItemObject>();
                sprite.isShowDrop = true;
                sprite.isCheckVipShopModel = true;
                m_metails.Add(sprite);
            }
        }
        
        if (m_btnUpgrade == null)
        {
            m_btnUpgrade = transform.FindChild("MainPanel/ExendInfo/btnUpgrade").GetComponent<ExButton>();
            m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
            m_btnUpgrade.gameObject.SetActive(false);
        }

        if (m_btnArtifacyUpgrade == null)
        {
            m_btnArtifacyUpgrade = transform.FindChild("MainPanel/ExendInfo/btnArtifacyUpgrade").GetComponent<ExButton>();
            // Both upgrade buttons share one handler, which itself branches on the item's slot.
            m_btnArtifacyUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
            m_btnArtifacyUpgrade.gameObject.SetActive(false);
        }

        if (m_labelUpgradeTip == null)
        {
            m_labelUpgradeTip = transform.FindChild("MainPanel/ExendInfo/txtUpgradeTip").GetComponent<UILabel>();
            m_labelUpgradeTip.text = string.Empty;
        }
    }

    void OnClickMaskEvent(GameObject go)
    {
        // Clicks are ignored until the one-second delay started on load has passed.
        if (m_bAllowClickMask == false)
        {
            return;
        }
        CUIManager.singleton.PopUIPanel(gameObject);
    }

    void OnBtnUpgradeClick()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            CItemUpgradeStarUnitConfig upgradeInfo = null;
            // Fate-slot items and normal items are gated by different function-open checks. A
            // closed function shows its unlock tip and stops here.
            if (item.nPosition == (int)CItem.GoodsSlot.SLOT_FATE)
            {
                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_ARTIFACY_UPGRADE_STAR))
                {
                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_ARTIFACY_UPGRADE_STAR);
                    return;
                }
                upgradeInfo = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(item.nItemTypeID, item.SaverRoleType, item.nStar + 1);
            }
            else
            {
                if (!CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR))
                {
                    CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_EQUIP_UPGRADE_STAR);
                    return;
                }
                // Normal items look up the config with role type 0, while fate items use the
                // item's SaverRoleType.
                upgradeInfo = CConfig.ItemUpgradeStar.GetItemUpgradeStarConfig(item.nItemTypeID, 0, item.nStar + 1);
            }
            
            if (upgradeInfo != null)
            {
                bool bMetailEnough = true;
                // Only active slots are checked, so hidden slots never block the upgrade, and with
                // no materials at all the request is sent. The check relies on the slots filled by
                // the last UpdateUI.
                for (int i = 0; i < m_metails.Count; i++)
                {
                    if (m_metails[i].gameObject.activeSelf && !m_metails[i].isSuccess)
                    {
                        bMetailEnough = false;
                        break;
                    }
                }

                if (bMetailEnough)
                {
                    CData.item.UpgradeStarItem(CGlobalData.nowSelectRoleID, item.nItemID);
                }
                else
                {
                    CUIPanelContral.ShowTipByKey("itemNotEnough");
                }
            }
        }
    }

    void OnBtnEquipDownStarClick()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.nowSelectItemID);
        if (item != null)
        {
            if (item.nStar < 1) //1级仍然可以使用降星，产出物品1.0
            {
                CUIPanelContral.ShowTipByKey("tips_equip_down_start_fail");
                return;
            }

            // The confirmation opens in a separate panel. This panel redraws on the
            // itemDownStarSuccess event registered in Awake.
            CUIPanelContral.ShowEquipDownStarPanel(CGlobalData.nowSelectItemID);
        }
    }

    void ResetAttribList()
    {
        // Rows start at the template's position. Every pooled row is cleared, hidden and moved
        // back there, so stale rows from a longer previous list do not stay visible.
        Vector3 v3 = m_goAttribCell.transform.localPosition;
        xNow = (int)v3.x;
        yNow = (int)v3.y;
        nowIndex = 0;
        m_scAttribList.ResetPosition();
        m_scAttribList.gameObject.SetActive(false);

        for (int i = 0; i < m_attList.Count; i++)
        {
            m_attList[i].SetData(null, string.Empty, string.Empty, true);
            m_attList[i].gameObject.SetActive(false);
            m_attList[i].transform.localPosition = v3;
        }
    }

    UIAttribLineCell GetCell()
    {
        UIAttribLineCell cell = null;
        // Reuses the pooled row at the cursor when one exists, or else clones the template under
        // the scroll view and adds it to the pool. The cursor advances in both cases.
        if (m_attList.Count > nowIndex)
        {
            cell = m_attList[nowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(m_scAttribList.gameObject, m_goAttribCell).GetComponent<UIAttribLineCell>();
            m_attList.Add(cell);
        }
        nowIndex++;
        if (cell != null)
        {
            // Rows stack downward by nHeight; for example, with a template y of 100, three rows
            // land at 100, 76 and 52.
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            yNow -= nHeight;
        }
        return cell;
    }
}
