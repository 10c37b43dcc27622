/*
 * Shows one map node bound to a stage ID and the award ID after it, choosing its sprite, name,
 * highlight effects and chest look from CData.duplicate.nExpeditionDuplicateStep. Init sets both
 * IDs and refreshes the node. A click on the node dispatches the challenge event. A click on the
 * chest either claims it, opens the chest panel, or previews its contents scaled by activity and
 * privilege multipliers. The sweep effect object is built once in CreateUI and replayed only when
 * Init receives a matching nonzero sweep ID.
 */
using UnityEngine;

public class RedCloudZhenItem : MonoBehaviour
{
    /// <summary>
    /// Sprite "z" marks stages above the step and "z1" stages at or below it; b1..b4 are chest
    /// styles chosen by drop type.
    /// </summary>
    private const string kStrZhenName = "z";
    private const string kStrZhenName1 = "z1";
    private const string kStrAwardName1 = "b1";
    private const string kStrAwardName2 = "b2";
    private const string kStrAwardName3 = "b3";
    private const string kStrAwardName4 = "b4";

    private const string kStrFxSweep = "UI_SaoDangGuanQia";

    private bool m_bLoadFX = false;

    private UISprite m_spriteZhen;
    private UISprite m_spriteAward;
    private UILabel m_labelName;
    private GameObject m_goGetAward;
    private GameObject m_fxZhen;
    private GameObject m_fxBox;
    private GameObject m_fxSweep;

    private int m_duplicateID;
    private int m_awardDuplicateID;

    /// <summary>
    /// Returns null only for null input; otherwise it reuses the existing component, so repeated
    /// calls never stack duplicates.
    /// </summary>
    public static RedCloudZhenItem Get(GameObject go)
    {
        RedCloudZhenItem zhenItem = null;
        if (go != null)
        {
            zhenItem = go.GetComponent<RedCloudZhenItem>();
            if (zhenItem == null)
            {
                zhenItem = go.AddComponent<RedCloudZhenItem>();
            }
        }

        return zhenItem;
    }

    void Awake()
    {
        // The lookups come before the click bindings; "Award" clicks go to the chest handler and
        // clicks on the node itself go to OnClickZhen.
        CreateUI();

        Utils.UIOnClick(gameObject, "Award", OnClickAward);

        Utils.UIOnClick(gameObject, OnClickZhen);
    }


    void CreateUI()
    {
        //sprite zhen
        m_spriteZhen = gameObject.GetComponent< UISprite>();

        //sprite award
        m_spriteAward = Utils.FindChildComponentByPath<UISprite>(gameObject, "Award");

        //label name
        m_labelName = Utils.FindChildComponentByPath<UILabel>(gameObject, "LabelName");

        //go get award
        m_goGetAward = Utils.FindChildByPath(gameObject, "Award/Label");

        //fx zhen
        m_fxZhen = Utils.FindChildByPath(gameObject, "UI_YuanZheng");
        // Both effect children must exist under the node; they start hidden and UpdateUI toggles
        // them.
        m_fxZhen.SetActive(false);

        //fx box
        m_fxBox = Utils.FindChildByPath(gameObject, "Award/UI_BaoXiang_2");
        m_fxBox.SetActive(false);

        //fx sweep
        if (m_fxSweep == null)
        {
            // Empty container for the sweep effect, placed at the node's local origin with
            // identity rotation, unit scale and the node's layer so the loaded effect lines up. It
            // stays hidden until Init triggers it.
            m_fxSweep = new GameObject();
            m_fxSweep.transform.parent = this.transform;
            m_fxSweep.transform.localPosition = Vector3.zero;
            m_fxSweep.transform.localRotation = Quaternion.identity;
            m_fxSweep.transform.localScale = Vector3.one;
            m_fxSweep.layer = gameObject.layer;
            m_fxSweep.name = kStrFxSweep;
            m_fxSweep.SetActive(false);

            CUIManager.singleton.LoadUIEffectToScene(m_fxSweep, kStrFxSweep);
        }

    }

