/*
 * Drives the stage detail popup. When its own LoadUIComplete arrives, it asks the duplicate data
 * layer for the star, fight-count and buy-count values, fills labels, stars and up to four award
 * icons from config, then shows either the info view or the wipe view. The info view and the wipe
 * view (with its Ready and Result children) are sibling objects that ShowDuplicateReady,
 * ShowDuplicateResult and ShowDuplicateInfo switch between, mostly in response to GameWorld events
 * registered in Awake and unregistered in OnDestroy. The stage comes from shared CGlobalData
 * fields, chiefly nDuplicateInfoCfgID and nDuplicateModel, so these must be set before the panel
 * loads. The start and wipe buttons check level, strength, progress, stars or VIP and remaining
 * fight counts, stop at the first failed check with a tip or the strength purchase panel, and use
 * the DuplicateShieldClick event to block repeat clicks while they work.
 */
using UnityEngine;
using System.Collections.Generic;

public class DuplicateInfoPanel : MonoBehaviour
{
    private UILabel m_labelRecommendNum;
    private UILabel m_labelFightTimes;
    private UILabel m_labelCostStrength;

    /// <summary>
    /// One condition text per star, filled in Awake from ConditionLabel0 to ConditionLabel2 and
    /// written in SetDuplicateInfo from the config's three star descriptions.
    /// </summary>
    private List<UILabel> m_listConditionLabel = new List<UILabel>();
    /// <summary>
    /// Fixed-size slots bound in Awake from ItemPrefab0 to ItemPrefab3. SetDuplicateAward shows one
    /// slot per award and hides the rest, so awards past the fourth are never shown.
    /// </summary>
    private ItemIconObject[] m_listAward = new ItemIconObject[MAX_DUPLICATE_INFO_SHOW_AWARD_COUNT];

    /// <summary>
    /// Star sprites Star0 to Star2. SetDuplicateInfo turns on the first N of them, where N is the
    /// stage's star count.
    /// </summary>
    private List<UISprite> m_listStar = new List<UISprite>();

    private UITexture m_iconDuplciateBg;
    private UILabel m_labelDuplicateName;

    private GameObject m_goDuplicateInfo;
    /// <summary>
    /// Root of the wipe view. It is active only while m_goDuplicateInfo is inactive, and
    /// ShowDuplicateReady and ShowDuplicateResult pick which child inside it is visible.
    /// </summary>
    private GameObject m_goDuplicateWipe;
    private GameObject m_goDuplicateWipeMask;

    private DuplicateWipeReady m_scriptReady;
    private DuplicateWipeResult m_scriptResult;

    /// <summary>
    /// Badge shown only when SetDuplicateAward takes the first-clear branch and finds a non-empty
    /// first-clear award list.
    /// </summary>
    private GameObject m_goFirstGet;

    /// <summary>
    /// Although it is bound to TitleSprite, this sprite is renamed in SetDuplicateInfo to the
    /// current nDuplicateModel as text.
    /// </summary>
    private UISprite m_spriteBG;
    private UILabel m_labelTitle;

    /// <summary>
    /// Button that opens the purchase panel for fight resets. SetDuplicateInfo hides it when the
    /// config's nLimitTimes is 999.
    /// </summary>
    private GameObject m_goResetFightTimes;

    private ExButton m_btnStart;

    private const int MAX_DUPLICATE_INFO_SHOW_AWARD_COUNT = 4;

