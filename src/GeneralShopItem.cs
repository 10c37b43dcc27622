/*
 * One general in the generals shop. SetChildData looks up the general's type and the shop item in
 * configuration and fills in the face, name, aptitude and profession icons. It then picks one of
 * three states from player data (owned, short of the required points, or buyable) and sets the
 * points progress bar in every state. A quality-based effect is applied last. The buy button
 * rechecks points and currency, then either opens the pay tips panel or fills shared CGlobalData
 * fields and opens the common purchase panel; clicking elsewhere on the item jumps to the
 * general's detail panel.
 */
using UnityEngine;

/// <summary>
//======================================
// 武将商店Item
//======================================
/// </summary>

public class GeneralShopItem : MonoBehaviour
{
    /// <summary>
    /// Stored by SetChildData and read by the click handlers and SetEffect, so they act on the last
    /// data shown.
    /// </summary>
    private int m_nID;                                                              //<! ID
    private byte m_nShopType;                                                       //<! 商店类型
    private int m_nGeneralTypeID;                                                   //<! 武将TypeID
    private UITexture m_iconGeneralFace;                                            //<! 武将脸部
    private UILabel m_labelName;                                                    //<! 武将名称
    private UISprite m_spriteAptitude;                                              //<! 武将资质
    private UISprite m_spriteType;                                                  //<! 武将职业
    private GameObject m_goNotEnough;                                               //<! 未足够
    private GameObject m_goBuy;                                                     //<! 购买
    private GameObject m_goHave;                                                    //<! 已拥有
    private GameObject m_goEffect;                                                  //<! 特效
    private UILabel m_labelBuyPrice;                                                //<! 购买价格
    private UISlider m_sliderSoul;
    private UILabel m_labelNeedSoul;
    private GameObject m_goEffect1;                                                 //<! 武将特效1
    private GameObject m_goEffect2;                                                 //<! 武将特效2
    private GameObject m_goEffect3;                                                 //<! 武将特效3
    private GameObject m_goEffect4;                                                 //<! 武将特效4
    private GameObject m_goEffect5;                                                 //<! 武将特效5

    void Awake()
    {
        m_iconGeneralFace = transform.FindChild("GeneralFaceTexture").GetComponent<UITexture>();
        m_labelName = transform.FindChild("RoleName/txtRoleName").GetComponent<UILabel>();
        m_goNotEnough = transform.FindChild("NotEngough").gameObject;
        m_goBuy = transform.FindChild("Buy").gameObject;
        m_goHave = transform.FindChild("Have").gameObject;
        m_goEffect = transform.FindChild("Effect").gameObject;
        m_labelBuyPrice = m_goBuy.transform.FindChild("PriceLabel").GetComponent<UILabel>();
        m_sliderSoul = m_goNotEnough.transform.FindChild("ActiveProgressBar").GetComponent<UISlider>();
        m_labelNeedSoul = m_sliderSoul.transform.FindChild("txtValue").GetComponent<UILabel>();
        m_spriteAptitude = transform.FindChild("AptitudeSprite").GetComponent<UISprite>();
        m_spriteType = transform.FindChild("type").GetComponent<UISprite>();
        // The five quality effects start hidden and are registered with NGUI as UI effects;
        // SetEffect turns on at most one of them.
        m_goEffect1 = m_goEffect.transform.FindChild("UI_XuanJiang_001").gameObject;
        m_goEffect1.SetActive(false);
        NGUITools.RegisterUIEffect(m_goEffect1);
        m_goEffect2 = m_goEffect.transform.FindChild("UI_XuanJiang_002").gameObject;
        m_goEffect2.SetActive(false);
        NGUITools.RegisterUIEffect(m_goEffect2);
        m_goEffect3 = m_goEffect.transform.FindChild("UI_XuanJiang_003").gameObject;
        m_goEffect3.SetActive(false);
        NGUITools.RegisterUIEffect(m_goEffect3);
        m_goEffect4 = m_goEffect.transform.FindChild("UI_XuanJiang_004").gameObject;
        m_goEffect4.SetActive(false);
        NGUITools.RegisterUIEffect(m_goEffect4);
        m_goEffect5 = m_goEffect.transform.FindChild("UI_XuanJiang_005").gameObject;
        m_goEffect5.SetActive(false);
        NGUITools.RegisterUIEffect(m_goEffect5);

        // A click on the whole item and a click on the buy button go to separate handlers.
        UIEventListener.Get(gameObject).onClick = OnClickGeneral;
        UIEventListener.Get(m_goBuy).onClick = OnClickBuyGeneral;
    }

