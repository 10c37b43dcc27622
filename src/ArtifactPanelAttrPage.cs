/*
 * Drives the refine page of the artifact currently selected in CData.artifact. UpdateUI fetches
 * that artifact's config and data on every call. It then redraws the stone count, up to five
 * attribute rows and the upgrade progress bar. Next it updates the cost icons and button states
 * for the chosen forge tab, and decides which button group is visible: refine, save/cancel or
 * maxed. The three tabs map to the STONE, MONEY and EMONEY refine types kept in m_forgeType. The
 * forge buttons check stock and currency before asking CData.artifact for one or ten refines.
 * Confirm and cancel settle a pending refine result. The first UpdateUI after Awake selects the
 * normal forge tab.
 */
using System;
using UnityEngine;


public class ArtifactPanelAttrPage : MonoBehaviour
{
    /// <summary>
    /// Sprite for the chosen forge tab; the other two tabs get UNCHOOSE_SPRITE_NAME.
    /// </summary>
    private const String CHOOSE_SPRITE_NAME = "dxk1";
    private const String UNCHOOSE_SPRITE_NAME = "";

    ArtifactPanelAttrPageUpgradeProgress    m_upgradeProgress = null;

    /// <summary>
    /// Refine type of the selected tab. It is used for the cost lookup and sent with refine
    /// requests; STONE matches the normal forge tab.
    /// </summary>
    CArtifactRefineConfig.REFINE_TYPE   m_forgeType = CArtifactRefineConfig.REFINE_TYPE.STONE;
    UILabel                             m_labelStone = null;
    UITexture                           m_textureStone = null;
    ItemIconObject                      m_stoneIcon = null;
    UISprite                            m_spriteBtnNormalForge = null;
    UISprite                            m_spriteBtnExactForge = null;
    UISprite                            m_spriteBtnReForge = null;
    ItemIconObject                      m_forgeIcon1 = null;
    ItemIconObject                      m_forgeIcon2 = null;
    ExButton                            m_btnForgeOnce = null;
    ExButton                            m_btnForgeTenTimes = null;
    CArtifactUnitConfig                 m_config = null;
    CArtifactUnitData                   m_data = null;
    /// <summary>
    /// Row widgets found at Attr_0 to Attr_4. They are filled in display order, so configured
    /// attributes that are skipped leave no gap.
    /// </summary>
    ArtifactPanelAttrPageSingleAttribute[]  m_arrayAttrib = new ArtifactPanelAttrPageSingleAttribute[5];
    GameObject                          m_goRefineBtns = null;
    GameObject                          m_goRefineSaveBtns = null;
    GameObject                          m_goRefineMax = null;

    /// <summary>
    /// True until the first UpdateUI has run, which then selects the default forge tab.
    /// </summary>
    private Boolean                     m_bFirstUpdate = true;

    //------------------------------------------------------------
    void Awake()
    {
        CreateUI();

        // Handlers are bound by child path. The forge-once/ten-times buttons and the
        // confirm/cancel buttons sit in the RefineBtns and RefineSaveBtns groups, which
        // UpdateRefineSaveBtns shows one at a time.
        Utils.UIOnClick(gameObject, "BtnNormalForge", OnClickBtnNormalForge);
        Utils.UIOnClick(gameObject, "BtnExactForge", OnClickBtnExactForge);
        Utils.UIOnClick(gameObject, "BtnReForge", OnClickBtnReForge);
        Utils.UIOnClick(gameObject, "RefineBtns/BtnForgeOnce", OnClickBtnForgeOnce);
        Utils.UIOnClick(gameObject, "RefineBtns/BtnForgeTenTimes", OnClickBtnForgeTenTimes);
        Utils.UIOnClick(gameObject, "RefineSaveBtns/BtnConfirm", OnClickBtnConfirm);
        Utils.UIOnClick(gameObject, "RefineSaveBtns/BtnCancel", OnClickBtnCancel);

        // Set here so the first UpdateUI after Awake routes through the normal forge tab handler.
        m_bFirstUpdate = true;
    }