    /// <summary>
    /// Compares both IDs with the step. Example: at step 660004, stages 660001 and 660003 use "z1",
    /// 660005 gets the highlight, and 660003 shows the box effect.
    /// </summary>
    void UpdateUI()
    {
        //zhen
        if (m_duplicateID <= CData.duplicate.nExpeditionDuplicateStep)
        {
            m_spriteZhen.spriteName = kStrZhenName1;
        }
        else
        {
            m_spriteZhen.spriteName = kStrZhenName;
        }

        //name
        CDuplicateTypeUnitConfig duplicateTypeUnitCfg = CConfig.DuplicateType.GetDuplicateTypeByID(m_duplicateID);
        if (duplicateTypeUnitCfg != null)
        {
            m_labelName.text = duplicateTypeUnitCfg.strName;
        }

        //fx zhen
        if ((CData.duplicate.nExpeditionDuplicateStep == 0 && m_duplicateID == 660001) || m_duplicateID == CData.duplicate.nExpeditionDuplicateStep + 1)
        {
            // Highlights the next stage to play, step+1; step 0 is handled separately so that
            // 660001 is highlighted at the start.
            m_fxZhen.SetActive(true);
        }
        else
        {
            m_fxZhen.SetActive(false);
        }

        //fx box
        if (m_duplicateID == CData.duplicate.nExpeditionDuplicateStep)
        {
            // The stage equal to the step has just been cleared, and its award (stage+1) is next.
            m_fxBox.SetActive(true);
        }
        else
        {
            m_fxBox.SetActive(false);
        }

        ExButton btnGetAward = m_spriteAward.gameObject.GetComponent<ExButton>();

        //sprite award box
        bool bGray = false;
        duplicateTypeUnitCfg = CConfig.DuplicateType.GetDuplicateTypeByID(m_awardDuplicateID);
        if (duplicateTypeUnitCfg != null)
        {
            // The drop type picks the chest sprite; unknown types keep the previous sprite and
            // only log.
            if (duplicateTypeUnitCfg.nLuckDropType == 29)
            {
                m_spriteAward.spriteName = kStrAwardName1;
            }
            else if (duplicateTypeUnitCfg.nLuckDropType == 30)
            {
                m_spriteAward.spriteName = kStrAwardName2;
            }
            else if (duplicateTypeUnitCfg.nLuckDropType == 31)
            {
                m_spriteAward.spriteName = kStrAwardName3;
            }
            else if (duplicateTypeUnitCfg.nLuckDropType == 33)
            {
                m_spriteAward.spriteName = kStrAwardName4;
            }
            else
            {
                Logger.Out("can not find luck draw award box type by id : " + duplicateTypeUnitCfg.nLuckDropType,
                    LogLevel.DEBUG, 1);
            }
            
            // bGray is set when the award lies beyond the step, or when it is a type-33 award at
            // the step with continue draws still needed. Example: nFunTimes 5 and 3 draws leaves
            // 2, so bGray is set. bGray true hides the claim label and sets isGrayModel false;
            // false does the reverse.
            if (m_awardDuplicateID > CData.duplicate.nExpeditionDuplicateStep)
            {
                bGray = true;
            }
            else if (m_awardDuplicateID == CData.duplicate.nExpeditionDuplicateStep &&
                duplicateTypeUnitCfg.nLuckDropType == 33)
            {
                int nBoxContinueTimes = CData.duplicate.nExpeditionBoxContinueDrawTimes;
                CFunConfigUnitConfig funCfg = Utils.GetHeroVipFunConfigUnit(3023);
                if (funCfg != null)
                {
                    int nNeedContinueTimes = funCfg.nFunTimes - nBoxContinueTimes;
                    if (nNeedContinueTimes > 0)
                    {
                        bGray = true;
                    }
                }
            }
        }

        if (bGray == true)
        {
            btnGetAward.isGrayModel = false;
            m_goGetAward.SetActive(false);
        }
        else
        {
            btnGetAward.isGrayModel = true;
            m_goGetAward.SetActive(true);
        }
    }

    public void Init(int duplicateId, int awradDuplicateId,int lastSweepDuplicateId)
    {
        m_duplicateID = duplicateId;
        m_awardDuplicateID = awradDuplicateId;

        UpdateUI();

        // Turning the effect off and on restarts it even if it was already active; ID 0 never
        // triggers it.
        if (lastSweepDuplicateId == duplicateId && lastSweepDuplicateId != 0)
        {
            m_fxSweep.SetActive(false);
            m_fxSweep.SetActive(true);
        }
    }