    public void SetChildData(int nID, byte nShopType, int nGeneralTypeID)
    {       
        // 武将类型配置
        CRoleTypeUnitConfig pRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(nGeneralTypeID);
        // A missing role or shop config clears the item. The stored IDs are assigned only after
        // both lookups succeed, so any earlier values remain.
        if (pRoleTypeUnitConfig == null)
        {
            ClearItem();
            return;
        }

        // 商品配置
        CShopItemUnitConfig pShopItemUnitConfig = CConfig.ShopItem.GetShopItemByID(nID);
        if (pShopItemUnitConfig == null)
        {
            ClearItem();
            return;
        }

        m_nID = nID;
        m_nShopType = nShopType;
        m_nGeneralTypeID = nGeneralTypeID;

        m_iconGeneralFace.gameObject.SetActive(true);
        // The face is loaded by the role's look ID from the type config.
        CResManager.singleton.LoadRoleFaceListUIRes(m_iconGeneralFace, pRoleTypeUnitConfig.nLookFace, string.Empty, false, false);

        m_spriteAptitude.spriteName = Utils.GetRoleAptitudeImageName(nGeneralTypeID);
        // The profession sprite name is built from a fixed prefix plus the profession type number.
        m_spriteType.spriteName = "pIcon"+ pRoleTypeUnitConfig.nProfressType;

        // MakePixelPerfect resizes the sprite to its source size and can change its scale, so the
        // prefab scale is saved and restored around it.
        Vector3 vecScale = m_spriteAptitude.transform.localScale;
        m_spriteAptitude.MakePixelPerfect();
        m_spriteAptitude.transform.localScale = vecScale;

        // 现有武将.
        CRoleUnitData pRole = CData.role.GetRoleByTypeID(nGeneralTypeID);

        // Ownership wins over points: an owned general shows the owned state even when points are
        // short. Otherwise, enough points make it buyable.
        int nBtnType = 0;   // 0:特使不足.1:已拥有.2:可以购买.
        if (pRole != null)
        {
            nBtnType = 1;
        }
        else if (CData.playerInfo.nGeneralsPoint >= pShopItemUnitConfig.nShopLev)
        {
            nBtnType = 2;
        }
        // Progress bar ratio: 30 points toward 120 gives 0.25, with text from the common_process
        // string. At or above the requirement the bar is full and the text uses the other color
        // tag.
        if (CData.playerInfo.nGeneralsPoint < pShopItemUnitConfig.nShopLev)
        {
            m_sliderSoul.value = (float)CData.playerInfo.nGeneralsPoint / (float)pShopItemUnitConfig.nShopLev;
            m_labelNeedSoul.text = "[ffd97d]" + CConfig.CString.FormatStr("common_process", CData.playerInfo.nGeneralsPoint, pShopItemUnitConfig.nShopLev);
        }
        else
        {
            m_sliderSoul.value = 1;
            m_labelNeedSoul.text = "[a2ff00]" + CConfig.CString.FormatStr("common_process", CData.playerInfo.nGeneralsPoint, pShopItemUnitConfig.nShopLev);
        }

        if (nBtnType == 0)
        {
            m_labelName.text = "[e7e7e7]" + pRoleTypeUnitConfig.strName;
            m_goNotEnough.SetActive(true);
            m_goBuy.SetActive(false);
            m_goHave.SetActive(false);
        }
        else if (nBtnType == 1)
        {
            m_labelName.text = "[e7e7e7]" + pRoleTypeUnitConfig.strName;
            m_goNotEnough.SetActive(false);
            m_goBuy.SetActive(false);
            m_goHave.SetActive(true);
        }
        else if (nBtnType == 2)
        {
            // The buyable state shows both the full progress bar and the buy button with its
            // price.
            m_labelName.text = "[e7e7e7]" + pRoleTypeUnitConfig.strName;
            m_goNotEnough.SetActive(true);
            m_goBuy.SetActive(true);
            m_goHave.SetActive(false);
            m_labelBuyPrice.text = pShopItemUnitConfig.nEMoney.ToString();
        }
        else
        {
            ClearItem();
        }
        SetEffect();
    }

