/*
 * Shows one artifact entry in a list: its icon, a lock marker, a selection frame and a fill bar of
 * refined attributes against the configured maximum. A caller passes data through SetData, which
 * looks up this artifact's config and the refine-progress config, then redraws through UpdateUI.
 * Each redraw of an unlocked item after the first compares the new attribute sum with the one kept
 * from the previous redraw. When a configured progress threshold is crossed, it shows a reward
 * tip. Clicks dispatch the list index as an event, and SelectMe toggles the selection frame.
 */
using System;
using UnityEngine;


public class ArtifactPanelArtifactListItem : MonoBehaviour
{
    private const string kProgressSpriteName1 = "progress_1";
    private const string kProgressSpriteName2 = "progress_2";

    private const float MIN_SCALE = 0.5f;
    private const float MAX_SCALE = 1.0f;

    /// <summary>
    /// Sentinel for m_attrNow meaning no unlocked redraw has happened yet; CheckProgressActiveAward
    /// sees it and skips the reward tip.
    /// </summary>
    private const Int32 ATTR_INIT_VALUE = -1;

    /// <summary>
    /// Position in the list, sent as the payload of the click event.
    /// </summary>
    private Int32                       m_nIdx = 0;
    private Boolean                     m_bIsNextUnlock = false;
    private CArtifactUnitData           m_data = null;
    private CArtifactUnitConfig         m_config = null;
    private CArtifactRefineProgressUnitConfig   m_progressConfig = null;

    private UITexture                   m_texture = null;
    private UISprite                    m_spriteSelect = null;
    private UISprite                    m_spriteProgress = null;
    private UISprite                    m_spriteLock = null;

    /// <summary>
    /// Attribute sum from the last redraw of an unlocked item, kept so the next redraw can tell
    /// which progress thresholds were crossed.
    /// </summary>
    private Int32                       m_attrNow = ATTR_INIT_VALUE;
    
    //------------------------------------------------------------
    void Awake()
    {
        CreateUI();

        // The frame starts hidden; only SelectMe turns it on.
        Utils.SetActiveSafety(m_spriteSelect, false);
        Utils.UIOnClick(gameObject, OnClickMe, true);
    }

    //------------------------------------------------------------
    void CreateUI()
    {
        Utils.AttachComponentByPath(ref m_texture, transform, "TextureArtifact");
        Utils.AttachComponentByPath(ref m_spriteSelect, transform, "SpriteSelect");
        Utils.AttachComponentByPath(ref m_spriteProgress, transform, "SpriteProgress");
        Utils.AttachComponentByPath(ref m_spriteLock, transform, "SpriteLock");
    }

    //------------------------------------------------------------
    public void SetData(CArtifactUnitData data, Int32 nIdx, Boolean isNextUnlock)
    {
        m_data = data;
        m_nIdx = nIdx;
        m_bIsNextUnlock = isNextUnlock;
        // If this lookup returns null, UpdateUI, SelectMe and OnClickMe all return without doing
        // anything.
        m_config = CConfig.Artifact.GetArtifactUnitConfigByID(m_data.nID);

        // Progress thresholds come from the artifact currently selected in CData
        // (nCurrentArtifactID), not from this item's m_data.nID.
        m_progressConfig = CConfig.ArtifactRefineProgress.GetArtifactRefineProgressUnitConfigByID(CData.artifact.nCurrentArtifactID);

        UpdateUI();
    }

    //------------------------------------------------------------
    void UpdateUI()
    {
        if (m_data == null || m_config == null)
            return;

        // Re-attaching the children fills the fields even when SetData runs before Awake has
        // attached them.
        CreateUI();

        // The lock marker shows only on a locked item that is flagged as the next one to unlock.
        Utils.SetActiveSafety(m_spriteLock, (false == m_data.bUnlock && true == m_bIsNextUnlock));

        CResManager.singleton.LoadArtifactUIRes(m_texture, m_config.nIcon);
        
        // Unlocked and next-to-unlock icons keep their own colours; every other locked icon is
        // tinted black.
        if (true == m_data.bUnlock || true == m_bIsNextUnlock)
            m_texture.color = Color.white;
        else
            m_texture.color = Color.black;
        
        Utils.SetActiveSafety(m_spriteProgress, m_data.bUnlock);

        if (true == m_data.bUnlock)
        {
            // The previous sum is captured before m_attrNow is overwritten; on the first unlocked
            // redraw it is still ATTR_INIT_VALUE.
            Int32 lastAttr = m_attrNow;
            m_attrNow = 0;
            Int32 attrTotal = 0;
            // Sums the first five entries of arrayAttrib, so the data array must hold at least
            // five values.
            for(Int32 i = 0; i < 5; ++i)
            {
                m_attrNow += m_data.arrayAttrib[i];
            }

            attrTotal = m_config.nAttribute1 + m_config.nAttribute2 + m_config.nAttribute3 + m_config.nAttribute4 + m_config.nAttribute5;

            // A zero configured total leaves the fill amount as it was. Example: a sum of 30
            // against a total of 120 gives a fill of 0.25.
            if (attrTotal != 0)
            {
                Single fillAmount = (Single)m_attrNow / (Single)attrTotal;
                m_spriteProgress.fillAmount = fillAmount;
            }

            // The second sprite is used only when the sum exactly equals the configured total.
            if (m_attrNow == attrTotal)
            {
                m_spriteProgress.spriteName = kProgressSpriteName2;
            }
            else
            {
                m_spriteProgress.spriteName = kProgressSpriteName1;
            }

            CheckProgressActiveAward(lastAttr, m_attrNow, attrTotal);
        }
    }