    void Awake()
    {
        #region 绑定组件

        // Every lookup below assumes the child path exists. FindChild returns null for a missing
        // child, and the chained GetComponent or gameObject access then throws, so renaming a
        // child in the prefab breaks Awake.
        Transform duplicateInfo = transform.FindChild("DuplicateInfo");
        m_labelRecommendNum = duplicateInfo.FindChild("RecommendNumLabel").GetComponent<UILabel>();
        m_labelFightTimes = duplicateInfo.FindChild("FightTimesLabel").GetComponent<UILabel>();
        m_labelCostStrength = duplicateInfo.FindChild("CostStrengthLabel").GetComponent<UILabel>();

        Transform duplicateStarList = duplicateInfo.FindChild("StarList");
        // The count of 3 must match the three condition labels and three star sprites in the
        // prefab, and the three strStarDesc fields and the star loop in SetDuplicateInfo.
        for (int i = 0; i < 3; i++)
        {
            m_listConditionLabel.Add(duplicateInfo.FindChild("ConditionLabel" + i).GetComponent<UILabel>());
            m_listStar.Add(duplicateStarList.FindChild("Star" + i).GetComponent<UISprite>());
        }

        Transform duplicateAwardList = duplicateInfo.FindChild("AwardList");
        for (int i = 0; i < MAX_DUPLICATE_INFO_SHOW_AWARD_COUNT; i++)
        {
            m_listAward[i] = duplicateAwardList.FindChild("ItemPrefab" + i).GetComponent<ItemIconObject>();
        }

        m_iconDuplciateBg = duplicateInfo.FindChild("BGTexture").GetComponent<UITexture>();
        m_labelDuplicateName = duplicateInfo.FindChild("DuplicateNameLabel").GetComponent<UILabel>();

        m_goDuplicateInfo = transform.FindChild("DuplicateInfo").gameObject;
        m_goDuplicateWipe = transform.FindChild("WipePanel").gameObject;
        m_goDuplicateWipeMask = transform.FindChild("WipePanel/Mask").gameObject;

        m_scriptReady = m_goDuplicateWipe.transform.FindChild("Ready").GetComponent<DuplicateWipeReady>();
        m_scriptResult = m_goDuplicateWipe.transform.FindChild("Result").GetComponent<DuplicateWipeResult>();

        m_goFirstGet = duplicateInfo.FindChild("FirstGetSprite").gameObject;

        m_spriteBG = duplicateInfo.FindChild("TitleSprite").GetComponent<UISprite>();
        m_labelTitle = duplicateInfo.FindChild("TitleLabel").GetComponent<UILabel>();

        m_goResetFightTimes = duplicateInfo.FindChild("ResetFightTimes").gameObject;

        m_btnStart = duplicateInfo.FindChild("StartBtn").GetComponent<ExButton>();
        // The start button plays its own battle effect in OnClickStartBtn, so the default click
        // sound is turned off here to avoid playing two sounds.
        m_btnStart.useDefaultSound = false;

        // Both the background mask and the close button go through OnMaskClick, which resets the
        // wipe globals before popping the panel.
        UIEventListener.Get(duplicateInfo.FindChild("MaskSprite").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(duplicateInfo.FindChild("CloseBtn").gameObject).onClick = OnMaskClick;
        UIEventListener.Get(m_btnStart.gameObject).onClick = OnClickStartBtn;
        UIEventListener.Get(duplicateInfo.FindChild("WipeBtn").gameObject).onClick = OnClickWipeBtn;
        UIEventListener.Get(m_goResetFightTimes).onClick = OnResetFightTimes;
        // Clicking outside the wipe view returns to the info view only while Ready is showing.
        // OnClickWipeMaskEvent ignores the click while Result is showing.
        UIEventListener.Get(m_goDuplicateWipeMask).onClick = OnClickWipeMaskEvent;


        #endregion

        #region 事件
        // LoadUIComplete is broadcast for every UI, so OnLoadUIComplete filters on the resource ID
        // before doing anything.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("ShowDuplicateInfo", ShowDuplicateInfo);
        EventDispatcher.GameWorld.Regist("ShowDuplicateReady", ShowDuplicateReady);
        EventDispatcher.GameWorld.Regist("ShowDuplicateResult", ShowDuplicateResult);
        EventDispatcher.GameWorld.Regist("HideDuplicateWipe", HideDuplicateWipe);

        EventDispatcher.GameWorld.Regist("BackFromDuplicateInfoPanel", BackFromDuplicateInfoPanel);
        EventDispatcher.GameWorld.Regist("BuyNormalDuplicateTimesSucc", OnBuyNormalDuplicateTimesSucc);
        // Three separate sync and query events all just refresh the fight-count label through
        // UpdateDuplicateTimes.
        EventDispatcher.GameWorld.Regist("awardPrizeSync", UpdateDuplicateTimes);
        EventDispatcher.GameWorld.Regist("HideDuplicateInfo", HideDuplicateInfo);
        EventDispatcher.GameWorld.Regist("QueryDuplicateTimes", UpdateDuplicateTimes);
        EventDispatcher.GameWorld.Regist("SyncDuplicateTimes", UpdateDuplicateTimes);

        #endregion
    }

    /// <summary>
    /// Clears the wipe item globals so the next panel does not inherit them, then unregisters
    /// exactly the handlers Awake registered, pairing every Regist with an UnRegist.
    /// </summary>
    void OnDestroy()
    {
        CGlobalData.nDuplicateWipeItemTypeID = 0;
        CGlobalData.nDuplicateWipeMaxItemNum = 0;

        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("ShowDuplicateInfo", ShowDuplicateInfo);
        EventDispatcher.GameWorld.UnRegist("ShowDuplicateReady", ShowDuplicateReady);
        EventDispatcher.GameWorld.UnRegist("ShowDuplicateResult", ShowDuplicateResult);
        EventDispatcher.GameWorld.UnRegist("HideDuplicateWipe", HideDuplicateWipe);

        EventDispatcher.GameWorld.UnRegist("BackFromDuplicateInfoPanel", BackFromDuplicateInfoPanel);
        EventDispatcher.GameWorld.UnRegist("BuyNormalDuplicateTimesSucc", OnBuyNormalDuplicateTimesSucc);
        EventDispatcher.GameWorld.UnRegist("awardPrizeSync", UpdateDuplicateTimes);
        EventDispatcher.GameWorld.UnRegist("HideDuplicateInfo", HideDuplicateInfo);
        EventDispatcher.GameWorld.UnRegist("QueryDuplicateTimes", UpdateDuplicateTimes);
        EventDispatcher.GameWorld.UnRegist("SyncDuplicateTimes", UpdateDuplicateTimes);
    }

    object OnLoadUIComplete(params object[] objs)
    {
        // The first event argument is the loaded UI's resource ID. Any panel other than this one
        // returns at once.
        int nResID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nResID != CUIIDDefine.UI_DUPLICATE_INFO_PANEL_ID)
        {
            return null;
        }

        // A star count of 0 triggers a single-stage star query. The other two queries always run
        // so that the fight and buy counts are current, and their replies come back through the
        // sync events registered in Awake.
        if (CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID) == 0)
        {
            CData.duplicate.QuerySingleDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
        }
        CData.duplicate.QueryDuplicateFightTimesByID(CGlobalData.nDuplicateInfoCfgID);
        CData.duplicate.QueryDuplicateBuyTimesByID(CGlobalData.nDuplicateInfoCfgID);
        // Wipe model 1 opens straight into the wipe Ready view, but only if IsCanWipe agrees. In
        // every other case, including a failed IsCanWipe, the normal info view is shown.
        // SetDuplicateInfo runs on both paths so that the info view is filled before any later
        // switch back to it.
        if (CGlobalData.nDuplicateWipeModel == 1 && IsCanWipe())
        {
            SetDuplicateInfo();
            ShowDuplicateReady();
        }
        else
        {
            SetDuplicateInfo();
            m_goDuplicateInfo.SetActive(true);
            m_goDuplicateWipe.SetActive(false);
        }	

