/*
 * Fills one row of an item tip's list of sources from a CItemDropSubUnitConfig: an icon, a title,
 * a description, and either a go-to button or a lock. SetData does the whole fill. It looks up the
 * child widgets through CreateUI and builds the title and description from string-table keys made
 * from the drop type and parameter. For the normal and elite duplicate types it also appends a
 * remaining-attempts count to the title. The config is kept in m_saveConfig, which the button
 * click and the SyncDuplicateTimes handler read later, while ShowLine toggles the separator on its
 * own.
 */
using UnityEngine;

public class ItemTipsHelpCell : MonoBehaviour
{
    private UITexture m_imgIcon;
    private UILabel m_labelTitle;
    private UILabel m_labelItemDesc;
    private GameObject m_goLine;
    private ExButton m_btnGOTO;
    private UISprite m_sprLock;
    private UILabel m_labelBtnName;

    private bool m_isShowLine = true;
    /// <summary>
    /// Config from the last SetData call; while it is null, button clicks and duplicate sync events
    /// do nothing.
    /// </summary>
    private CItemDropSubUnitConfig m_saveConfig;

    /// <summary>
    /// Title position as found on the prefab, captured once so the downward shift in SetData is
    /// always applied from this base and never accumulates.
    /// </summary>
    private Vector3 m_posTitle;

    void Awake()
    {
        CreateUI();

        // Registered for the component's whole lifetime and removed in OnDestroy; the handler acts
        // only when the event's duplicate ID matches the stored config.
        EventDispatcher.GameWorld.Regist("SyncDuplicateTimes", OnSyncDuplicateTimes);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("SyncDuplicateTimes", OnSyncDuplicateTimes);
    }

    /// <summary>
    /// Each lookup runs only while its field is still null, so SetData and ShowLine can call this
    /// again, even before Awake, without repeating work. The button and lock start hidden, and
    /// SetData decides later which of them to show.
    /// </summary>
    private void CreateUI()
    {
        if (m_imgIcon == null)
        {
            m_imgIcon = base.transform.FindChild("imgIcon").GetComponent<UITexture>();
        }

        if (m_labelTitle == null)
        {
            m_labelTitle = base.transform.FindChild("txtActiveName").GetComponent<UILabel>();
            m_posTitle = m_labelTitle.transform.localPosition;
        }

        if (m_labelItemDesc == null)
        {
            m_labelItemDesc = base.transform.FindChild("txtDesc").GetComponent<UILabel>();
        }

        if (m_goLine == null)
        {
            m_goLine = base.transform.FindChild("sprLine").gameObject;
        }

        if (m_btnGOTO == null)
        {
            m_btnGOTO = base.transform.FindChild("btnGOTO").GetComponent<ExButton>();
            if (m_btnGOTO != null)
            {
                m_btnGOTO.onClick.Add(new EventDelegate(OnBtnGOTOClick));
            }

            Utils.SetActiveSafety(m_btnGOTO, false);
        }

        if (m_sprLock == null)
        {
            m_sprLock = base.transform.FindChild("sprLock").GetComponent<UISprite>();
            Utils.SetActiveSafety(m_sprLock, false);
        }

        // The caption label sits under the button, so it is looked up only once the button exists.
        if (m_labelBtnName == null && m_btnGOTO != null)
        {
            m_labelBtnName = m_btnGOTO.transform.FindChild("Label").GetComponent<UILabel>();
        }
    }

    void OnBtnGOTOClick()
    {
        if (m_saveConfig != null)
        {
            EventDispatcher.GameWorld.DispatchEvent("strItemTipJump", m_saveConfig);
        }
    }