    //------------------------------------------------------------
    void CheckProgressActiveAward(Int32 attrLast, Int32 attrNow, Int32 attrTotal)
    {
        // Skips the first redraw, a missing progress config, and redraws in which the sum did not
        // change.
        if (ATTR_INIT_VALUE == attrLast || null == m_progressConfig || attrLast == attrNow)
        {
            return;
        }

        // Only one threshold is reported per redraw. The checks run from nPercent5 down to
        // nPercent1 and stop at the first value p with percentLast < p <= percentNow. Example:
        // moving from 150 to 650 past thresholds 300 and 600 reports whichever of the two sits in
        // the higher-numbered slot.
        Boolean isActive = false;
        Int32 nPercentActive = 0;
        Int32 nAttribID = 0;
        Int32 nAttribNum = 0;
        Int32 nGodPower = 0;
        // Progress in thousandths, truncated toward zero. Example: 37 of 120 is 308.33, which
        // becomes 308.
        Int32 percentLast = (Int32)((Single)attrLast / (Single)attrTotal * 1000f);
        Int32 percentNow = (Int32)((Single)attrNow / (Single)attrTotal * 1000f);
        // check
        if (percentNow >= m_progressConfig.nPercent5 && percentLast < m_progressConfig.nPercent5)
        {
            isActive = true;
            nPercentActive = m_progressConfig.nPercent5;
            nAttribID = m_progressConfig.nPercent5Attr;
            nAttribNum = m_progressConfig.nPercent5AttrNum;
            nGodPower = m_progressConfig.nGodPower5;
        }
        else if (percentNow >= m_progressConfig.nPercent4 && percentLast < m_progressConfig.nPercent4)
        {
            isActive = true;
            nPercentActive = m_progressConfig.nPercent4;
            nAttribID = m_progressConfig.nPercent4Attr;
            nAttribNum = m_progressConfig.nPercent4AttrNum;
            nGodPower = m_progressConfig.nGodPower4;
        }
        else if (percentNow >= m_progressConfig.nPercent3 && percentLast < m_progressConfig.nPercent3)
        {
            isActive = true;
            nPercentActive = m_progressConfig.nPercent3;
            nAttribID = m_progressConfig.nPercent3Attr;
            nAttribNum = m_progressConfig.nPercent3AttrNum;
            nGodPower = m_progressConfig.nGodPower3;
        }
        else if (percentNow >= m_progressConfig.nPercent2 && percentLast < m_progressConfig.nPercent2)
        {
            isActive = true;
            nPercentActive = m_progressConfig.nPercent2;
            nAttribID = m_progressConfig.nPercent2Attr;
            nAttribNum = m_progressConfig.nPercent2AttrNum;
            nGodPower = m_progressConfig.nGodPower2;
        }
        else if (percentNow >= m_progressConfig.nPercent1 && percentLast < m_progressConfig.nPercent1)
        {
            isActive = true;
            nPercentActive = m_progressConfig.nPercent1;
            nAttribID = m_progressConfig.nPercent1Attr;
            nAttribNum = m_progressConfig.nPercent1AttrNum;
            nGodPower = m_progressConfig.nGodPower1;
        }

        if (true == isActive)
        {
            String strValue = String.Empty;

            // If no attribute config is found, strValue stays empty unless god power text is added
            // below.
            CAttributeEnumUnitConfig attribConfig = CConfig.AttribEnum.GetAttribEnumConfigByID(nAttribID);

            if (null != attribConfig)
            {
                // Percent-type amounts are stored in thousandths. Example: 25 becomes 0.025 and
                // prints with one decimal as 2.5%.
                if ((Int32)DataType.DT_Percent == attribConfig.nDataType)
                    strValue = String.Format("{0} +{1:P1} ", attribConfig.strName, nAttribNum * 0.001f);
                else
                    strValue = String.Format("{0} +{1} ", attribConfig.strName, nAttribNum);
            }

            // God power text is appended after the attribute text, or stands alone when no
            // attribute config was found.
            if (0 != nGodPower)
                strValue = String.Format("{0}{1}", strValue, CConfig.CString.FormatStr("artifact_upgrade_progress_active_attribute_godpower", nGodPower));

            // No tip is shown when neither the attribute nor god power produced any text.
            if (false == String.IsNullOrEmpty(strValue))
            {
                // The threshold is shown in percent. Example: 500 thousandths is passed as 50.
                String strTip = CConfig.CString.FormatStr("artifact_upgrade_progress_active_award_tip", (nPercentActive/10.0f), strValue);

                CUIPanelContral.ShowTip(strTip);
            }
        }
    }

    //------------------------------------------------------------
    public void SelectMe(Boolean bSelect)
    {
        if(m_data == null || m_config == null)
            return;

        Utils.SetActiveSafety(m_spriteSelect, bSelect);
    }

    //------------------------------------------------------------
    public void DestroyMe()
    {
        Destroy(gameObject);
    }

    //------------------------------------------------------------
    void OnClickMe(GameObject go)
    {
        if(m_data == null || m_config == null)
            return;
        
        // Listeners receive the list index, not the artifact ID; GetArtifactID supplies the ID.
        EventDispatcher.GameWorld.DispatchEvent("event_artifact_click_item", m_nIdx);
    }

    //------------------------------------------------------------
    public Int32 GetArtifactID()
    {
        // Returns 0 until SetData has given this item data.
        Int32 nRet = 0;
        
        if (null != m_data)
            nRet = m_data.nID;
        return nRet;
    }
}
