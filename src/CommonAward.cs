/*
 * Configures a reward slot to show one of three looks, picked from the config ID and value passed
 * to InitAward: a plain item icon, a treasure icon on its own background, or a hero icon with a
 * row of stars. Awake and InitAward both call CreateUI and InitStarPos, and each of those runs its
 * setup only once, so the child lookups and star tables are ready whichever of the two runs first.
 * InitAward saves the ID and value. The click handlers, SetIconEffect and CheckExEffectDisplay
 * read these saved values later, so InitAward must run before them.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonAward : MonoBehaviour
{
    /// <summary>
    /// Root objects of the three looks. Each InitAward branch that runs turns on one of them and
    /// turns off the other two.
    /// </summary>
    private GameObject m_goItem;
    private GameObject m_goTreasure;
    private GameObject m_goHero;
    private GameObject m_goStar;

    /// <summary>
    /// The treasure background sprite. The item, treasure and hero branches of InitAward each set
    /// it on or off explicitly.
    /// </summary>
    private UISprite m_spriteTreasureBG;
    private UITexture m_textureItem;
    private UITexture m_textureTreasure;
    private UILabel m_labTreasureNum;
    private UISprite m_spriteItemQuality;
    private UILabel m_labItemNum;
    private UILabel m_labelName;
    private ExDragButton m_exdragBtnTips;
    /// <summary>
    /// Holds the Star0 to Star6 children under Hero/Star. An entry stays unset when that child is
    /// missing.
    /// </summary>
    private GameObject[] m_listStar = new GameObject[7];
    /// <summary>
    /// Indexed by star count minus one. Each entry is the local position of the first star for that
    /// count, and InitPos fills it once.
    /// </summary>
    private List<Vector3> listStarInitVec = new List<Vector3>();
    /// <summary>
    /// Indexed the same way as listStarInitVec. Each entry is the x distance between neighbouring
    /// stars for that star count.
    /// </summary>
    private List<int> listStarXSapce = new List<int>();
    private ExButton m_roleBtn;
    private UIRoleIconObject m_heroIcon;
    //新增, 官职加成
    private GameObject m_goOffcerBouns;
    //新增, 装备品质框
    private UISprite m_sprTreasureQuality;

    /// <summary>
    /// The config ID from the last InitAward call. The tips click, SetIconEffect and
    /// CheckExEffectDisplay all read it.
    /// </summary>
    private int m_saveItemTypeID;
    /// <summary>
    /// The value from the last InitAward call. For hero rewards this is the role type ID that the
    /// panel jumps pass on.
    /// </summary>
    private int m_saveItemExData;
    private bool m_bEnableGenralsViewJump;
    /// <summary>
    /// Star count of the last hero reward. It is set only when the role config is found.
    /// </summary>
    private int m_roleStar;

    /// <summary>
    /// Optional glow child UI_WuPingGuangXiao. CreateUI hides it, and only CheckExEffectDisplay
    /// turns it back on.
    /// </summary>
    private GameObject m_goExEffect = null;

    /// <summary>
    /// Stays true until CreateUI has run once. Awake and InitAward both test it, so the child
    /// lookups happen a single time.
    /// </summary>
    bool m_bCreateUI = true;

    void Awake()
    {
        // Must run before UpdateRoleStar, because it reads these lists.
        InitStarPos();

        if (m_bCreateUI)
        {
            CreateUI();
        }

        // This must come after CreateUI, because CreateUI is what looks up m_exdragBtnTips.
        Utils.UIOnClick(m_exdragBtnTips.gameObject, OnClickShowCommonAwardTips, true);

    }

    void OnDestroy()
    {

    }

    /// <summary>
    /// Finds every child widget by its path under this object. It then hides the item root, the
    /// hero icon, the treasure background, the star row and the glow, so nothing shows until
    /// InitAward picks a look.
    /// </summary>
    void CreateUI()
    {
        Utils.AttachGameObjectByPath(ref m_goItem, transform, "Item");
        Utils.AttachGameObjectByPath(ref m_goTreasure, transform, "Treasure");
        Utils.AttachGameObjectByPath(ref m_goHero, transform, "Hero");
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_heroIcon, transform, "Hero");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteTreasureBG, transform, "Treasure");
        Utils.AttachComponentByPath<UITexture>(ref m_textureItem, transform, "Item/IconTexture");
        Utils.AttachComponentByPath<UITexture>(ref m_textureTreasure, transform, "Treasure/IconTexture");
        Utils.AttachComponentByPath<UISprite>(ref m_spriteItemQuality, transform, "Item/QualitySprite");
        Utils.AttachComponentByPath<UILabel>(ref m_labItemNum, transform, "Item/NumLabel", false);
        Utils.AttachComponentByPath<UILabel>(ref m_labTreasureNum, transform, "Treasure/NumLabel");
        Utils.AttachComponentByPath<ExDragButton>(ref m_exdragBtnTips, transform, null);
        Utils.AttachComponentByPath<UISprite>(ref m_sprTreasureQuality, transform, "Treasure/sprQuality", false);

        Utils.AttachGameObjectByPath(ref m_goOffcerBouns, transform, "label_officer_bouns", false);

        Utils.AttachComponentByPath<UILabel>(ref m_labelName, transform, "NameLabel", false);

        // The prefab must have a Hero child here. Only the ExButton on that child is optional.
        // When the button exists, a click on it runs OnRoleBtn.
        m_roleBtn = transform.FindChild("Hero").GetComponent<ExButton>();
        if (null != m_roleBtn)
        {
            m_roleBtn.onClick.Add(new EventDelegate(OnRoleBtn));
        }

        // The star container starts hidden. UpdateRoleStar shows it again for heroes that have
        // stars.
        if (Utils.AttachGameObjectByPath(ref m_goStar, transform, "Hero/Star", false))
        {
            m_goStar.SetActive(false);
        }

        if (null != m_goStar)
        {
            // There are seven star slots, matching the seven layout entries that InitStarPos adds.
            for (int i = 0; i < 7; i++ )
            {
                if (Utils.AttachGameObjectByPath(ref m_listStar[i], m_goStar.transform, "Star" + i, false))
                {
                    m_listStar[i].SetActive(false);
                }
            }
        }

        Utils.SetActiveSafety(m_goItem, false);
        Utils.SetActiveSafety(m_heroIcon, false);
        Utils.SetActiveSafety(m_spriteTreasureBG, false);

        // The glow is registered as a UI effect and then hidden until CheckExEffectDisplay decides
        // to show it.
        Transform tfmExEffect = transform.FindChild("UI_WuPingGuangXiao");
        if(tfmExEffect != null)
        {
            NGUITools.RegisterUIEffect(tfmExEffect.gameObject);
            m_goExEffect = tfmExEffect.gameObject;
            m_goExEffect.SetActive(false);
        }

        // Clearing this flag stops later Awake or InitAward calls from repeating the lookups.
        m_bCreateUI = false;
    }

    /// <summary>
    /// Fills two parallel tables with seven entries each, one entry per star count from 1 to 7. The
    /// early return stops a second call from appending duplicates. Example: with 3 stars the code
    /// uses entry 2 (x -19, step 19), so the stars sit at x = -19, 0 and 19.
    /// </summary>
    void InitStarPos()
    {
        if (listStarInitVec.Count > 0)
        {
            return;
        }

        listStarInitVec.Add(new Vector3(0.0f, -8.0f, 0.0f));
        listStarXSapce.Add(0);

        listStarInitVec.Add(new Vector3(-9.0f, -8.0f, 0.0f));
        listStarXSapce.Add(18);

        listStarInitVec.Add(new Vector3(-19.0f, -8.0f, 0.0f));
        listStarXSapce.Add(19);

        listStarInitVec.Add(new Vector3(-28.0f, -8.0f, 0.0f));
        listStarXSapce.Add(19);

        listStarInitVec.Add(new Vector3(-33.0f, -8.0f, 0.0f));
        listStarXSapce.Add(17);

        listStarInitVec.Add(new Vector3(-35.0f, -8.0f, 0.0f));
        listStarXSapce.Add(14);

        listStarInitVec.Add(new Vector3(-32.0f, -8.0f, 0.0f));
        listStarXSapce.Add(11);
    }

    /// <summary>
    /// Shows the first m_roleStar stars in the layout for that count and hides the rest. A count of
    /// zero or less hides the whole container. A count above 7 leaves the container visible but
    /// hides every star.
    /// </summary>
    void UpdateRoleStar()
    {
        if (null != m_goStar)
        {
            if (m_roleStar <= 0)
            {
                m_goStar.SetActive(false);
            }
            else
            {
                m_goStar.SetActive(true);

                // Only counts from 1 to 7 have a layout entry.
                if (m_roleStar - 1 >= 0 && m_roleStar - 1 < listStarInitVec.Count)
                {
                    for (int i = 0; i < 7; i++ )
                    {
                        if (i < m_roleStar)
                        {
                            m_listStar[i].SetActive(true);

                            // Each star's x is the first-star x plus the step times its index.
                            // Example: with 2 stars, x = -9 + 18 × 0 = -9 and -9 + 18 × 1 = 9. The
                            // y and z come straight from the table.
                            m_listStar[i].transform.localPosition = new Vector3(listStarInitVec[m_roleStar-1].x + listStarXSapce[m_roleStar-1] * i, listStarInitVec[m_roleStar-1].y, listStarInitVec[m_roleStar-1].z);
                        }
                        else
                        {
                            m_listStar[i].SetActive(false);
                        }
                    }
                }
                else
                {
                    for (int i = 0; i < 7; i++)
                    {
                        m_listStar[i].SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 初始化奖励项的内容
    /// </summary>
    /// <param name="iCfgID"> 配置ID: 7-武将; 大于100000为物品配置ID; 其它为特殊资源 </param>
    /// <param name="iCfgValue"> iCfgValue含义与iCfgID相关，若iCfgID为武将,则为武将类型ID;其它为数量</param>
    public void InitAward(int iCfgID, int iCfgValue, bool bEnableGenralsViewJump = false, bool bShowOfficerBouns = false, bool bPriorityFlag = false)
    {
        // The lookups run here too, so the widgets are usable even if Awake has not run yet.
        if (m_bCreateUI)
        {
            CreateUI();
        }

        // InitStarPos has its own early return, so calling it again is harmless.
        InitStarPos();

        // On an object's first activation this also runs Awake, which registers the tips click
        // handler.
        gameObject.SetActive(true);

        // These values are saved for the click handlers and the effect methods, which run after
        // this call.
        m_saveItemTypeID = iCfgID;
        m_saveItemExData = iCfgValue;
        m_bEnableGenralsViewJump = bEnableGenralsViewJump;

        // The name stays empty when no branch sets it. In that case the name label is cleared at
        // the end of the method.
        string strSpecialName = string.Empty;
        //点击奖励项弹出提示
        if (iCfgID == 1
            || iCfgID == 2
            || iCfgID == 3
            || iCfgID == 4
            || iCfgID == 5
            || iCfgID == 6
            || iCfgID == 8
            || iCfgID == 9
            || iCfgID == 10
            || iCfgID == 20
            || iCfgID == 11
            || iCfgID == 15
            || iCfgID == 16
            || iCfgID == 13
            || iCfgID == 19
            || iCfgID == 17
            || iCfgID == 18
            || iCfgID == 21
            || iCfgID == 22
            || (iCfgID >= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID && iCfgID <= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID)
            )
        {
            // Special resource and lucky-draw IDs use the item look. The icon is loaded by the
            // config ID itself, not by a config look face.
            m_goItem.SetActive(true);
            m_goTreasure.SetActive(false);
            m_goHero.SetActive(false);

            m_spriteTreasureBG.gameObject.SetActive(false);
            m_heroIcon.gameObject.SetActive(false);

            CResManager.singleton.LoadItemUIRes(m_textureItem, iCfgID, string.Empty, bPriorityFlag);
            // Lucky-draw IDs show no quality frame. Every other special resource gets the frame
            // for quality 0.
            if (iCfgID >= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MIN_ID && iCfgID <= CommonDefine.SPECIAL_TYPE_LUCK_DRAW_ITEM_MAX_ID)
            {
                m_spriteItemQuality.gameObject.SetActive(false);
            }
            else
            {
                m_spriteItemQuality.gameObject.SetActive(true);
                m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(0);
            }

            // A count of 1 or less hides the number, so a single reward shows only its icon.
            if (iCfgValue <= 1)
            {
                if (null != m_labItemNum)
                {
                    m_labItemNum.gameObject.SetActive(false);
                }
            }
            else
            {
                // A prefab without NumLabel shows no count.
                if (null != m_labItemNum)
                {
                    m_labItemNum.gameObject.SetActive(true);
                    m_labItemNum.text = Utils.NumberToString(iCfgValue);
                }
            }

            if (null != m_labelName)
            {
                // The name comes from the special item name keyed by the config ID.
                strSpecialName = Utils.FormatString("[e7e7e7]", CStringUtils.GetSpecialItemName(iCfgID));
            }
        }
        else if (iCfgID == 7)
        {
            // Hero reward. Here iCfgValue is the role type ID, not a count.
            m_goItem.SetActive(false);
            m_goTreasure.SetActive(false);
            m_goHero.SetActive(true);

            m_spriteTreasureBG.gameObject.SetActive(false);
            m_heroIcon.gameObject.SetActive(true);

            CRoleTypeUnitConfig roleTypeCfg = CConfig.RoleType.GetRoleTypeByID(iCfgValue);

            if (roleTypeCfg != null)
            {
                // The icon gets the role type, rank 0 and the quality from the role config.
                m_heroIcon.roleType = iCfgValue;
                m_heroIcon.roleRank = 0;
                m_heroIcon.roleQuality = roleTypeCfg.nQuality;

                m_roleStar = roleTypeCfg.RoleStar;

                if (null != m_labelName)
                {
                    strSpecialName = "[e7e7e7]" + roleTypeCfg.strName + "[-]";
                }
            }

            // This runs even when the role config is missing. It uses whatever value m_roleStar
            // holds at that point.
            UpdateRoleStar();
        }
        else if (iCfgID > CommonDefine.AWARD_TYPE_ITEM_BEGIN)
        {
            // IDs above AWARD_TYPE_ITEM_BEGIN are item configs. If no config matches, all widgets
            // keep their earlier state except the name label, which gets cleared.
            CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(iCfgID);
            if (null != itemCfg)
            {
                //奖励神器, 显示图标, 图标的底图品质框
                if (itemCfg.nPageType == (int)EItemType.TreasureDebris)
                {
                    // Treasure debris uses the item look. Its icon comes from the look face and
                    // its frame from the suit-adjusted quality, and it never shows a count.
                    m_goItem.SetActive(true);
                    m_goTreasure.SetActive(false);
                    m_goHero.SetActive(false);

                    m_spriteTreasureBG.gameObject.SetActive(false);
                    m_heroIcon.gameObject.SetActive(false);

                    CResManager.singleton.LoadItemUIRes(m_textureItem, itemCfg.nLookFace, string.Empty, bPriorityFlag);
                    //装备要通过模板格式化品质
                    int iQuality = Utils.GetItemQualityBySuit(itemCfg.nID, itemCfg.quality);
                    m_spriteItemQuality.gameObject.SetActive(true);
                    m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(iQuality);

                    if (null != m_labItemNum)
                    {
                        m_labItemNum.gameObject.SetActive(false);
                    }
                }
                //奖励神器碎片或神兵碎片, 显示碎片图标, 图标的底图选框
                else if (itemCfg.nPageType == (int)EItemType.Treasure || itemCfg.nPageType == (int)EItemType.SuitEquipIron)
                {
                    // Treasure and suit iron items use the treasure look. Each type gets its own
                    // background sprite.
                    m_goItem.SetActive(false);
                    m_goHero.SetActive(false);
                    m_goTreasure.SetActive(true);

                    if (itemCfg.nPageType == (int)EItemType.Treasure)
                    {
                        m_spriteTreasureBG.gameObject.SetActive(true);
                        m_spriteTreasureBG.spriteName = "zjd-2";
                    }
                    else if (itemCfg.nPageType == (int)EItemType.SuitEquipIron)
                    {
                        m_spriteTreasureBG.gameObject.SetActive(true);
                        m_spriteTreasureBG.spriteName = "zjd-1";
                    }

                    CResManager.singleton.LoadItemUIRes(m_textureTreasure, itemCfg.nLookFace, string.Empty, bPriorityFlag);

                    //显示神器或神兵质量图标
                    if (m_sprTreasureQuality != null)
                    {
                        // The quality frame is optional in the prefab and is keyed by nQuery.
                        m_sprTreasureQuality.spriteName = Utils.GetTreasureQualityBackground(itemCfg.nQuery);
                    }

                    // As in the item look, a count of 1 or less hides the number.
                    if (iCfgValue <= 1)
                    {
                        if (null != m_labTreasureNum)
                        {
                            m_labTreasureNum.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_labTreasureNum.gameObject.SetActive(true);
                        m_labTreasureNum.text = Utils.NumberToString(iCfgValue);

                    }
                }
                else
                {
                    // Every other item type uses the item look, with the suit-adjusted quality
                    // frame and a count when the value is above 1.
                    m_goItem.SetActive(true);
                    m_goTreasure.SetActive(false);
                    m_goHero.SetActive(false);

                    m_spriteTreasureBG.gameObject.SetActive(false);
                    m_heroIcon.gameObject.SetActive(false);

                    CResManager.singleton.LoadItemUIRes(m_textureItem, itemCfg.nLookFace, string.Empty, bPriorityFlag);

                    //兵书要通过模板格式化品质
                    int iQuality = Utils.GetItemQualityBySuit(itemCfg.nID, itemCfg.quality);

                    m_spriteItemQuality.gameObject.SetActive(true);
                    m_spriteItemQuality.spriteName = Utils.GetItemQualityBackground(iQuality);

                    if (iCfgValue <= 1)
                    {
                        if (null != m_labItemNum)
                        {
                            m_labItemNum.gameObject.SetActive(false);
                        }
                    }
                    else
                    {
                        m_labItemNum.gameObject.SetActive(true);
                        m_labItemNum.text = Utils.NumberToString(iCfgValue);
                    }
                }

                if (null != m_labelName)
                {
                    // Item rewards use the config's own colored name.
                    strSpecialName = itemCfg.GetColorName();
                }
            }
        }

        if (null != m_labelName)
        {
            // This runs for every branch, so a label from an earlier call never stays behind.
            m_labelName.text = strSpecialName;
        }

        if (null != m_exdragBtnTips)
        {
            // The tips button gets the config ID for every reward. Hero rewards turn tips off;
            // their click goes through the jump handlers instead.
            m_exdragBtnTips.SetTipsData(0, iCfgID, 1, false, true, 0, -1, 0);

            // 将领奖励, 不显示tips
            if (m_saveItemTypeID == 7)
            {
                m_exdragBtnTips.showTips = false;
            }
            else
            {
                m_exdragBtnTips.showTips = true;
            }

        }


        //新增, 官职属性加成
        if (null != m_goOffcerBouns)
        {
            // 当前玩家存在官职属性, 并且为可加成物品, 则显示tip
            if (bShowOfficerBouns &&
                CConfig.Officer.IsOfficerBounsItem(iCfgID) &&
                CData.cityInfo.HasOfficerBouns())
            {
                // The officer bonus mark shows only when all three hold: the caller asked for it,
                // the item is on the officer bonus list, and the player's city has an officer
                // bonus.
                m_goOffcerBouns.SetActive(true);
            }
            else
            {
                m_goOffcerBouns.SetActive(false);
            }
        }
    }

    
    
    /// <summary>
    /// Tips click handler. It jumps only for hero rewards, and only when the last InitAward call
    /// enabled the jump. All other clicks do nothing here.
    /// </summary>
    void OnClickShowCommonAwardTips(GameObject go)
    {
        if (m_bEnableGenralsViewJump && m_saveItemTypeID == 7)
        {
            Utils.JumpPanel(201, m_saveItemExData);
        }
    }

    /// <summary>
    /// Click handler for the Hero child's ExButton, bound in CreateUI. Unlike the tips handler, it
    /// does not check m_bEnableGenralsViewJump.
    /// </summary>
    void OnRoleBtn()
    {
        Utils.JumpPanel(201, m_saveItemExData);
    }

    /// <summary>
    /// 动态修改角色代表品质(当品质不是配置品质时)
    /// </summary>
    /// <param name="nQuality"></param>
    public void SetRoleDisplayQuality(int nQuality)
    {
        // Overrides the quality that InitAward took from the role config. A later InitAward call
        // sets it back from the config.
        m_heroIcon.roleQuality = nQuality;
    }


    public void SetIconEffect(int nEffectID, bool isSmallEffect=false)
    {
        // Reuses the UIItemEffect already on this object, or adds one on first use. The effect is
        // keyed by the saved config ID, so InitAward should run first.
        UIItemEffect iconEffectCom = GetComponent<UIItemEffect>();
        if (null == iconEffectCom)
        {
            iconEffectCom = gameObject.AddComponent<UIItemEffect>();
        }

        iconEffectCom.SetIconEffect(m_saveItemTypeID, nEffectID, isSmallEffect);
    }

    /// <summary>
    /// 设置, 比如列表里面的效果可以屏蔽掉
    /// </summary>
    /// <param name="bVisible"></param>
    public void SetEffectVisible(bool bVisible)
    {
        // Does nothing until SetIconEffect has added the component.
        UIItemEffect itemEffect = GetComponent<UIItemEffect>();
        if (null != itemEffect)
        {
            itemEffect.isVisible = bVisible;
        }
    }

    /// <summary>
    /// 设置UI镶图额外的光效
    /// </summary>
    public void CheckExEffectDisplay()
    {
        // Treats the saved config ID as an item type. If there is no matching config or no glow
        // child, the glow keeps its current state.
        CItemTypeUnitConfig itemCfg = CConfig.ItemType.GetItemTypeByID(m_saveItemTypeID);
        if(itemCfg != null && m_goExEffect != null)
        {
            //内特效
            if(!itemCfg.IsTreasure() && itemCfg.nQuery > 2)
            {
                // The glow is registered again each time before it is shown.
                NGUITools.RegisterUIEffect(m_goExEffect);
                Utils.SetActiveSafety(m_goExEffect, true);
            }
            else
            {
                Utils.SetActiveSafety(m_goExEffect, false);
            }
        }
    }
}