    public void SetData(CItemDropSubUnitConfig dropConfig)
    {
        if (dropConfig == null)
        {
            return;
        }

        m_saveConfig = dropConfig;

        CreateUI();

        // If the player's step has reached this duplicate and Utils.IsCanWipe accepts it, the
        // button caption becomes the militray_duplicate_saodang text; otherwise the caption is
        // left unchanged.
        if (dropConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL)
        {
            if(CData.duplicate.nNormalDuplicateStep >= dropConfig.nDropParam)
            {
                if (Utils.IsCanWipe(dropConfig.nDropParam))
                {
                    m_labelBtnName.text = CConfig.CString.FormatStr("militray_duplicate_saodang");
                }
            }
        }
        else if (dropConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
        {
            if(CData.duplicate.nEssenceDuplicateStep >= dropConfig.nDropParam)
            {
                if (Utils.IsCanWipe(dropConfig.nDropParam))
                {
                    m_labelBtnName.text = CConfig.CString.FormatStr("militray_duplicate_saodang");
                }
            }
        }

        if(m_saveConfig != null)
        {
            if(m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL || m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
            {
                // Duplicate types pass 0 as the icon parameter, so every duplicate of one type
                // shares an icon, while other drop types get an icon per parameter.
                CResManager.singleton.LoadSpecialItemDropIndexIconUIRes(m_imgIcon, m_saveConfig.nDropType, 0);
            }
            else
            {
                CResManager.singleton.LoadSpecialItemDropIndexIconUIRes(m_imgIcon, m_saveConfig.nDropType, m_saveConfig.nDropParam);
            }

            m_labelTitle.text = GetItemDropName(m_saveConfig.nDropType, m_saveConfig.nDropParam);
            m_labelItemDesc.text = GetItemDropDesc(m_saveConfig.nDropType, m_saveConfig.nDropParam);

            // A description under 30 units high moves the title 10 units below its stored
            // position; a taller one restores it.
            if(m_labelItemDesc.height < 30)
            {
                m_labelTitle.transform.localPosition = m_posTitle + new Vector3(0f, -10f, 0f);
            }
            else
            {
                m_labelTitle.transform.localPosition = m_posTitle;
            }

            // Rewrites the title as name plus attempts when the ID has a duplicate config; with
            // true it may instead send chapter queries and leave the plain title until a
            // SyncDuplicateTimes event refreshes it.
            UpdateTimes(m_saveConfig.nDropParam, true);

            bool isDiable = false;

            // isDiable ends true, hiding both button and lock, when a duplicate drop names a
            // positive ID with no duplicate config, or when the drop type's config hides the jump
            // button.
            if (m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL ||
                m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
            {
                CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(m_saveConfig.nDropParam);

                if(dupConfig == null && m_saveConfig.nDropParam > 0)
                {
                    isDiable = true;
                }
            }

            bool isShowBtn = CConfig.ItemDrop.IsShowJumpButton(m_saveConfig.nDropType);

            if (!isShowBtn)
            {
                if (isDiable == false)
                {
                    isDiable = true;
                }
            }

            if(isDiable == false)
            {
                // A jumpable drop shows a white icon with the button; a blocked one shows a black
                // icon with the lock.
                bool isCan = Utils.IsCanJump(m_saveConfig);

                if(isCan)
                {
                    m_imgIcon.color = Color.white;
                    Utils.SetActiveSafety(m_btnGOTO, true);
                    Utils.SetActiveSafety(m_sprLock, false);
                }
                else
                {
                    m_imgIcon.color = Color.black;
                    Utils.SetActiveSafety(m_btnGOTO, false);
                    Utils.SetActiveSafety(m_sprLock, true);
                }
            }
            else 
            {
                m_imgIcon.color = Color.white;
                Utils.SetActiveSafety(m_btnGOTO, false);
                Utils.SetActiveSafety(m_sprLock, false);
            }
        }
        else
        {
            CResManager.singleton.LoadSpecialItemDropIndexIconUIRes(m_imgIcon, 0, 0);
            m_labelTitle.text = string.Empty;
            m_labelItemDesc.text = string.Empty;
        }
    }

    /// <summary>
    /// Key is item_drop_name_&lt;type&gt;, with _&lt;param&gt; added only for non-duplicate types
    /// with a positive parameter: type 5 with parameter 3 gives item_drop_name_5_3.
    /// </summary>
    private string GetItemDropName(int nDropType, int nDropParam)
    {
        string keyStr = "item_drop_name_" + nDropType;

        if (nDropParam > 0 && nDropType != (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL && nDropType != (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
        {
            keyStr = keyStr + "_" + nDropParam;
        }

        return CConfig.CString.GetStr(keyStr);
    }

    private string GetItemDropDesc(int nDropType, int nDropParam)
    {
        string keyStr = "item_drop_desc_" + nDropType;

        if (nDropParam > 0 && nDropType != (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL && nDropType != (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
        {
            keyStr = keyStr + "_" + nDropParam;
        }

        // Duplicate descriptions are format strings filled with a chapter prefix and the
        // duplicate's name. The prefix uses ChapterID mod 100, so 1012 contributes 12, followed by
        // a dash, nDuplicateIndex and a space. Without a config the placeholder gets an empty
        // string.
        if ((nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL || nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE))
        {
            CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDropParam);

            if (dupConfig != null)
            {
                string strChapterNum = Utils.FormatString(dupConfig.ChapterID % 100, "-", dupConfig.nDuplicateIndex, " ");

                return CConfig.CString.FormatStr(keyStr, strChapterNum + dupConfig.strName);
            }
            else
            {
                return CConfig.CString.FormatStr(keyStr, string.Empty);
            }
        }
        else
        {
            // Other drop types use the plain string, prefixed with an NGUI colour tag.
            return "[747474]" + CConfig.CString.GetStr(keyStr);
        }
    }

    public void ShowLine(bool bShow)
    {
        m_isShowLine = bShow;

        CreateUI();

        m_goLine.SetActive(m_isShowLine);
    }

    /// <summary>
    /// Parameter 0 is the duplicate ID whose counts changed.
    /// </summary>
    private object OnSyncDuplicateTimes(params object[] objs)
    {
        int nDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);

        if (m_saveConfig != null)
        {
            if (m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL || m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
            {
                if(m_saveConfig.nDropParam == nDuplicateID)
                {
                    UpdateTimes(m_saveConfig.nDropParam);

                    if(m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_NORMAL)
                    {
                        if (CData.duplicate.nNormalDuplicateStep >= m_saveConfig.nDropParam && Utils.IsCanWipe(m_saveConfig.nDropParam))
                        {
                            m_labelBtnName.text = CConfig.CString.FormatStr("militray_duplicate_saodang");
                        }
                    }
                    else if (m_saveConfig.nDropType == (int)ItemDropType.ITEM_DROP_TYPE_DUPLICATE_ELITE)
                    {
                        if (CData.duplicate.nEssenceDuplicateStep >= m_saveConfig.nDropParam && Utils.IsCanWipe(m_saveConfig.nDropParam))
                        {
                            m_labelBtnName.text = CConfig.CString.FormatStr("militray_duplicate_saodang");
                        }
                    }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Appends a "(left/limit)" suffix to the drop name, or the item_tip_max_times text when
    /// nLimitTimes is 999; does nothing when the ID has no duplicate config.
    /// </summary>
    private void UpdateTimes(int nDuplicateID, bool isCheckMsgSend = false)
    {
        CDuplicateTypeUnitConfig nTypeConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDuplicateID);
        if (nTypeConfig != null)
        {
            string valueStr = string.Empty;

            if (nTypeConfig.nLimitTimes == 999)
            {
                valueStr = Utils.FormatString("(", "[ffd97d]", CConfig.CString.FormatStr("item_tip_max_times"), "[-])");
            }
            else
            {
                if (isCheckMsgSend)
                {
                    // Integer division gives the chapter, so duplicate 12005 is in chapter 12. If
                    // that chapter still needs querying, the three queries are sent and the method
                    // returns before writing a count.
                    int nChapterID = nDuplicateID / 1000;
                    int nFirstDuplicateID = CData.duplicate.GetChapterFirstDuplicateID(nChapterID);

                    if (CData.duplicate.NeedQueryDuplicateStar(nFirstDuplicateID))
                    {
                        CData.duplicate.QueryChapterDuplicateStar(nChapterID);
                        CData.duplicate.QueryChapterFightTimes(nChapterID);
                        CData.duplicate.QueryChapterBuyTimes(nChapterID);
                        return;
                    }
                }

                int nLeftTimes = Utils.GetDuplicateLeftTimes(nDuplicateID);

                string strLeftStr = string.Empty;
                // A count of zero or less is written as 0 in its own colour tag, then the suffix
                // colour is reopened. For 3 left of 5, the parts are "(", the coloured 3, "/", 5
                // and the closing tag.
                if (nLeftTimes <= 0)
                    strLeftStr = "[ff3131]" + 0 + "[-][ffd97d]";
                else
                    strLeftStr = "[ffd97d]" + nLeftTimes;

                valueStr = Utils.FormatString("(", strLeftStr,"/",nTypeConfig.nLimitTimes, "[-])");
            }

            m_labelTitle.text = GetItemDropName(m_saveConfig.nDropType, m_saveConfig.nDropParam) + valueStr;
        }
    }
}