    private void OnClickBuyGeneral(GameObject go)
    {
        // Looked up again at click time, because the player's points and currency may have changed
        // since SetChildData.
        CShopItemUnitConfig pConfig = CConfig.ShopItem.GetShopItemByID(m_nID);
        if (pConfig == null)
        {
            return;
        }
        // The name in the confirmation comes from the base type of the shop item's item type.
        CRoleTypeUnitConfig pRoleTypeUnitConfig = CConfig.RoleType.GetRoleBaseTypeByID(pConfig.nItemTypeID);
        if (pRoleTypeUnitConfig == null)
        {
            return;
        }
        // Short of points, the click does nothing.
        if (CData.playerInfo.nGeneralsPoint < pConfig.nShopLev)
        {
            return;
        }
        // Too little currency opens the pay tips panel instead of the confirmation.
        if (CData.playerInfo.nEMoney < pConfig.nEMoney)
        {
            CUIPanelContral.ShowPayTipsPanel(string.Empty);
        }
        else
        {
            // The shared purchase fields are written before the panel is opened. The parameter
            // list is cleared and then given the shop type and item ID, in that order.
            CGlobalData.nCommonNormalBuyPanelType = 1;
            CGlobalData.strCommonNormalBuyTitle = CConfig.CString.FormatStr("general_shop_normal_buy_title");
            CGlobalData.strCommonNormalBuyContent = CConfig.CString.FormatStr("general_shop_normal_buy_content", pConfig.nEMoney, CStringUtils.GetRoleName(pRoleTypeUnitConfig.nID, 2, 0));
            CGlobalData.vecCommonNormalBuySpritePos = new Vector3(-70, 55, 0);
            CGlobalData.listCommonNormalBuyMessageParamData.Clear();
            CGlobalData.listCommonNormalBuyMessageParamData.Add((int)m_nShopType);
            CGlobalData.listCommonNormalBuyMessageParamData.Add(m_nID);
            CUIPanelContral.ShowCommonNormalBuyPanel();
        }
    }

    /// <summary>
    /// Hides everything the item shows, including the effect container; the stored IDs are not
    /// reset.
    /// </summary>
    private void ClearItem()
    {
        m_iconGeneralFace.gameObject.SetActive(false);
        m_labelName.text = string.Empty;
        m_goNotEnough.SetActive(false);
        m_goBuy.SetActive(false);
        m_goHave.SetActive(false);
        m_goEffect.SetActive(false);
    }

    public void SetEffect()
    {
        // Uses the stored type ID, so the effect matches the last successful SetChildData.
        CRoleTypeUnitConfig pRoleTypeUnitConfig = CConfig.RoleType.GetRoleTypeByID(m_nGeneralTypeID);
        if (pRoleTypeUnitConfig != null)
        {
            m_goEffect.SetActive(true);
            // Qualities 1 to 5 each turn on exactly one effect and turn the other four off; any
            // other quality, or a missing config, hides the whole container.
            if (pRoleTypeUnitConfig.nQuality == 1)
            {
                m_goEffect1.SetActive(true);
                m_goEffect2.SetActive(false);
                m_goEffect3.SetActive(false);
                m_goEffect4.SetActive(false);
                m_goEffect5.SetActive(false);
            }
            else if (pRoleTypeUnitConfig.nQuality == 2)
            {
                m_goEffect1.SetActive(false);
                m_goEffect2.SetActive(true);
                m_goEffect3.SetActive(false);
                m_goEffect4.SetActive(false);
                m_goEffect5.SetActive(false);
            }
            else if (pRoleTypeUnitConfig.nQuality == 3)
            {
                m_goEffect1.SetActive(false);
                m_goEffect2.SetActive(false);
                m_goEffect3.SetActive(true);
                m_goEffect4.SetActive(false);
                m_goEffect5.SetActive(false);
            }
            else if (pRoleTypeUnitConfig.nQuality == 4)
            {
                m_goEffect1.SetActive(false);
                m_goEffect2.SetActive(false);
                m_goEffect3.SetActive(false);
                m_goEffect4.SetActive(true);
                m_goEffect5.SetActive(false);
            }
            else if (pRoleTypeUnitConfig.nQuality == 5)
            {
                m_goEffect1.SetActive(false);
                m_goEffect2.SetActive(false);
                m_goEffect3.SetActive(false);
                m_goEffect4.SetActive(false);
                m_goEffect5.SetActive(true);
            }
            else
            {
                m_goEffect.SetActive(false);
            }
        }
        else
        {
            m_goEffect.SetActive(false);
        }
    }

    public void UpdateEffect(bool bShow)
    {
        // Toggles only the container; the quality effect active inside it stays as SetEffect left
        // it.
        m_goEffect.SetActive(bShow);
    }

    private void OnClickGeneral(GameObject go)
    {
        // Opens the detail panel with the stored type ID, which is 0 before any successful
        // SetChildData.
        Utils.JumpPanel(EUIPanelID.UIPanel_RoleInfoDetail, m_nGeneralTypeID);
    }
}
