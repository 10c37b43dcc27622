/*
 * Shows the player's gold heart rank, level and EXP bar, previews the cost and attributes of the
 * next step, and calls CData.playerInfo.UpgradeGoldHeartLevelByItem with a count of 1 or 10.
 * Progress is kept twice: the "save" fields hold the latest values read from player data, and the
 * "now" fields hold what is drawn. Update calls UpdateEXPAdd each frame while the two differ, so
 * the bar fills and level-ups play out gradually. When the upgrade-success event arrives, each EXP
 * gain is queued with its bomb rate, and CheckBomb, ShowBombMovie and OnBombMovieFinished play the
 * entries one at a time.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubGoldHeartPage : MonoBehaviour
{

    /// <summary>
    /// One entry from the upgrade-success event: the EXP gained and the bomb rate found at the same
    /// index of the event's two lists.
    /// </summary>
    private class ExpAddInfo
    {
        public int nAddExp;
        public int nBombRate;

        public ExpAddInfo(int nExp, int nRate)
        {
            nAddExp = nExp;
            nBombRate = nRate;
        }
    }

    /// <summary>
    /// UI references are found lazily in CreateUI by child path and stay null until then.
    /// </summary>
    private UILabel m_labelGoldHeartRankName = null;
    private UILabel m_labelGoldHeartLevel = null;
    private GameObject m_goMaxLevelTip = null;
    private ImageItemCostObject m_unitTotal = null;
    private UISlider m_sliderEXPBar = null;
    private UILabel m_labelEXPValue = null;

    /// <summary>
    /// Hidden destroys each label held here and then clears the list.
    /// </summary>
    private List<UILabel> m_lstAddLabel = new List<UILabel>();
    private GameObject m_goEXPLayer = null;
    private UILabel m_labelEXPAddInfo = null;

    private GameObject m_goUpgradeInfo = null;
    private GameObject m_goActionLayer = null;
    private GameObject m_goMaxLevelTipRight = null;
    private TreasureAttribListObject m_treasureAttribInfo = null;
    private ImageItemCostObject m_unitCost = null;
    private UILabel m_labelEXPAdd = null;
    private UILabel m_labelNeedLevel = null;
    private UICheckBoxObject m_checkTenBox = null;
    private ExButton m_btnUpgrade = null;
    private GameObject m_goUpgradeFlag = null;

    private GameObject m_goEffectUpgradeLevel = null;
    private GameObject m_goEffectUpgradeQuality = null;
    private GameObject m_goEffectBomb = null;
    private GameObject m_goBombCell = null;
    /// <summary>
    /// Resting local position of the bomb sprite, captured in CreateUI; every bomb animation starts
    /// here and rises 100 units from it.
    /// </summary>
    private Vector3 m_posBase = Vector3.zero;

    /// <summary>
    /// A save value of 0 means "not read yet", so the next UpdateDisplay writes the labels directly
    /// instead of letting Update animate towards the new value.
    /// </summary>
    private int m_saveLevel = 0;
    private int m_saveRank = 0;
    /// <summary>
    /// Displayed rank, level and EXP, which UpdateEXPAdd moves towards the save values.
    /// </summary>
    private int m_nowLevel = 0;
    /// <summary>
    /// -1 marks the EXP as not read yet, so UpdateAttribInfo sets the bar at once rather than
    /// animating to it.
    /// </summary>
    private int m_saveEXP = -1;
    private int m_nowEXP = 0;
    private int m_nowRank = 0;
    /// <summary>
    /// Set to the expected gain when an upgrade is sent, and set back to 0 by UpdateDisplay and
    /// Hidden.
    /// </summary>
    private int m_nowAddEXP = 0;
    /// <summary>
    /// First-in first-out queue that CheckBomb consumes from index 0.
    /// </summary>
    private List<ExpAddInfo> m_lstExpAdd = new List<ExpAddInfo>();

    void Awake()
    {
        // CreateUI runs before the handler is registered, so the references exist before an event
        // can arrive.
        CreateUI();
        EventDispatcher.GameWorld.Regist("strGoldHeartUpgradeSuccess", OnGoldHeartUpgradeLevelSuccess);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strGoldHeartUpgradeSuccess", OnGoldHeartUpgradeLevelSuccess);
    }

    /// <summary>
    /// Queues the reported gains, refreshes the save values and starts the bomb queue.
    /// </summary>
    private object OnGoldHeartUpgradeLevelSuccess(params object[] objs)
    {
        Network.stGoldHeart newGoldHeart = EventDispatcher.GetParamValue<Network.stGoldHeart>(0, objs);
        if (newGoldHeart != null)
        {
            // Turning the effect off first means the activation still takes effect if the effect
            // was already active.
            m_goEffectBomb.SetActive(false);
            m_goEffectBomb.SetActive(true);
            // Entries are paired by index; EXP entries beyond the length of bombList are ignored.
            for(int i = 0; i < newGoldHeart.expList.Count; i++)
            {
                if (i < newGoldHeart.bombList.Count)
                {
                    m_lstExpAdd.Add(new ExpAddInfo(newGoldHeart.expList[i],newGoldHeart.bombList[i]));
                }
            }
            // UpdateDisplay must run before CheckBomb so the new save values are in place while
            // the animations play.
            UpdateDisplay();
            CheckBomb();
        }

        return null;
    }

    public void Show()
    {
        this.gameObject.SetActive(true);
        UpdateDisplay();
    }

    /// <summary>
    /// Restores the "not read" markers so the next Show draws the current data at once instead of
    /// animating from stale values.
    /// </summary>
    public void Hidden()
    {
        m_nowAddEXP = 0;
        m_saveLevel = 0;
        m_saveEXP = -1;
        m_saveRank = 0;
        m_nowLevel = 0;
        m_nowEXP = 0;
        m_nowRank = 0;

        for (int i = 0; i < m_lstAddLabel.Count;i++)
        {
            if(m_lstAddLabel[i] != null)
            {
                GameObject.Destroy(m_lstAddLabel[i].gameObject);
            }
        }
        m_lstAddLabel.Clear();

        if(m_goEffectUpgradeLevel != null)
        {
            m_goEffectUpgradeLevel.SetActive(false);
        }
        if(m_goEffectUpgradeQuality != null)
        {
            m_goEffectUpgradeQuality.SetActive(false);
        }
        if(m_goEffectBomb != null)
        {
            m_goEffectBomb.SetActive(false);
        }

        this.gameObject.SetActive(false);

    }

    /// <summary>
    /// Reads the config for the player's stored rank and level. On the first call the displayed
    /// values are set straight to it; after that only the save values change and Update animates
    /// the difference.
    /// </summary>
    public void UpdateDisplay()
    {
        CreateUI();

        CGoldHeartUnitConfig config = CConfig.GoldHeart.GetUnitConfig(CData.playerInfo.nGoldHeartRank, CData.playerInfo.nGoldHeartLevel);
        if (config != null)
        {
            if (config.nConsumeItemTypeID > 0)
            {
                m_unitTotal.SetItemType(config.nConsumeItemTypeID);
            }

            if (m_saveLevel == 0)
            {
                m_saveLevel = config.nLevel;
                m_nowLevel = m_saveLevel;
                m_labelGoldHeartLevel.text = CConfig.CString.FormatStr("comm_level_en", new object[] { config.nLevel });
            }
            else
            {
                m_saveLevel = config.nLevel;
            }

            if (m_saveRank == 0)
            {
                m_saveRank = config.nRank;
                m_nowRank = config.nRank;
                m_labelGoldHeartRankName.text = config.strName;
            }
            else
            {
                m_saveRank = config.nRank;
            }

            // Only one effect plays: a rank change wins over a level change. For example, with
            // displayed rank 1 level 3 and a config of rank 1 level 4, only the level effect
            // restarts.
            if(m_saveRank != m_nowRank)
            {
                m_goEffectUpgradeQuality.SetActive(false);
                m_goEffectUpgradeQuality.SetActive(true);
            }
            else if(m_saveLevel != m_nowLevel)
            {
                m_goEffectUpgradeLevel.SetActive(false);
                m_goEffectUpgradeLevel.SetActive(true);
            }

            if(m_goEXPLayer != null)
            {
                if(m_nowAddEXP > 0)
                {
                    m_nowAddEXP = 0;
                }
            }

            // Uses the displayed rank and level, so the attribute panel follows the animation
            // rather than jumping ahead.
            UpdateAttribInfo(m_nowRank,m_nowLevel);
        }
    }

    /// <summary>
    /// Fills the right panel for the given rank and level. When the config has no next entry, the
    /// max-level layout is shown instead.
    /// </summary>
    void UpdateAttribInfo(int nRank,int nLevel)
    {
        CGoldHeartUnitConfig nowConfig = CConfig.GoldHeart.GetUnitConfig(nRank, nLevel);
        if (nowConfig != null)
        {
            CAttribUnitData attribData = new CAttribUnitData().InitBytAttribID(nowConfig.nAttribTypeID);
            CGoldHeartUnitConfig nextConfig = CConfig.GoldHeart.GetUnitByID(nowConfig.nNextID);
            if(nextConfig != null)
            {
                m_goMaxLevelTip.SetActive(false);
                m_goMaxLevelTipRight.SetActive(false);
                m_goActionLayer.SetActive(true);

                // On the first read the bar is set directly. For example, 30 EXP against a need of
                // 120 gives a value of 0.25 and the text "30/120".
                if(m_saveEXP < 0)
                {
                    m_saveEXP = CData.playerInfo.nGoldHeartEXP;
                    m_nowEXP = m_saveEXP;
                    m_sliderEXPBar.value = CData.playerInfo.nGoldHeartEXP * 1f / nextConfig.nExpUpLevelNeed * 1f;

                    m_labelEXPValue.text = Utils.FormatString(new object[] { CData.playerInfo.nGoldHeartEXP, "/", nextConfig.nExpUpLevelNeed });
                }
                else
                {
                    m_saveEXP = CData.playerInfo.nGoldHeartEXP;
                }

                CAttribUnitData nextData = new CAttribUnitData().InitBytAttribID(nextConfig.nAttribTypeID);
                m_treasureAttribInfo.SetData(attribData, nextData, true, 30);

                // With the ten box ticked, both the EXP shown and the cost are multiplied by 10.
                if(m_checkTenBox.isSelect)
                {
                    m_labelEXPAdd.text = string.Empty + nextConfig.nExpAddOnce*10;
                }
                else
                {
                    m_labelEXPAdd.text = nextConfig.nExpAddOnce.ToString();
                }
                
                m_unitTotal.SetItemType(nextConfig.nConsumeItemTypeID);
                m_unitCost.SetItemType(nextConfig.nConsumeItemTypeID, nextConfig.nConsumeItemAmount);
                int nItemTotal = Utils.GetItemTotalAmount(nextConfig.nConsumeItemTypeID);
                // For example, an amount of 5 per use becomes 50 with the ten box ticked.
                int nNeedAmount = m_checkTenBox.isSelect ? nextConfig.nConsumeItemAmount * 10 : nextConfig.nConsumeItemAmount;
                m_unitCost.SetAmount(nNeedAmount);
                // Becomes false if either the items or the player's level fall short; it drives
                // the flag sprite on the upgrade button.
                bool bEnoughFlag = true;
                if(nItemTotal >= nNeedAmount)
                {
                    m_unitCost.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
                }
                else
                {
                    m_unitCost.SetAmountColor(CommonDefine.COL_FONT_WARRING);
                    bEnoughFlag = false;
                }
                if(CData.playerInfo.nLev >= nextConfig.nUserLevel)
                {
                    m_labelNeedLevel.text = CConfig.CString.FormatStr("comm_level_ex_cn", new object[] { nextConfig.nUserLevel });                    
                }
                else
                {
                    // An NGUI colour tag is put before the text to mark the level requirement as
                    // unmet.
                    m_labelNeedLevel.text = Utils.FormatString(new object[] { "[ff3131]", CConfig.CString.FormatStr("comm_level_ex_cn", new object[] { nextConfig.nUserLevel }) });
                    bEnoughFlag = false;
                }

                m_btnUpgrade.gameObject.SetActive(true);
                Utils.SetActiveSafety(m_goUpgradeFlag, bEnoughFlag);
            }
            else
            {
                // Max level: the action buttons are hidden, the bar is shown full, and the current
                // attributes are shown on both sides.
                m_goActionLayer.SetActive(false);
                m_goMaxLevelTipRight.SetActive(true);
                m_sliderEXPBar.value = 1f;
                m_labelEXPValue.text = string.Empty;

                m_treasureAttribInfo.SetData(attribData, attribData, true, 24);

                m_goMaxLevelTip.SetActive(true);
                m_labelNeedLevel.text = "--";
                m_btnUpgrade.gameObject.SetActive(false);
                Utils.SetActiveSafety(m_goUpgradeFlag, false);
            }
        }
    }

    /// <summary>
    /// Each reference is looked up only while it is still null, so the method can be called on
    /// every UpdateDisplay. The handlers hooked up here are therefore added only once.
    /// </summary>
    void CreateUI()
    {
        if (m_labelGoldHeartRankName == null)
        {
            m_labelGoldHeartRankName = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/txtName").GetComponent<UILabel>();
            m_labelGoldHeartRankName.text = string.Empty;
        }

        if (m_labelGoldHeartLevel == null)
        {
            m_labelGoldHeartLevel = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/txtLevel").GetComponent<UILabel>();
            m_labelGoldHeartLevel.text = string.Empty;
        }

        if (m_sliderEXPBar == null)
        {
            m_sliderEXPBar = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/EXPBar").GetComponent<UISlider>();
            m_sliderEXPBar.value = 0f;
        }

        if (m_labelEXPValue == null)
        {
            m_labelEXPValue = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/EXPBar/txtValue").GetComponent<UILabel>();
            m_labelEXPValue.text = string.Empty;
        }

        if (m_goMaxLevelTip == null)
        {
            m_goMaxLevelTip = transform.FindChild("Anchor-Left/GameObject/txtLevelMaxTip").gameObject;
            m_goMaxLevelTip.SetActive(false);
        }

        if (m_unitTotal == null)
        {
            m_unitTotal = transform.FindChild("Anchor-Left/GameObject/CostAmount").GetComponent<ImageItemCostObject>();
        }

        if(m_goEXPLayer == null)
        {
            m_goEXPLayer = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo").gameObject;
        }

        if(m_labelEXPAddInfo == null)
        {
            m_labelEXPAddInfo = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/txtEXPAdd").GetComponent<UILabel>();
            m_labelEXPAddInfo.text = string.Empty;
        }

        if(m_goBombCell == null)
        {
            m_goBombCell = transform.FindChild("Anchor-Left/GameObject/GoldHeartInfo/sprBomb").gameObject;
            m_goBombCell.SetActive(false);
            // The position is read once, while the sprite is still at its resting place, and
            // becomes the base for every bomb animation.
            m_posBase = m_goBombCell.transform.localPosition;
        }

        if (m_goUpgradeInfo == null)
        {
            m_goUpgradeInfo = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons").gameObject;
        }

        if(m_goActionLayer == null)
        {
            m_goActionLayer = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer").gameObject;
            m_goActionLayer.SetActive(false);
        }

        if(m_goMaxLevelTipRight == null)
        {
            m_goMaxLevelTipRight = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/txtMaxLevelTip").gameObject;
            m_goMaxLevelTipRight.SetActive(false);
        }

        if (m_treasureAttribInfo == null)
        {
            m_treasureAttribInfo = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/AttribInfo").GetComponent<TreasureAttribListObject>();
            m_treasureAttribInfo.dragFlag = false;
        }

        if (m_unitCost == null)
        {
            m_unitCost = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/CostUpgrade").GetComponent<ImageItemCostObject>();
        }

        if(m_labelEXPAdd == null)
        {
            m_labelEXPAdd = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/txtTitleEXP/txtValue").GetComponent<UILabel>();
            m_labelEXPAdd.text = string.Empty;
        }

        if(m_labelNeedLevel == null)
        {
            m_labelNeedLevel = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/txtTitleLevelNeed/txtValue").GetComponent<UILabel>();
            m_labelNeedLevel.text = string.Empty;
        }

        if(m_checkTenBox == null)
        {
            m_checkTenBox = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/UICheckBoxObject").GetComponent<UICheckBoxObject>();
            m_checkTenBox.isSelect = false;
            m_checkTenBox.OnClickEvent = OnClickCheckBox;
        }

        if(m_btnUpgrade == null)
        {
            m_btnUpgrade = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/BtnUpgrade").GetComponent<ExButton>();
            m_btnUpgrade.onClick.Add(new EventDelegate(OnBtnUpgradeClick));
        }

        if(m_goUpgradeFlag == null)
        {
            m_goUpgradeFlag = transform.FindChild("Anchor-Right/GameObject/ZYUpgradeInfoPage/UpgradeButtons/ActionLayer/BtnUpgrade/sprFlag").gameObject;
            m_goUpgradeFlag.SetActive(false);
        }

        if(m_goEffectUpgradeLevel == null)
        {
            m_goEffectUpgradeLevel = transform.FindChild("EffectList/UI_DengJiTiSheng").gameObject;
            m_goEffectUpgradeLevel.SetActive(false);
        }

        if(m_goEffectUpgradeQuality == null)
        {
            m_goEffectUpgradeQuality = transform.FindChild("EffectList/UI_PinZhiTiSheng").gameObject;
            m_goEffectUpgradeQuality.SetActive(false);
        }

        if(m_goEffectBomb == null)
        {
            m_goEffectBomb = transform.FindChild("Anchor-Left/GameObject/sprBackground/UI_ZhenYiBao").gameObject;
            m_goEffectBomb.SetActive(false);
        }
    }

    /// <summary>
    /// Recomputes the cost, its colour and the EXP text for the new state of the ten box. It uses
    /// the player's stored rank and level, not the displayed ones.
    /// </summary>
    void OnClickCheckBox()
    {
        CGoldHeartUnitConfig nextConfig = CConfig.GoldHeart.GetNextConfig(CData.playerInfo.nGoldHeartRank, CData.playerInfo.nGoldHeartLevel);
        if(nextConfig != null)
        {
            int nNeedAmount = m_checkTenBox.isSelect ? nextConfig.nConsumeItemAmount * 10 : nextConfig.nConsumeItemAmount;
            m_unitCost.SetAmount(nNeedAmount);
            int nItemTotal = Utils.GetItemTotalAmount(nextConfig.nConsumeItemTypeID);
            if (nItemTotal >= nNeedAmount)
            {
                m_unitCost.SetAmountColor(CommonDefine.COL_FONT_NORMAL);
            }
            else
            {
                m_unitCost.SetAmountColor(CommonDefine.COL_FONT_WARRING);
            }

            if (m_checkTenBox.isSelect)
            {
                m_labelEXPAdd.text = string.Empty + nextConfig.nExpAddOnce * 10;
            }
            else
            {
                m_labelEXPAdd.text = nextConfig.nExpAddOnce.ToString();
            }
        }

    }

    /// <summary>
    /// Checks the player's level first and then the item count. On success it records the expected
    /// gain and sends 1 or 10 uses; the result comes back later through the success event.
    /// </summary>
    void OnBtnUpgradeClick()
    {
        CGoldHeartUnitConfig nextConfig = CConfig.GoldHeart.GetNextConfig(CData.playerInfo.nGoldHeartRank, CData.playerInfo.nGoldHeartLevel);
        if (nextConfig != null)
        {
            if(CData.playerInfo.nLev < nextConfig.nUserLevel)
            {
                CUIPanelContral.ShowTipByKey("str_equip_upgrade_quality_need_lev", new object[] { nextConfig.nUserLevel });
            }
            else
            {
                int nNeedAmount = m_checkTenBox.isSelect ? nextConfig.nConsumeItemAmount * 10 : nextConfig.nConsumeItemAmount;
                int nItemTotal = Utils.GetItemTotalAmount(nextConfig.nConsumeItemTypeID);
                if (nItemTotal >= nNeedAmount)
                {
                    m_nowAddEXP = m_checkTenBox.isSelect ? nextConfig.nExpAddOnce * 10 : nextConfig.nExpAddOnce;
                    CData.playerInfo.UpgradeGoldHeartLevelByItem(m_checkTenBox.isSelect ? 10 : 1);
                }
                else
                {
                    CUIPanelContral.ShowTipByKey("err_item_not_enough", new object[] { CConfig.ItemType.GetItemQulityName(nextConfig.nConsumeItemTypeID) });
                }
            }

        }
    }

    /// <summary>
    /// Runs one animation step on each frame in which any displayed value differs from its saved
    /// value.
    /// </summary>
    void Update()
    {
        if (m_nowRank != m_saveRank || m_nowLevel != m_saveLevel || m_nowEXP != m_saveEXP)
        {
            UpdateEXPAdd();
        }
    }

    /// <summary>
    /// Takes the first entry off the queue. An entry with a bomb rate of 0 or less is skipped at
    /// once by recursion, without showing its EXP. For example, the queue [(10,0),(20,2)] skips the
    /// first entry and animates "+20" with the rate-2 sprite.
    /// </summary>
    void CheckBomb()
    {
        if(m_lstExpAdd.Count > 0)
        {
            int nBomb = m_lstExpAdd[0].nBombRate;
            int nExpAdd = m_lstExpAdd[0].nAddExp;
            m_lstExpAdd.RemoveRange(0, 1);
            if(nBomb > 0)
            {
                ShowBombMovie(nBomb, nExpAdd);
            }
            else
            {
                CheckBomb();
            }
        }
    }

    /// <summary>
    /// Shows a "+EXP" fly text cloned from the template label when the gain is positive. For rates
    /// 2, 3, 5 and 10 it animates the bomb sprite; any other rate just waits 0.1 s before moving to
    /// the next entry.
    /// </summary>
    void ShowBombMovie(int nBomb, int nExpADD)
    {
        if (nExpADD > 0)
        {
            UILabel labelEXPAdd = NGUITools.AddChild(m_goEXPLayer, this.m_labelEXPAddInfo.gameObject).GetComponent<UILabel>();
            if (labelEXPAdd != null)
            {
                labelEXPAdd.transform.localPosition = m_labelEXPAddInfo.transform.localPosition;
                UIFlyText flyText = labelEXPAdd.gameObject.GetComponent<UIFlyText>();
                if(flyText == null)
                {
                    flyText = labelEXPAdd.gameObject.AddComponent<UIFlyText>();
                }

                if (flyText != null)
                {
                    flyText.gameObject.SetActive(true);
                    flyText.Play(Utils.FormatString(new object[] { "+", nExpADD }));
                }
            }            
        }

        if(nBomb == 2 || nBomb == 3 || nBomb == 5 || nBomb == 10)
        {
            UISprite sprBomb = m_goBombCell.GetComponent<UISprite>();
            if(sprBomb != null)
            {
                Vector2 size = GetBombSize(nBomb);
                sprBomb.gameObject.SetActive(true);
                sprBomb.transform.localPosition = m_posBase;
                sprBomb.spriteName = "bo" + nBomb;
                // The sprite name and size both depend on the rate, so the four sizes in
                // GetBombSize must match the sprites named this way.
                sprBomb.SetDimensions((int)size.x, (int)size.y);
                sprBomb.transform.localScale = new Vector3(2f, 2f, 2f);

                // Shrinks the sprite from scale 2 to 1 over 0.1 s, then after a further 0.1 s
                // moves it up 100 units. When the move finishes, the queue advances.
                TweenScale.Begin(m_goBombCell, 0.1f, Vector3.one);
                TweenPosition tp = TweenPosition.Begin(m_goBombCell, 0.1f, m_posBase + (new Vector3(0f, 100f, 0f)));
                tp.delay = 0.1f;
                tp.ignoreTimeScale = false;
                tp.onFinished.Clear();
                tp.onFinished.Add(new EventDelegate(OnBombMovieFinished));
            }
        }
        else
        {
            this.Invoke("OnBombMovieFinished", 0.1f);
        }
    }

    /// <summary>
    /// Returns the pixel size for each supported rate. The 1×1 fallback is not reached from
    /// ShowBombMovie, which checks for these same four rates first.
    /// </summary>
    Vector2 GetBombSize(int nBomb)
    {
        if(nBomb == 2)
        {
            return new Vector2(260f, 48f);
        }
        else if(nBomb == 3)
        {
            return new Vector2(260f, 50f);
        }
        else if(nBomb == 5)
        {
            return new Vector2(354f, 58f);
        }
        else if(nBomb == 10)
        {
            return new Vector2(380f, 110f);
        }

        return new Vector2(1f, 1f);
    }

    void OnBombMovieFinished()
    {
        // Cancels any Invoke still pending on this component, so the queue advances only once for
        // this entry.
        this.CancelInvoke();

        m_goBombCell.SetActive(false);

        CheckBomb();
    }

    /// <summary>
    /// Moves the displayed EXP one step towards the saved state and redraws the labels and bar.
    /// </summary>
    void UpdateEXPAdd()
    {        
        CGoldHeartUnitConfig nextConfig = CConfig.GoldHeart.GetNextConfig(m_nowRank, m_nowLevel);
        if(nextConfig != null)
        {
            // When rank or level is behind, each frame adds 10% of the need, capped at the need.
            // Once the need is reached, EXP resets to 0, the next config's level and rank are
            // adopted, and the method recurses at once. For example, with a need of 200 the bar
            // fills in ten steps of 20 and then levels up.
            if(m_nowRank != m_saveRank || m_nowLevel != m_saveLevel)
            {
                if(m_nowEXP >= nextConfig.nExpUpLevelNeed)
                {
                    m_nowEXP = 0;
                    m_nowLevel = nextConfig.nLevel;
                    m_nowRank = nextConfig.nRank;

                    UpdateEXPAdd();
                    UpdateAttribInfo(m_nowRank, m_nowLevel);
                    return;
                }
                else
                {
                    // The cast truncates the step, and the clamp keeps EXP at 1 or more after each
                    // step.
                    m_nowEXP += (int)(nextConfig.nExpUpLevelNeed * 0.1f);
                    m_nowEXP = m_nowEXP < 1 ? 1 : m_nowEXP;
                    if (m_nowEXP > nextConfig.nExpUpLevelNeed)
                    {
                        m_nowEXP = nextConfig.nExpUpLevelNeed;
                    }
                }

            }
            else
            {
                // When already at the saved level, each frame adds 5% of the need, capped at the
                // saved EXP. For example, with a need of 200, 30 EXP and 75 saved, the values go
                // 40, 50, 60, 70, 75.
                m_nowEXP += (int)(nextConfig.nExpUpLevelNeed * 0.05f);
                m_nowEXP = m_nowEXP < 1 ? 1 : m_nowEXP;
                if (m_nowEXP > m_saveEXP)
                {
                    m_nowEXP = m_saveEXP;
                }
            }

            // The labels follow the displayed rank and level, so the name and level change at the
            // moment the bar wraps round.
            CGoldHeartUnitConfig showConfig = CConfig.GoldHeart.GetUnitConfig(m_nowRank, m_nowLevel);

            m_labelGoldHeartLevel.text = CConfig.CString.FormatStr("comm_level_en", new object[] { showConfig.nLevel });
            m_labelGoldHeartRankName.text = showConfig.strName;

            float value = m_nowEXP * 1f / nextConfig.nExpUpLevelNeed * 1f;
            m_sliderEXPBar.value = value;

            m_labelEXPValue.text = Utils.FormatString(new object[] { m_nowEXP, "/", nextConfig.nExpUpLevelNeed });
        }

        // Once the display has caught up, the attribute panel and cost are refreshed for the final
        // state; after that, Update stops calling this method.
        if(m_nowRank == m_saveRank && m_nowLevel == m_saveLevel && m_nowEXP == m_saveEXP)
        {
            UpdateAttribInfo(m_nowRank, m_nowLevel);
        }
    }
}