    /// <summary>
    /// Does nothing when the award has no config. A type-33 award at the step reopens the full
    /// chest view; other claimed awards do nothing.
    /// </summary>
    void OnClickAward(GameObject go)
    {
        CDuplicateTypeUnitConfig duplicateTypeUnitCfg = CConfig.DuplicateType.GetDuplicateTypeByID(m_awardDuplicateID);
        if (duplicateTypeUnitCfg != null)
        {
            // An award above the step is unclaimed and becomes the selected ID. If this node's
            // stage equals the step, the claim is sent: type 33 opens the chest panel and clears
            // the single-reward flag, and other types set the flag that the panel's sweep chain
            // reads. Otherwise only a preview is shown.
            if (m_awardDuplicateID > CData.duplicate.nExpeditionDuplicateStep)
            {
                CData.duplicate.nExpeditionSelectedDuplicateid = m_awardDuplicateID;
                if (m_duplicateID == CData.duplicate.nExpeditionDuplicateStep)
                {
                    CData.duplicate.QueryAwardExpedition(m_awardDuplicateID);

                    if (duplicateTypeUnitCfg.nLuckDropType == 33)
                    {
                        CData.duplicate.iSeletedRewardOne = false;
                        //show box panel
                        EventDispatcher.GameWorld.DispatchEvent("event_show_expedition_chest_panel_base",
                            m_awardDuplicateID);
                    }
                    else
                    {
                        CData.duplicate.iSeletedRewardOne = true;
                    }
                }
                else
                {
                    var lst = new System.Collections.Generic.List<AwardInfo>();
                    // Preview amounts are scaled by the activity multiplier, and award type 21
                    // also by 1 + privilege * 0.001, then truncated. Example: 100 with multiplier
                    // 2 and privilege 500 gives 100 * 2 * 1.5 = 300. Without a config an empty
                    // list is shown.
                    CAwardUnitConfig cfg = CConfig.Award.GetUniqueAwardByTypeID(CAwardConfig.AWARD_TYPE_EXPEDITION_DUPLICATE_PRIZE, m_awardDuplicateID);
                    if (cfg != null)
                    {
                        lst = cfg.GetAwardList(false);
                        var acti = CConfig.ActivityType.GetCopyDoubleAward(ActivityType.TYPE_CopyAward);
                        float vipacti = 1 + CData.playerInfo.GetPrivilegeAddExpeditionScore() * 0.001f;
                        for (int i = 0; i < lst.Count; ++i)
                        {
                            if (lst[i].awardTypeID == 21)
                            {
                                lst[i].awardValue = (int)(lst[i].awardValue * acti * vipacti);
                            }
                            else
                            {
                                lst[i].awardValue = (int)(lst[i].awardValue * acti);
                            }
                        }
                    }

                    CUIPanelContral.ShowBoxAwardTipsPanel(lst);
                }
            }
            else if (m_awardDuplicateID == CData.duplicate.nExpeditionDuplicateStep &&
                     duplicateTypeUnitCfg.nLuckDropType == 33)
            {
                //show box panel
                EventDispatcher.GameWorld.DispatchEvent("event_show_expedition_chest_panel_full",
                    m_awardDuplicateID);
            }
        }
    }

    void OnClickZhen(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("event_show_expedition_challenge_panel", m_duplicateID);
    }

    /// <summary>
    /// Returns 0 when the current award ID has no config. Otherwise: round = ceil((nDuplicateId %
    /// 100) / 2), forced to 1 outside 1..15, and cost = 5000 * round + 255 * level + 8000. Example:
    /// 660007 at level 40 gives round 4, so 20000 + 10200 + 8000 = 38200.
    /// </summary>
    private int GetDuplicateGainMoney(int nUserLev, int nDuplicateId)
    {
        int nCost = 0;

        CDuplicateTypeUnitConfig duplicateTypeUnitCfg = CConfig.DuplicateType.GetDuplicateTypeByID(m_awardDuplicateID);
        if (duplicateTypeUnitCfg != null)
        {
            int nGuanqia = nDuplicateId % 100;
            int nRoundNum = Mathf.CeilToInt(nGuanqia / 2f);

            if (nRoundNum <= 0 ||nRoundNum > 15)
            {
                nRoundNum = 1;
            }

            nCost = 5000 * nRoundNum + 255 * nUserLev + 8000;
        }

        return nCost;
    }
}