    //------------------------------------------------------------
    void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_upgradeProgress, transform, "UpgradeProgressBar");
        Utils.AttachComponentByPath(ref m_spriteBtnNormalForge, transform, "BtnNormalForge/Sprite");
        Utils.AttachComponentByPath(ref m_spriteBtnExactForge, transform, "BtnExactForge/Sprite");
        Utils.AttachComponentByPath(ref m_spriteBtnReForge, transform, "BtnReForge/Sprite");
        Utils.AttachComponentByPath(ref m_btnForgeOnce, transform, "RefineBtns/BtnForgeOnce");
        Utils.AttachComponentByPath(ref m_btnForgeTenTimes, transform, "RefineBtns/BtnForgeTenTimes");
        Utils.AttachComponentByPath(ref m_forgeIcon1, transform, "ForgeCostIcon1");
        Utils.AttachComponentByPath(ref m_forgeIcon2, transform, "ForgeCostIcon2");
        Utils.AttachComponentByPath(ref m_textureStone, transform, "StoneIcon/icon");
        Utils.AttachComponentByPath(ref m_stoneIcon, transform, "StoneIcon");
        Utils.AttachComponentByPath(ref m_labelStone, transform, "StoneIcon/txtAmount");

        Utils.AttachGameObjectByPath(ref m_goRefineBtns, transform, "RefineBtns");
        Utils.AttachGameObjectByPath(ref m_goRefineSaveBtns, transform, "RefineSaveBtns");
        Utils.AttachGameObjectByPath(ref m_goRefineMax, transform, "RefineMax");

        // Cost icons, button groups and attribute rows start hidden; the update methods show the
        // ones that apply to the current artifact.
        Utils.SetActiveSafety(m_forgeIcon1, false);
        Utils.SetActiveSafety(m_forgeIcon2, false);

        Utils.SetActiveSafety(m_goRefineBtns, false);
        Utils.SetActiveSafety(m_goRefineSaveBtns, false);
        Utils.SetActiveSafety(m_goRefineMax, false);

        for (Int32 i = 0; i < 5; ++i)
        {
            String strPath = String.Format("Attr_{0}", i);
            // Each row is attached by its index path, so row i always maps to the child Attr_i.
            Utils.AttachComponentByPath(ref m_arrayAttrib[i], transform, strPath);
            Utils.SetActiveSafety(m_arrayAttrib[i], false);
        }
    }

    //------------------------------------------------------------
    public void UpdateUI()
    {
        // Nothing is redrawn when no artifact is selected (ID 0) or the page itself is inactive.
        if (0 == CData.artifact.nCurrentArtifactID || false == gameObject.activeSelf)
            return;

        // Config and data are refetched on each call, so the page follows whichever artifact is
        // current.
        m_config = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nCurrentArtifactID);
        m_data = CData.artifact.GetArtifactDataByID(CData.artifact.nCurrentArtifactID);
        
        UpdateStones();
        UpdateAttributes();

        // Order matters for the first call. OnClickBtnNormalForge and UpdateForgeBtns need
        // m_forgeType, and UpdateRefineSaveBtns needs m_config and m_data set just above.
        m_upgradeProgress.UpdateUI();
        // The first update selects the STONE tab and draws its costs; later updates keep the tab
        // the player picked and only redraw its costs.
        if (false != m_bFirstUpdate)
        {
            m_bFirstUpdate = false;
            OnClickBtnNormalForge(null);
        }
        else
        {
            UpdateForgeBtns();
        }
        UpdateRefineSaveBtns();
    }

    //------------------------------------------------------------
    void UpdateStones()
    {
        // The stone icon shows the owned amount of the artifact stone item, not a cost.
        Int32 nStoneNum = CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

        m_stoneIcon.isShowDragPanel = true;
        m_stoneIcon.isShowDropJumpButton = true;
        m_stoneIcon.SetData(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE, 0, nStoneNum, true, true);

        // Lays out the amount label and the icon texture against each other in LEFT mode with a
        // 5-unit gap.
        Utils.AdjustTwoWidgets(m_labelStone, m_textureStone, CommonDefine.ADJUST_TWO_WIDGETS_TYPE.LEFT, 5.0f);
    }

    //------------------------------------------------------------
    void UpdateRefineSaveBtns()
    {
        if (null == m_config || null == m_data)
            return;

        // Three exclusive states. A pending refine result for this same artifact shows
        // save/cancel. Otherwise a maxed attribute sum shows RefineMax, and anything less shows
        // the refine buttons.
        if (0 == CData.artifact.nLastRefineArtifactID || CData.artifact.nLastRefineArtifactID != CData.artifact.nCurrentArtifactID)
        {
            Int32 nAttribSum = 0;
            Int32 nAttribTotal = 0;
            for (Int32 i = 0; i < 5; ++i)
            {
                nAttribSum += m_data.arrayAttrib[i];
            }

            nAttribTotal = m_config.nAttribute1 + m_config.nAttribute2 + m_config.nAttribute3 + m_config.nAttribute4 + m_config.nAttribute5;

            // Example: a config totalling 40+30+30 = 100 shows RefineMax when the data sum is 100
            // and the refine buttons when it is 99.
            if (nAttribSum != nAttribTotal)
            {
                Utils.SetActiveSafety(m_goRefineBtns, true);
                Utils.SetActiveSafety(m_goRefineSaveBtns, false);
                Utils.SetActiveSafety(m_goRefineMax, false);
            }
            else
            {
                Utils.SetActiveSafety(m_goRefineBtns, false);
                Utils.SetActiveSafety(m_goRefineSaveBtns, false);
                Utils.SetActiveSafety(m_goRefineMax, true);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_goRefineBtns, false);
            Utils.SetActiveSafety(m_goRefineSaveBtns, true);
            Utils.SetActiveSafety(m_goRefineMax, false);
        }
    }

    //------------------------------------------------------------
    void UpdateForgeBtns()
    {
        // The cost lookup is per artifact and tab type; with no config, the icons and the grey
        // state stay as they were.
        CArtifactRefineUnitConfig unitRefineConfig = CConfig.ArtifactRefine.GetArtifactRefineConfig(CData.artifact.nCurrentArtifactID, m_forgeType);
        if (null == unitRefineConfig)
            return;
        
        // Default colour tag for a cost amount; the other tag is used when the player owns less
        // than the cost.
        String strAmountColor = "[e7e7e7]";
        // first
        if (0 < unitRefineConfig.nStoneCost)
        {
            Utils.SetActiveSafety(m_forgeIcon1 , true);
            m_forgeIcon1.isShowDragPanel = true;
            m_forgeIcon1.isShowDropJumpButton = true;
            // Shows the stone cost as the icon amount; the comparison below uses the owned stone
            // count.
            m_forgeIcon1.SetData(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE, 0, unitRefineConfig.nStoneCost, false, true);

            if (unitRefineConfig.nStoneCost > CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE))
            {
                strAmountColor = "[ff3131]";
            }

            m_forgeIcon1.SetAmountColor(strAmountColor);
        }

        // second
        if (0 < unitRefineConfig.nDataCost)
        {
            // The currency icon is shown only for a positive data cost and hidden otherwise.
            Utils.SetActiveSafety(m_forgeIcon2, true);

            Int32 nIconID = 0;
            // Reset because the stone check above may have switched the tag to the shortfall
            // colour.
            strAmountColor = "[e7e7e7]";
            // EMONEY uses item icon ID 2 and MONEY uses ID 1, each compared against its own player
            // balance.
            if ((Int32)CArtifactRefineConfig.REFINE_TYPE.EMONEY == unitRefineConfig.nType)
            {
                nIconID = 2;
                if (unitRefineConfig.nDataCost > CData.playerInfo.nEMoney)
                {
                    strAmountColor = "[ff3131]";
                }
            }
            else if ((Int32)CArtifactRefineConfig.REFINE_TYPE.MONEY == unitRefineConfig.nType)
            {
                nIconID = 1;
                if (unitRefineConfig.nDataCost > CData.playerInfo.nMoney)
                {
                    strAmountColor = "[ff3131]";
                }
            }
            // For any other refine type nIconID stays 0, so the icon is activated but given no new
            // data.
            if(0 != nIconID)
            {
                m_forgeIcon2.isShowDragPanel = true;
                m_forgeIcon2.isShowDropJumpButton = true;
                m_forgeIcon2.SetData(nIconID, 0, unitRefineConfig.nDataCost, false, true);
                m_forgeIcon2.SetAmountColor(strAmountColor);
            }
        }
        else
        {
            Utils.SetActiveSafety(m_forgeIcon2, false);
        }

        // set btn disable
        Int32 nStoneNum = CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);
        // For STONE refines nCurrencyNum stays 0, so the buttons are enabled only when nDataCost
        // is 0 or less.
        Int32 nCurrencyNum = 0;
        if((Int32)CArtifactRefineConfig.REFINE_TYPE.MONEY == unitRefineConfig.nType)
        {
            nCurrencyNum = CData.playerInfo.nMoney;
        }
        else if((Int32)CArtifactRefineConfig.REFINE_TYPE.EMONEY == unitRefineConfig.nType)
        {
            nCurrencyNum = CData.playerInfo.nEMoney;
        }

        // Forge once needs both one stone cost and one data cost in stock. Otherwise the button is
        // greyed, which is separate from the checks the click handler runs.
        if (nStoneNum >= unitRefineConfig.nStoneCost && nCurrencyNum >= unitRefineConfig.nDataCost)
        {
            m_btnForgeOnce.isGrayModel = false;
        }
        else
        {
            m_btnForgeOnce.isGrayModel = true;
        }

        // Ten refines need ten times each cost. Example: a stone cost of 3 with 25 stones enables
        // one refine but greys ten, which needs 30.
        if (nStoneNum >= (unitRefineConfig.nStoneCost * 10) && nCurrencyNum >= (unitRefineConfig.nDataCost * 10))
        {
            m_btnForgeTenTimes.isGrayModel = false;
        }
        else
        {
            m_btnForgeTenTimes.isGrayModel = true;
        }
    }

    //------------------------------------------------------------
    void UpdateAttributes()
    {
        if (null == m_config || null == m_data)
            return;
        
        // Counts the rows filled so far. An attribute with a zero ID or zero maximum takes no row,
        // and the next one moves up.
        Int32 nShowIdx = 0;

        // attribute 1
        if(0 != m_config.nAttribute1ID && 0 != m_config.nAttribute1)
        {
            Utils.SetActiveSafety(m_arrayAttrib[nShowIdx], true);
            // The value is read by display slot, not by attribute number. If attribute 1 is
            // skipped, attribute 2 reads arrayAttrib[0].
            Int32 nAttrib = m_data.arrayAttrib[nShowIdx];
            Int32 nAttribChange = 0;

            // Refine changes show only while the pending refine result belongs to the artifact on
            // display; otherwise the row gets a change of 0.
            if (CData.artifact.nCurrentArtifactID == CData.artifact.nLastRefineArtifactID)
                nAttribChange = CData.artifact.arrayRefineAttribChange[nShowIdx];

            // Post-increment moves nShowIdx to the next row after this one is filled.
            m_arrayAttrib[nShowIdx++].SetData(m_config.nAttribute1ID, nAttrib, m_config.nAttribute1, nAttribChange);
        }        
        
        // attribute 2
        if(0 != m_config.nAttribute2ID && 0 != m_config.nAttribute2)
        {
            Utils.SetActiveSafety(m_arrayAttrib[nShowIdx], true);
            Int32 nAttrib = m_data.arrayAttrib[nShowIdx];
            Int32 nAttribChange = 0;

            if (CData.artifact.nCurrentArtifactID == CData.artifact.nLastRefineArtifactID)
                nAttribChange = CData.artifact.arrayRefineAttribChange[nShowIdx];

            m_arrayAttrib[nShowIdx++].SetData(m_config.nAttribute2ID, nAttrib, m_config.nAttribute2, nAttribChange);
        }

        // attribute 3
        if(0 != m_config.nAttribute3ID && 0 != m_config.nAttribute3)
        {
            Utils.SetActiveSafety(m_arrayAttrib[nShowIdx], true);
            Int32 nAttrib = m_data.arrayAttrib[nShowIdx];
            Int32 nAttribChange = 0;

            if (CData.artifact.nCurrentArtifactID == CData.artifact.nLastRefineArtifactID)
                nAttribChange = CData.artifact.arrayRefineAttribChange[nShowIdx];
            
            m_arrayAttrib[nShowIdx++].SetData(m_config.nAttribute3ID, nAttrib, m_config.nAttribute3, nAttribChange);
        }

        // attribute 4
        if(0 != m_config.nAttribute4ID && 0 != m_config.nAttribute4)
        {
            Utils.SetActiveSafety(m_arrayAttrib[nShowIdx], true);
            Int32 nAttrib = m_data.arrayAttrib[nShowIdx];
            Int32 nAttribChange = 0;

            if (CData.artifact.nCurrentArtifactID == CData.artifact.nLastRefineArtifactID)
                nAttribChange = CData.artifact.arrayRefineAttribChange[nShowIdx];
            
            m_arrayAttrib[nShowIdx++].SetData(m_config.nAttribute4ID, nAttrib, m_config.nAttribute4, nAttribChange);
        }

        // attribute 5
        if(0 != m_config.nAttribute5ID && 0 != m_config.nAttribute5)
        {
            Utils.SetActiveSafety(m_arrayAttrib[nShowIdx], true);
            Int32 nAttrib = m_data.arrayAttrib[nShowIdx];
            Int32 nAttribChange = 0;

            if (CData.artifact.nCurrentArtifactID == CData.artifact.nLastRefineArtifactID)
                nAttribChange = CData.artifact.arrayRefineAttribChange[nShowIdx];
            
            m_arrayAttrib[nShowIdx++].SetData(m_config.nAttribute5ID, nAttrib, m_config.nAttribute5, nAttribChange);
        }

        // Widgets past the shown ones are hidden.
        for (Int32 i = nShowIdx; i < 5; ++i)
        {
            Utils.SetActiveSafety(m_arrayAttrib[i], false);
        }
    }

    //------------------------------------------------------------
    void OnClickBtnNormalForge(GameObject go)
    {
        // Tabs are exclusive: each handler marks its own sprite, clears the other two, sets
        // m_forgeType and redraws the costs for that type.
        m_spriteBtnNormalForge.spriteName = CHOOSE_SPRITE_NAME;
        m_spriteBtnExactForge.spriteName = UNCHOOSE_SPRITE_NAME;
        m_spriteBtnReForge.spriteName = UNCHOOSE_SPRITE_NAME;
        // The normal forge tab maps to STONE refines.
        m_forgeType = CArtifactRefineConfig.REFINE_TYPE.STONE;

        UpdateForgeBtns();
    }
    
    //------------------------------------------------------------
    void OnClickBtnExactForge(GameObject go)
    {
        m_spriteBtnNormalForge.spriteName = UNCHOOSE_SPRITE_NAME;
        m_spriteBtnExactForge.spriteName = CHOOSE_SPRITE_NAME;
        m_spriteBtnReForge.spriteName = UNCHOOSE_SPRITE_NAME;
        // The exact forge tab maps to MONEY refines.
        m_forgeType = CArtifactRefineConfig.REFINE_TYPE.MONEY;

        UpdateForgeBtns();
    }

    //------------------------------------------------------------
    void OnClickBtnReForge(GameObject go)
    {
        m_spriteBtnNormalForge.spriteName = UNCHOOSE_SPRITE_NAME;
        m_spriteBtnExactForge.spriteName = UNCHOOSE_SPRITE_NAME;
        m_spriteBtnReForge.spriteName = CHOOSE_SPRITE_NAME;
        // The re-forge tab maps to EMONEY refines.
        m_forgeType = CArtifactRefineConfig.REFINE_TYPE.EMONEY;

        UpdateForgeBtns();
    }

    //------------------------------------------------------------
    void OnClickBtnForgeOnce(GameObject go)
    {
        // Checks run in order: stones, then money or premium currency, then any pending refine
        // result. The first failure ends the click without a request.
        CArtifactRefineUnitConfig unitRefineConfig = CConfig.ArtifactRefine.GetArtifactRefineConfig(CData.artifact.nCurrentArtifactID, m_forgeType);
        if (null == unitRefineConfig)
            return;

        // check stone
        Int32 nStoneNum = CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

        // On a stone shortfall this shows the stone's item tips panel and a not-enough tip naming
        // the stone. Without an item type config it shows neither, but the click still stops.
        if (unitRefineConfig.nStoneCost > nStoneNum)
        {
            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

            if (null != itemConfig)
            {
                CItemTypeUnitConfig unitItemConfig = CConfig.ItemType.GetItemTypeByID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

                if (null != unitItemConfig)
                {
                    ItemTipsInfo itemTipsInfo = new ItemTipsInfo(0, CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE, 0, -1, 0, 0, 0, 1);
                    CUIPanelContral.ShowItemInfoTipsPanel(itemTipsInfo, true, true, true);
                }

                String strTip = CConfig.CString.FormatStr("err_item_not_enough", itemConfig.strName);

                CUIPanelContral.ShowTip(strTip);
            }

            return;
        }

        // A MONEY shortfall opens the buy panel and an EMONEY shortfall opens the pay tips panel;
        // STONE refines have no currency check.
        if((Int32)CArtifactRefineConfig.REFINE_TYPE.MONEY == unitRefineConfig.nType)
        {
            if (unitRefineConfig.nDataCost > CData.playerInfo.nMoney)
            {
                CUIPanelContral.ShowMoneyBuyPanel();
                return;
            }
        }
        else if ((Int32)CArtifactRefineConfig.REFINE_TYPE.EMONEY == unitRefineConfig.nType)
        {
            if (unitRefineConfig.nDataCost > CData.playerInfo.nEMoney)
            {
                CUIPanelContral.ShowPayTipsPanel(String.Empty);
                return;
            }
        }

        // A non-zero nLastRefineArtifactID means a refine result is pending, possibly for another
        // artifact, so the player must confirm before refining again. If that artifact's config is
        // missing, no request is sent.
        if (0 != CData.artifact.nLastRefineArtifactID)
        {
            CArtifactUnitConfig lastRefineArtifactConfig = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nLastRefineArtifactID);
            if (null != lastRefineArtifactConfig)
            {
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), 
                                                              CConfig.CString.FormatStr("artifact_refine_not_save", lastRefineArtifactConfig.strName),
                                                              delegate()
                                                              {
                                                                  // The callback reads the current artifact ID and
                                                                  // m_forgeType when OK is pressed, not when the
                                                                  // dialog opens.
                                                                  CData.artifact.RequestRefineArtifact(CData.artifact.nCurrentArtifactID, 1, m_forgeType);
                                                              },
                                                              null);
            }
        }
        else
        {
            // No result is pending, so one refine of the current artifact is requested with the
            // selected type.
            CData.artifact.RequestRefineArtifact(CData.artifact.nCurrentArtifactID, 1, m_forgeType);
        }
    }

    //------------------------------------------------------------
    void OnClickBtnForgeTenTimes(GameObject go)
    {
        // Same flow as OnClickBtnForgeOnce, but every cost is multiplied by 10 and the request
        // count is 10.
        CArtifactRefineUnitConfig unitRefineConfig = CConfig.ArtifactRefine.GetArtifactRefineConfig(CData.artifact.nCurrentArtifactID, m_forgeType);
        if (null == unitRefineConfig)
            return;

        // check stone
        Int32 nStoneNum = CData.item.GetAmountByTypeID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);
        
        // Example: a stone cost of 3 needs at least 30 stones here.
        if (unitRefineConfig.nStoneCost * 10 > nStoneNum)
        {
            CItemTypeUnitConfig itemConfig = CConfig.ItemType.GetItemTypeByID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

            if (null != itemConfig)
            {
                CItemTypeUnitConfig unitItemConfig = CConfig.ItemType.GetItemTypeByID(CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE);

                if (null != unitItemConfig)
                {
                    ItemTipsInfo itemTipsInfo = new ItemTipsInfo(0, CommonDefine.SPECIAL_TYPE_ARTIFACT_STONE, 0, -1, 0, 0, 0, 1);
                    CUIPanelContral.ShowItemInfoTipsPanel(itemTipsInfo, true, true, true);
                }

                String strTip = CConfig.CString.FormatStr("err_item_not_enough", itemConfig.strName);
                
                CUIPanelContral.ShowTip(strTip);
            }

            return;
        }

        // check pay & money
        if((Int32)CArtifactRefineConfig.REFINE_TYPE.MONEY == unitRefineConfig.nType)
        {
            // Example: a data cost of 500 needs a balance of at least 5000.
            if (unitRefineConfig.nDataCost * 10 > CData.playerInfo.nMoney)
            {
                CUIPanelContral.ShowMoneyBuyPanel();
                return;
            }
        }
        else if ((Int32)CArtifactRefineConfig.REFINE_TYPE.EMONEY == unitRefineConfig.nType)
        {
            if (unitRefineConfig.nDataCost * 10 > CData.playerInfo.nEMoney)
            {
                CUIPanelContral.ShowPayTipsPanel(String.Empty);
                return;
            }
        }

        if (0 != CData.artifact.nLastRefineArtifactID)
        {
            CArtifactUnitConfig lastRefineArtifactConfig = CConfig.Artifact.GetArtifactUnitConfigByID(CData.artifact.nLastRefineArtifactID);
            if (null != lastRefineArtifactConfig)
            {
                CUIPanelContral.ShowConfirmDialogWithOKCancel(CConfig.CString.GetStr("comm_prompt"), 
                                                              CConfig.CString.FormatStr("artifact_refine_not_save", lastRefineArtifactConfig.strName),
                                                              delegate()
                                                              {
                                                                  // Like the single refine, this reads the artifact ID
                                                                  // and tab type at the moment OK is pressed.
                                                                  CData.artifact.RequestRefineArtifact(CData.artifact.nCurrentArtifactID, 10, m_forgeType);
                                                              },
                                                              null);
            }
        }
        else
        {
            // No result is pending, so ten refines are requested directly.
            CData.artifact.RequestRefineArtifact(CData.artifact.nCurrentArtifactID, 10, m_forgeType);
        }
    }

    //------------------------------------------------------------
    void OnClickBtnCancel(GameObject go)
    {
        // Sends a cancel only while a refine result is pending; the request names the current
        // artifact, not nLastRefineArtifactID.
        if (0 != CData.artifact.nLastRefineArtifactID)
        {
            CData.artifact.RequestSaveArtifactRefineCancel(CData.artifact.nCurrentArtifactID);
        }
    }

    //------------------------------------------------------------
    void OnClickBtnConfirm(GameObject go)
    {
        if (0 != CData.artifact.nLastRefineArtifactID)
        {
            // Sends a confirm only while a refine result is pending, again naming the current
            // artifact.
            CData.artifact.RequestSaveArtifactRefineConfirm(CData.artifact.nCurrentArtifactID);
        }
    }
}