        return null;
    }

    /// <summary>
    /// Decides silently, with no tips, whether the panel may open directly in wipe mode. It
    /// branches on the config's nType (0 or 1) and not on nDuplicateModel, and returns false on a
    /// missing config, a zero step for that type, or a failed progress check. If nType is neither 0
    /// nor 1, both requirements stay 0 and the final test passes.
    /// </summary>
    bool IsCanWipe()
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            return false;
        }

        int nNeedStar = 0;        
        int nNeedVip = 0;
        if (duplicateConfig.nType == 0)
        {            
            if (CData.duplicate.nNormalDuplicateStep == 0 || Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), CGlobalData.nDuplicateInfoCfgID))
            {
                return false;
            }

            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                return false;
            }
            
            nNeedStar = CConfig.Config.GetNormalDuplicateWipeOneReqStar();
            nNeedVip = CConfig.Config.GetNormalDuplicateWipeOneReqVip();
            // With the continue option selected, the VIP requirement switches to the ten-wipe
            // value while the star requirement stays at the one-wipe value.
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nNeedVip = CConfig.Config.GetNormalDuplicateWipeTenReqVip();
            }
        }
        else if (duplicateConfig.nType == 1)
        {
            if (CData.duplicate.nEssenceDuplicateStep == 0 || Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), CGlobalData.nDuplicateInfoCfgID))
            {
                return false;
            }
            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                return false;
            }
            // Essence stages may also require a normal-stage prerequisite, checked against the
            // normal progress instead of the essence progress.
            if (duplicateConfig.nAskPreDuplicateID2 != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID2))
            {
                return false;
            }            
            nNeedStar = CConfig.Config.GetEssenceDuplicateWipeOneReqStar();
            nNeedVip = CConfig.Config.GetEssenceDuplicateWipeOneReqVip();
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nNeedVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            }
        }
        int nStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
        // Only failing both requirements blocks, so either enough stars or enough VIP is enough.
        // For example, with a need of 3 stars and VIP 2, a player with 2 stars and VIP 3 passes.
        if (nNeedStar > nStar && nNeedVip > CData.playerInfo.nVip)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Dispatching false on start makes sure a new panel does not open with clicks blocked. The two
    /// button handlers return early whenever CGlobalData.bDuplicateShieldClick is set.
    /// </summary>
    void Start()
    {
        EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
    }

    /// <summary>
    /// Switches to the wipe Ready view and fills it. OnClickWipeBtn blocks clicks just before
    /// calling this, and this method unblocks them once the view is up.
    /// </summary>
    void ShowDuplicateReady()
    {
        m_goDuplicateInfo.SetActive(false);
        m_goDuplicateWipe.SetActive(true);
        m_scriptReady.gameObject.SetActive(true);
        m_scriptResult.gameObject.SetActive(false);

        m_scriptReady.SetWipeReadyInfo();
        EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
    }

    public void SetDuplicateInfo()
    {
        // A missing config returns early and leaves every widget with its previous contents.
        CDuplicateTypeUnitConfig nDuplicateTypeInfo = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (nDuplicateTypeInfo == null)
        {
            return;
        }

        // The numbers and the name are joined with no separator before the name. For example,
        // chapter 2, index 5 and name N give "2-5N".
        m_labelTitle.text = nDuplicateTypeInfo.ChapterIndex + "-" + nDuplicateTypeInfo.nDuplicateIndex + nDuplicateTypeInfo.strName;

        CResManager.singleton.LoadDuplicateImageUIRes(m_iconDuplciateBg, nDuplicateTypeInfo.nMapIndex);
        // The sprite name is the model number as text, for example "1" for model 1, so the atlas
        // needs a sprite with each model's number as its name.
        m_spriteBG.spriteName = CGlobalData.nDuplicateModel.ToString();
        m_labelDuplicateName.text = nDuplicateTypeInfo.strName;
        int nStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
        // A star count of 2 turns on Star0 and Star1 and hides Star2. A count of 3 or more turns
        // on all three.
        for (int i = 0; i < 3; ++i)
        {
            if (i >= nStar)
            {
                m_listStar[i].gameObject.SetActive(false);
            }
            else
            {
                m_listStar[i].gameObject.SetActive(true);
            }            
        }

        m_labelRecommendNum.text = nDuplicateTypeInfo.nNeedForce.ToString();

        // This may hide the reset button when the left-times value is 999. The nLimitTimes check
        // below runs afterwards, so in this method the config decides whether the button is
        // finally shown.
        ChangeDuplicateFightTimes();

        m_labelCostStrength.text = nDuplicateTypeInfo.nStrengthReq.ToString();

        m_listConditionLabel[0].text = nDuplicateTypeInfo.strStarDesc1;
        m_listConditionLabel[1].text = nDuplicateTypeInfo.strStarDesc2; 
        m_listConditionLabel[2].text = nDuplicateTypeInfo.strStarDesc3;

        SetDuplicateAward();
        if (nDuplicateTypeInfo.nLimitTimes == 999)
        {
            m_goResetFightTimes.SetActive(false);
        }
        else
        {
            m_goResetFightTimes.SetActive(true);
        }
    }

    /// <summary>
    /// Builds the award list from one of two sources, first-clear awards or regular drop item
    /// types, applies any activity multiplier, and fills the four icon slots.
    /// </summary>
    void SetDuplicateAward()
    {
        List<AwardInfo> awardInfoList = new List<AwardInfo>();
        // The step for the current model is the progress to compare against: the normal step by
        // default, or the essence step when nDuplicateModel is 1.
        int nNowStep = CData.duplicate.nNormalDuplicateStep;
        if (CGlobalData.nDuplicateModel == 1)
        {
            nNowStep = CData.duplicate.nEssenceDuplicateStep;
        }

        bool bDuplicateAwardIsFirstAward = false;
        // An ID greater than the recorded step counts as not yet cleared, so the first-clear award
        // list is shown. A null list from config is replaced with an empty one so the slot loop
        // below can still run.
        if (CGlobalData.nDuplicateInfoCfgID > nNowStep)
        {
            awardInfoList = CConfig.Award.GetDuplicateFirstAwardList(CGlobalData.nDuplicateInfoCfgID);
            if (awardInfoList == null)
            {
                awardInfoList = new List<AwardInfo>();
            }
            if (awardInfoList.Count > 0)
            {
                bDuplicateAwardIsFirstAward = true;
                m_goFirstGet.SetActive(true);
            }
            else
            {
                m_goFirstGet.SetActive(false);
            }            
        }
        else
        {
            m_goFirstGet.SetActive(false);
            CDuplicateInfoUnitConfig nDuplicateInfoUnitConfig = CConfig.DuplicateInfo.GetDuplicateInfoByID(CGlobalData.nDuplicateInfoCfgID);
            if (nDuplicateInfoUnitConfig != null)
            {
                if (nDuplicateInfoUnitConfig.nItemTypeID1 != 0)
                {
                    AwardInfo award = new AwardInfo();
                    award.awardTypeID = nDuplicateInfoUnitConfig.nItemTypeID1;
                    award.awardValue = 0;
                    awardInfoList.Add(award);
                }
                if (nDuplicateInfoUnitConfig.nItemTypeID2 != 0)
                {
                    AwardInfo award = new AwardInfo();
                    award.awardTypeID = nDuplicateInfoUnitConfig.nItemTypeID2;
                    award.awardValue = 0;
                    awardInfoList.Add(award);
                }
                if (nDuplicateInfoUnitConfig.nItemTypeID3 != 0)
                {
                    AwardInfo award = new AwardInfo();
                    award.awardTypeID = nDuplicateInfoUnitConfig.nItemTypeID3;
                    award.awardValue = 0;
                    awardInfoList.Add(award);
                }
                if (nDuplicateInfoUnitConfig.nItemTypeID4 != 0)
                {
                    AwardInfo award = new AwardInfo();
                    award.awardTypeID = nDuplicateInfoUnitConfig.nItemTypeID4;
                    award.awardValue = 0;
                    awardInfoList.Add(award);
                }
            }
        }

        CDuplicateTypeUnitConfig duplicateTypeUnit = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        // Type 1 and type 0 stages look up their own activity multiplier. It stays 1.0 for other
        // types or a missing config.
        float fMultiple = 1.0f;
        if (duplicateTypeUnit != null)
        {
            if (duplicateTypeUnit.nType == 1)
            {
                fMultiple = CConfig.ActivityType.GetCopyDoubleAward(54);
            }
            else if(duplicateTypeUnit.nType == 0)
            {
                fMultiple = CConfig.ActivityType.GetCopyDoubleAward(53);
            }
        }
        // First-clear awards always show their base amounts, whatever activity multiplier was
        // found.
        if (bDuplicateAwardIsFirstAward)
        {
            fMultiple = 1.0f;
        }

        for (int i = 0; i < MAX_DUPLICATE_INFO_SHOW_AWARD_COUNT; ++i)
        {
            if (i >= awardInfoList.Count)
            {
                m_listAward[i].gameObject.SetActive(false);
            }
            else
            {
                m_listAward[i].gameObject.SetActive(true);
                // The scaled count is truncated toward zero by the int cast. For example, a value
                // of 3 with a multiplier of 1.5 gives 4.5, shown as 4.
                m_listAward[i].SetData(awardInfoList[i].awardTypeID, 0, (int)(awardInfoList[i].awardValue * fMultiple));
            }
        }
    }

    /// <summary>
    /// Runs the full list of wipe checks in order: click shield, role availability, config, cleared
    /// progress, prerequisites, stars or VIP, strength, level, and remaining wipe count. Each
    /// failure shows its own tip and returns. Only when all pass are clicks blocked and the Ready
    /// view opened.
    /// </summary>
    void OnClickWipeBtn(GameObject go)
    {
        if (CGlobalData.bDuplicateShieldClick)
        {
            return;
        }

        if (!CData.role.HaveDuplicateAttRole())
        {
            CUIPanelContral.ShowTipByKey("not_engough_role");
            return;
        }

        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            return;
        }
        int nNeedStar = 0;
        int nNeedVip = 0;
        if (CGlobalData.nDuplicateModel == 0)
        {
            // Unlike IsCanWipe, this branches on nDuplicateModel, and it checks that the stage
            // itself falls within the cleared step.
            if (CData.duplicate.nNormalDuplicateStep == 0 || !Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nNormalDuplicateStep))
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }
            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                // The prerequisite ID is split into two numbers for the tip. For example, 12345
                // gives 12345 / 1000 % 100 = 12 and 12345 / 10 % 100 = 34.
                CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", duplicateConfig.nAskPreDuplicateID / 1000 % 100, duplicateConfig.nAskPreDuplicateID / 10 % 100);
                return;
            }            

            nNeedStar = CConfig.Config.GetNormalDuplicateWipeOneReqStar();
            nNeedVip = CConfig.Config.GetNormalDuplicateWipeOneReqVip();
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nNeedVip = CConfig.Config.GetNormalDuplicateWipeTenReqVip();
            }
        }
        else if(CGlobalData.nDuplicateModel == 1)
        {
            if (CData.duplicate.nEssenceDuplicateStep == 0 || !Utils.CheckDuplicateProcess(CGlobalData.nDuplicateInfoCfgID, CData.duplicate.nEssenceDuplicateStep))
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_first_condition");
                return;
            }
            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                CUIPanelContral.ShowTipByKey("duplicate_start_essence_condition", duplicateConfig.nAskPreDuplicateID / 1000 % 100, duplicateConfig.nAskPreDuplicateID / 10 % 100);
                return;
            }
            if (duplicateConfig.nAskPreDuplicateID2 != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID2))
            {
                CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", duplicateConfig.nAskPreDuplicateID2 / 1000 % 100, duplicateConfig.nAskPreDuplicateID2 / 10 % 100);
                return;
            }            

            nNeedStar = CConfig.Config.GetEssenceDuplicateWipeOneReqStar();            
            nNeedVip = CConfig.Config.GetEssenceDuplicateWipeOneReqVip();
            if (CGlobalData.bSelectDuplicateWipeContinueTick)
            {
                nNeedVip = CConfig.Config.GetEssenceDuplicateWipeTenReqVip();
            }
        }
        // Continuous wipes need the ten-wipe VIP level and ignore stars. A single wipe passes with
        // either the star count or the VIP level, and the tip lists both requirements.
        if (CGlobalData.bSelectDuplicateWipeContinueTick)
        {
            if (nNeedVip > CData.playerInfo.nVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip", nNeedVip);
                return;
            }
        }
        else
        {
            int nNowStar = CData.duplicate.GetDuplicateStar(CGlobalData.nDuplicateInfoCfgID);
            if (nNowStar < nNeedStar && CData.playerInfo.nVip < nNeedVip)
            {
                CUIPanelContral.ShowTipByKey("duplicate_wipe_ask_vip_or_star", nNeedStar, nNeedVip);
                return;
            }
        }

        // A strength shortfall opens the purchase panel instead of showing a tip.
        if (CData.playerInfo.nStrength < duplicateConfig.nStrengthReq)
        {
            CUIPanelContral.ShowStrengthBuyPanel();
            return;
        }
        if (CData.playerInfo.nLev < duplicateConfig.nLevReq)
        {
            CUIPanelContral.ShowTipByKey("DuplicateStartLevReq", duplicateConfig.nLevReq);
            return;
        }

        int nWipeTimes = Utils.GetDuplicateWipeTimes();
        if (0 >= nWipeTimes)
        {
            CUIPanelContral.ShowTipByKey("duplcate_fight_times_max");
            return;
        }        

        EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", true);
        ShowDuplicateReady();
    }

    /// <summary>
    /// Shows shielding is turned on before any check runs and turned off again on every exit path,
    /// including success, so a failed check never leaves clicks blocked.
    /// </summary>
    void OnClickStartBtn(GameObject go)
    {
        if (CGlobalData.bDuplicateShieldClick)
        {
            return;
        }
        CSoundManager.singleton.PlayBattleEffect();
        EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", true);

        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
            return;
        }
        if (CData.playerInfo.nLev < duplicateConfig.nLevReq)
        {
            EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
            CUIPanelContral.ShowTipByKey("fightNMRQLevLimitTip", duplicateConfig.nLevReq);
            return;
        }
        if (CData.playerInfo.nStrength < duplicateConfig.nStrengthReq)
        {
            EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
            CUIPanelContral.ShowStrengthBuyPanel();
            return;
        }
        if (CGlobalData.nDuplicateModel == 1)
        {
            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetEssenceMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
                // Both tips in this method pass the current stage's chapter (ChapterID % 100) and
                // index, not the prerequisite's numbers. For example, ChapterID 103 gives 3.
                CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", duplicateConfig.ChapterID % 100, duplicateConfig.nDuplicateIndex);
                return;
            }
        }
        else
        {
            if (duplicateConfig.nAskPreDuplicateID != 0 && Utils.CheckDuplicateProcess(CData.duplicate.GetNormalMaxDuplicateID(), duplicateConfig.nAskPreDuplicateID))
            {
                EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
                CUIPanelContral.ShowTipByKey("duplicate_start_normal_condition", duplicateConfig.ChapterID % 100, duplicateConfig.nDuplicateIndex);
                return;
            }
        }

        // Requires at least one fight left, unless the config's nLimitTimes is 999.
        if (!CheckCanFightByFightTimes(1))
        {
            EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
            CUIPanelContral.ShowTipByKey("duplcate_fight_times_max");
            return;
        }
        if (CData.role.GetDuplicateBattleRoleCount() < duplicateConfig.nLimitHeroCount)
        {
            EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
            CUIPanelContral.ShowTipByKey("not_engough_role");
            return;
        }

        // The model-specific ID records which stage was entered. It is written before
        // EnterDuplicate, and the panel is destroyed afterwards rather than popped.
        if (CGlobalData.nDuplicateModel == 1)
        {
            CGlobalData.nShowEssenceDuplicateID = CGlobalData.nDuplicateInfoCfgID;
        }
        else
        {
            CGlobalData.nShowNormalDuplicateID = CGlobalData.nDuplicateInfoCfgID;
        }
        EventDispatcher.GameWorld.DispatchEvent("DuplicateShieldClick", false);
        CData.duplicate.EnterDuplicate(CGlobalData.nDuplicateInfoCfgID);
        CUIManager.singleton.DestroyUI(gameObject);
    }

    /// <summary>
    /// The parameter is not used, which lets HideDuplicateInfo call this with null. Resetting the
    /// wipe globals, including nDuplicateWipeModel, keeps the next panel open from starting in wipe
    /// mode.
    /// </summary>
    void OnMaskClick(GameObject obj)
    {
        CGlobalData.nDuplicateWipeItemTypeID = 0;
        CGlobalData.nDuplicateWipeMaxItemNum = 0;
        CGlobalData.nDuplicateWipeModel = 0;

        CUIManager.singleton.PopUIPanel(gameObject);
    }

    /// <summary>
    /// A missing config blocks the fight. An nLimitTimes of 999 always allows it. Otherwise the
    /// left count must be at least the requested amount, so a left count of 0 with a request of 1
    /// returns false.
    /// </summary>
    bool CheckCanFightByFightTimes(int nAskLeftFightTimes)
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            return false;
        }

        if (duplicateConfig.nLimitTimes == 999)
        {
            return true;
        }

        int nCanFightTimes = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);
        if (nCanFightTimes >= nAskLeftFightTimes)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Updates only the fight-count label, and may hide the reset button. It never shows the
    /// button, so once it is hidden here, only SetDuplicateInfo shows it again.
    /// </summary>
    void ChangeDuplicateFightTimes()
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            m_goResetFightTimes.SetActive(false);
            return;
        }

        int nTimes = Utils.GetDuplicateLeftTimes(CGlobalData.nDuplicateInfoCfgID);
        // A left-times value of 999 shows the text under the duplicate_fight_times_no_limit key
        // instead of the number.
        if (nTimes == 999)
        {
            m_labelFightTimes.text = CConfig.CString.GetStr("duplicate_fight_times_no_limit");
            m_goResetFightTimes.SetActive(false);
        }
        else
        {
            m_labelFightTimes.text = nTimes.ToString();
        }
    }

    /// <summary>
    /// Returns from the wipe view to the info view. When bShowTipReturnFromDuplicate is set, the
    /// whole panel is popped instead. OnClickWipeMaskEvent also calls this, with null.
    /// </summary>
    object ShowDuplicateInfo(params object[] objs)
    {
        if (CGlobalData.bShowTipReturnFromDuplicate)
        {
            CUIManager.singleton.PopUIPanel(gameObject);
            return null;
        }

        m_goDuplicateInfo.SetActive(true);
        m_goDuplicateWipe.SetActive(false);

        return null;
    }
    
    object ShowDuplicateReady(params object[] objs)
    {
        ShowDuplicateReady();

        return null;
    }

    /// <summary>
    /// Switches to the wipe Result view. This handler fills nothing itself, so the Result component
    /// must already hold its data.
    /// </summary>
    object ShowDuplicateResult(params object[] objs)
    {
        m_goDuplicateInfo.SetActive(false);
        m_goDuplicateWipe.SetActive(true);
        m_scriptReady.gameObject.SetActive(false);
        m_scriptResult.gameObject.SetActive(true);
        return null;
    }

    /// <summary>
    /// Ending the wipe closes the whole panel, not just the wipe view.
    /// </summary>
    object HideDuplicateWipe(params object[] objs)
    {
        CUIManager.singleton.PopUIPanel(gameObject);
        return null;
    }

    /// <summary>
    /// The panel is popped in both cases. BackFromDuplicatePanel is dispatched only when
    /// bShowTipReturnFromDuplicate is not set.
    /// </summary>
    object BackFromDuplicateInfoPanel(params object[] objs)
    {
        if (CGlobalData.bShowTipReturnFromDuplicate)
        {
            CUIManager.singleton.PopUIPanel(gameObject);
            return null;
        }

        CUIManager.singleton.PopUIPanel(gameObject);
        EventDispatcher.GameWorld.DispatchEvent("BackFromDuplicatePanel");
        return null;
    }

    void OnAddFightTimes(GameObject obj)
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig != null)
        {
            if (duplicateConfig.nLimitTimes != 999 && CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) <= 0)
            {
                CUIPanelContral.ShowTipByKey("duplicate_essence_buy_tips");
                return;
            }
        }
               
        CUIPanelContral.ShowDuplicateResetTimeBuyPanel();
    }

    /// <summary>
    /// For a stage whose nLimitTimes is not 999, a stored fight-times value of 0 or less shows a
    /// tip instead of the purchase panel. A missing config goes straight to the purchase panel.
    /// </summary>
    void OnResetFightTimes(GameObject go)
    {

        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig != null)
        {
            if (duplicateConfig.nLimitTimes != 999 && CData.duplicate.GetDuplicateFightTimes(CGlobalData.nDuplicateInfoCfgID) <= 0)
            {
                CUIPanelContral.ShowTipByKey("duplicate_essence_buy_tips");
                return;
            }
        }

        CUIPanelContral.ShowDuplicateResetTimeBuyPanel();
    }

    void OnClickWipeMaskEvent(GameObject go)
    {
        if (m_scriptReady.gameObject.activeSelf)
        {
            ShowDuplicateInfo(null);
        }
    }

    void DealNotEnoughFightTimes()
    {
        CDuplicateTypeUnitConfig duplicateConfig = CConfig.DuplicateType.GetDuplicateTypeByID(CGlobalData.nDuplicateInfoCfgID);
        if (duplicateConfig == null)
        {
            return;
        }

        int nFunID = 3004;
        if (CGlobalData.nDuplicateModel == 1)
        {
            nFunID = 3020;
        }
        CFunConfigUnitConfig funConfig = Utils.GetHeroVipFunConfigUnit(nFunID);
        if (funConfig == null)
        {
            return;
        }
        int nMaxResetTimes = 0;
        int nNextBuyStrengthCost = 0;
        int nHasResetTimes = CData.duplicate.GetNormalDuplicateBuyTimes(CGlobalData.nDuplicateInfoCfgID);
        nMaxResetTimes = funConfig.nFunTimes;
        nNextBuyStrengthCost = funConfig.GetFunFeeByTimes(nHasResetTimes);
        string strTitle = CConfig.CString.FormatStr("duplicate_reset_fight_times");
        string strText = "\n\n" + CConfig.CString.FormatStr("duplicate_buy_fight_times_essence", nNextBuyStrengthCost, duplicateConfig.nLimitTimes);        
        strText += "\n\n";
        if (nMaxResetTimes <= nHasResetTimes)
        {
            if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                CGlobalData.vecItemPos = new Vector3(-80.0f, 39.0f, 0.0f);
                CFunConfigUnitConfig config = CConfig.FunConfig.GetVipFunConfigUnit(3001, CData.playerInfo.nVip + 1);
                if (config != null)
                {
                    strText += CConfig.CString.FormatStr("buyStrengthTipNoTimes",
                        nHasResetTimes, CData.playerInfo.nVip + 1, (config.nFunTimes - nMaxResetTimes));
                }                
            }
            else
            {
                strText += CConfig.CString.FormatStr("buyStrengthTipOver");
                CGlobalData.vecItemPos = new Vector3(-80.0f, 25.0f, 0.0f);
            }
        }
        else
        {
            CGlobalData.vecItemPos = new Vector3(-80.0f, 25.0f, 0.0f);
            if (CData.playerInfo.nVip < 1)
            {
                strText += CConfig.CString.FormatStr("buyStrengthTipNoVIP", nMaxResetTimes - nHasResetTimes, nMaxResetTimes);
            }
            else if (CData.playerInfo.nVip < CConfig.VIP.GetMaxVIPLevel())
            {
                strText += CConfig.CString.FormatStr("buyStrengthTipHasVIP",
                    nMaxResetTimes - nHasResetTimes, nMaxResetTimes);
            }
            else
            {
                strText += CConfig.CString.FormatStr("buyStrengthTipMaxVIP",
                    nMaxResetTimes - nHasResetTimes, nMaxResetTimes);
            }
        }
        CGlobalData.nItemTypeID = 2;
        CUIPanelContral.ShowConfirmDialogWithOKCancel(strTitle, strText, OnOkBuyDuplicateFightTimes, OnCancleBuy);
    }

    /// <summary>
    /// Picks the function ID by model, then checks the fee for the current buy count before sending
    /// the purchase request. If the fee check fails, it returns without sending anything.
    /// </summary>
    public void OnOkBuyDuplicateFightTimes()
    {
        int nFunID = 3004;
        if (CGlobalData.nDuplicateModel == 1)
        {
            nFunID = 3020;
        }
        bool bEnough = Utils.CheckHeroVipFunConfigFeeEnough(nFunID, CData.duplicate.GetNormalDuplicateBuyTimes(CGlobalData.nDuplicateInfoCfgID));
        if (!bEnough)
        {
            return;
        }

        CData.duplicate.BuyNormalDuplicateTimesAsk(CGlobalData.nDuplicateInfoCfgID);
    }

    public void OnCancleBuy()
    {

    }

    /// <summary>
    /// After a successful purchase, refreshes the label and queries the buy count again, so the
    /// next fee is worked out from the updated count.
    /// </summary>
    object OnBuyNormalDuplicateTimesSucc(params object[] objs)
    {
        ChangeDuplicateFightTimes();
        CData.duplicate.QueryDuplicateBuyTimesByID(CGlobalData.nDuplicateInfoCfgID);
        return null;
    }

    object UpdateDuplicateTimes(params object[] objs)
    {
        ChangeDuplicateFightTimes();

        return null;
    }

    /// <summary>
    /// Closes the panel through the same path as the mask and close button, including the reset of
    /// the wipe globals.
    /// </summary>
    object HideDuplicateInfo(params object[] objs)
    {
        OnMaskClick(null);

        return null;
    }
}
