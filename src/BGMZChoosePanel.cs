/*
 * Drives the choose-duplicate panel: it shows progress through eight steps and up to three
 * candidate duplicates, and starts a battle or a sweep on the selected one, depending on
 * CGlobalData.bgmzChooseType. Awake caches the child widgets and registers three events. UpdateUI
 * runs when this panel's LoadUIComplete arrives; it fills the candidate cards, the eight step
 * markers and their award slots, then selects the first candidate. A card click comes back as the
 * BGMZChoosePanelChooseDuplicate event, which stores the id in nDuplicateID and calls UpdateAward.
 * The battle and sweep buttons act on nDuplicateID, which is 0 when nothing is selected.
 */
using System;
using UnityEngine;

public class BGMZChoosePanel : MonoBehaviour {

    /// <summary>
    /// Item count shown for the award preview that UpdateAward puts in the next step's slot.
    /// </summary>
    private const int DEFAULT_AWARD_ITEM_AMOUNT = 1;
    /// <summary>
    /// Number of steps and award slots, the denominator of the progress label, and the occupied
    /// count at which sweeping is treated as finished.
    /// </summary>
    private const int MAX_BGMZ_DUPLICATE = 8;
    private const float EFFECT_POZHEN_TIME = 1.8f;

    /// <summary>
    /// Currently selected duplicate id, shared by UpdateAward and both button handlers; 0 means
    /// nothing is selected, and the buttons then do nothing.
    /// </summary>
    private int nDuplicateID;
    /// <summary>
    /// Sweep price set by UpdateSweepUI; it stays 0 outside sweep mode, after all steps are done,
    /// or when the price config is missing.
    /// </summary>
    private int nSweepCost;
    private UILabel uiLabelPrecent;
    private UILabel labelSweepCost;
    private BGMZChoosePanelSubDuplicate uiSubDuplicate1;
    private BGMZChoosePanelSubDuplicate uiSubDuplicate2;
    private BGMZChoosePanelSubDuplicate uiSubDuplicate3;
    /// <summary>
    /// Indexed by step: slot i belongs to lstBGMZDuplicateID[i], and slot Count is the next step to
    /// be taken.
    /// </summary>
    private ItemIconObject[] uiSubAwardItem = new ItemIconObject[MAX_BGMZ_DUPLICATE];
    private BGMZChoosePanelSubDuplicateStep[] uiSubStep = new BGMZChoosePanelSubDuplicateStep[MAX_BGMZ_DUPLICATE];

    /// <summary>
    /// The Src objects are hidden templates; the matching non-Src fields hold the live clone, and
    /// UpdateAward destroys the old clone before making a new one, so at most one of each exists.
    /// </summary>
    private GameObject objChooseEffectSrc;
    private GameObject objChooseEffect;
    private GameObject objAwardBgEffectSrc;
    private GameObject objAwardBgEffect;

    GameObject goSweepTitle;
    GameObject goMask;
    GameObject goMain;
    GameObject goBtnBattle;
    GameObject goBtnSweep;

    void Awake() {
        goMask = this.transform.FindChild("sprMask").gameObject;
        // Clicking the mask closes the panel through OnClickMaskEvent.
        Utils.UIOnClick(goMask, OnClickMaskEvent, true);

        Transform transMain = this.transform.FindChild("MainPanel");
        goMain = transMain.gameObject;
        Transform transChoose = transMain.FindChild("Choose");

        // 副本占领进度String
        uiLabelPrecent = transChoose.FindChild("pro").GetComponent<UILabel>();
        for (int nIndex = 0; nIndex < MAX_BGMZ_DUPLICATE; ++nIndex) {
            string strPath = string.Format("AwardList/AwardItem{0:d}", nIndex + 1);
            uiSubAwardItem[nIndex] = transChoose.FindChild(strPath).GetComponent<ItemIconObject>();
        }

        uiSubDuplicate1 = transMain.FindChild("Duplicate1").GetComponent<BGMZChoosePanelSubDuplicate>();
        uiSubDuplicate2 = transMain.FindChild("Duplicate2").GetComponent<BGMZChoosePanelSubDuplicate>();
        uiSubDuplicate3 = transMain.FindChild("Duplicate3").GetComponent<BGMZChoosePanelSubDuplicate>();
        // 八卦特效
        objChooseEffectSrc = transChoose.FindChild("UI_BaGua").gameObject;
        // The template is hidden so that only its clones under a step are visible.
        objChooseEffectSrc.SetActive(false);
        // 奖励背景特效
        objAwardBgEffectSrc = transChoose.FindChild("AwardList/UI_WuPingGuangXiao").gameObject;
        objAwardBgEffectSrc.SetActive(false);

        for (int nIndex = 0; nIndex < MAX_BGMZ_DUPLICATE; ++nIndex) {
            string nIndexStr = string.Format("step{0:d}", nIndex + 1);
            uiSubStep[nIndex] = transChoose.FindChild(nIndexStr).GetComponent<BGMZChoosePanelSubDuplicateStep>();
        }

        goBtnBattle = Utils.FindChildByPath(transChoose.gameObject, "btn_battle", true);
        Utils.UIOnClick(goBtnBattle, OnClickBtnBattle, true);
        // Both buttons start hidden; at most one is shown below, and neither is shown if the
        // choose type is neither BATTLE nor SWEEP.
        goBtnBattle.SetActive(false);
        goBtnSweep = Utils.FindChildByPath(transChoose.gameObject, "btn_sweep", true);
        Utils.UIOnClick(goBtnSweep, OnClickBtnSweep, true);
        goBtnSweep.SetActive(false);
        labelSweepCost = Utils.FindChildComponentByPath<UILabel>(goBtnSweep, "label_sweep_cost", true);

        if(CGlobalData.bgmzChooseType == CommonDefine.BGMZ_CHOOSE_TYPE.BATTLE){
            goBtnBattle.SetActive(true);
        }
        else if(CGlobalData.bgmzChooseType == CommonDefine.BGMZ_CHOOSE_TYPE.SWEEP){
            goBtnSweep.SetActive(true);
        }

        GameObject goBattleTitle = Utils.FindChildByPath(transChoose.gameObject, "title_battle", true);
        goBattleTitle.SetActive(false);
        goSweepTitle = Utils.FindChildByPath(transChoose.gameObject, "title_sweep", true);
        goSweepTitle.SetActive(false);

        if (CGlobalData.bgmzChooseType == CommonDefine.BGMZ_CHOOSE_TYPE.BATTLE) {
            goBattleTitle.SetActive(true);
        } else if (CGlobalData.bgmzChooseType == CommonDefine.BGMZ_CHOOSE_TYPE.SWEEP) {
            goSweepTitle.SetActive(true);
        }

        // Every registration here has a matching UnRegist in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("BGMZChoosePanelChooseDuplicate", OnChooseDuplicate);
        EventDispatcher.GameWorld.Regist("strActBGMZSweep", OnActBgmzSweep);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("BGMZChoosePanelChooseDuplicate", OnChooseDuplicate);
        EventDispatcher.GameWorld.UnRegist("strActBGMZSweep", OnActBgmzSweep);
    }

    private object OnLoadUIComplete(params object[] objs) {
        // LoadUIComplete fires for every panel; parameter 0 is the panel id, so only this panel's
        // load triggers a refresh.
        int nPID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPID == (int)CommonDefine.PanelID.BGMZ_CHOOSE_PANEL) {
            UpdateUI();
        }
        return null;
    }

    private object OnChooseDuplicate(params object[] objs) {
        int nDuplicateID = EventDispatcher.GetParamValue<int>(0, objs);

        // A click on the card that is already selected is ignored, so its effects are not rebuilt.
        if (nDuplicateID != this.nDuplicateID) {
            this.nDuplicateID = nDuplicateID;
            UpdateAward();
        }
        return null;
    }

    private void UpdateUI() {
        // Progress is the occupied count over 8, e.g. 3 occupied steps give the values 3 and 8 to
        // the format string.
        uiLabelPrecent.text = CConfig.CString.FormatStr("fightBGMZRoadPath", CData.duplicate.lstBGMZDuplicateID.Count, MAX_BGMZ_DUPLICATE);

        // Takes up to three candidates; any that are missing stay 0, which the card and step
        // widgets treat as empty.
        int nDuplicateID1 = 0;
        if (CData.duplicate.lstBGMZCanFightDuplicateID.Count > 0) {       

            nDuplicateID1 = CData.duplicate.lstBGMZCanFightDuplicateID[0];
        }
        int nDuplicateID2 = 0;
        if (CData.duplicate.lstBGMZCanFightDuplicateID.Count > 1) {
            nDuplicateID2 = CData.duplicate.lstBGMZCanFightDuplicateID[1];
        }
        int nDuplicateID3 = 0;
        if (CData.duplicate.lstBGMZCanFightDuplicateID.Count > 2) {
            nDuplicateID3 = CData.duplicate.lstBGMZCanFightDuplicateID[2];
        }
        // Removes duplicate ids so that no two cards show the same one. For example, [5,5,7] gives
        // 5,7,0; [5,5,5] gives 5,0,0; and [5,7,5] keeps 5,7 and then clears the third at the next
        // check.
        if (nDuplicateID1 == nDuplicateID2) {
            nDuplicateID2 = nDuplicateID3;
            nDuplicateID3 = 0;

            if (nDuplicateID1 == nDuplicateID2) {
                nDuplicateID2 = 0;
            }
        }
        if (nDuplicateID1 == nDuplicateID3 || nDuplicateID2 == nDuplicateID3) {
            nDuplicateID3 = 0;
        }

        uiSubDuplicate1.UpdateUI(nDuplicateID1);
        uiSubDuplicate2.UpdateUI(nDuplicateID2);
        uiSubDuplicate3.UpdateUI(nDuplicateID3);

        // Past steps (index < occupied count) get their duplicate id and an award. Later steps get
        // id 0 and a hidden award slot, including the next step, which UpdateAward overwrites
        // after this loop.
        for (int nIndex = 0; nIndex < MAX_BGMZ_DUPLICATE; ++nIndex) {
            int nItemTypeID = 0;
            int nItemNum = 0;
            int nDupID = 0;
            if (nIndex < CData.duplicate.lstBGMZDuplicateID.Count) {
                nDupID = CData.duplicate.lstBGMZDuplicateID[nIndex];
                // The drawn-award log is used only when it exists and has exactly one entry per
                // occupied step; otherwise each slot falls back to the configured award with a
                // count of 1.
                if (CData.duplicate.listQueryLuckyDrawLog != null 
                    && nIndex < CData.duplicate.listQueryLuckyDrawLog.Count
                    && CData.duplicate.listQueryLuckyDrawLog.Count == CData.duplicate.lstBGMZDuplicateID.Count) {
                    // 若即将占领的关卡没有抽到奖励会显示一个空框
                    if (CData.duplicate.listQueryLuckyDrawLog[nIndex] == null) {
                        // A null log entry updates the step and leaves its award slot empty.
                        uiSubStep[nIndex].UpdateUI(nDupID);
                        uiSubAwardItem[nIndex].gameObject.SetActive(false);
                        continue;
                    }
                    CQueryLuckyDrawLogUnitData cData = CData.duplicate.listQueryLuckyDrawLog[nIndex];
                    // The item type comes from the lucky-draw config and the count from the log
                    // entry; if that config is missing, the item stays 0 and the slot is hidden.
                    CLuckyDrawUnitConfig luckyDrawConfig = CConfig.LuckDraw.GetLuckDrawByID(cData.nLuckyDrawID);
                    if (luckyDrawConfig != null) {
                        nItemTypeID = luckyDrawConfig.nItemTypeID;
                        nItemNum = cData.nNum;
                    }
                } else {
                    CAwardUnitConfig cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID((int)CommonDefine.BaseAwardType.BAGUA_MISSION_SINGLE, nDupID);
                    if (cAwardUnitConfig != null) {
                        nItemTypeID = cAwardUnitConfig.award0;
                        nItemNum = 1;
                    }
                }
            }
            uiSubStep[nIndex].UpdateUI(nDupID);
            uiSubAwardItem[nIndex].gameObject.SetActive(nItemTypeID != 0);
            if (nItemTypeID != 0) {
                uiSubAwardItem[nIndex].SetData(nItemTypeID, 0, nItemNum);
            }
        }

        // The first candidate is the default selection. UpdateAward must run after the loop above,
        // because the loop resets the next step to empty.
        this.nDuplicateID = nDuplicateID1;
        UpdateAward();

        // The mask and the main panel are shown only once all the data has been filled in.
        goMask.SetActive(true);
        goMain.SetActive(true);

        UpdateSweepUI();
    }

    /// <summary>
    /// Sets up the sweep button in sweep mode only. When all 8 steps are occupied, it hides the
    /// title and cost and centres the finished text at x 0. Otherwise it shifts the label to x -33,
    /// next to the cost label, and reads the price from config nData1.
    /// </summary>
    private void UpdateSweepUI() {
        // Reset first so a price from an earlier refresh does not carry over into the finished
        // case.
        nSweepCost = 0;
        if (CGlobalData.bgmzChooseType == CommonDefine.BGMZ_CHOOSE_TYPE.SWEEP) {
            UILabel uiTitle = Utils.FindChildComponentByPath<UILabel>(goBtnSweep, "Label", true);
            if (CData.duplicate.lstBGMZDuplicateID.Count >= MAX_BGMZ_DUPLICATE) {
                goSweepTitle.SetActive(false);
                uiTitle.transform.localPosition = new Vector3(0f, 2f, 0f);
                uiTitle.text = CConfig.CString.GetStr("baguamizhen_saodang_finish");
                labelSweepCost.gameObject.SetActive(false);
            }
            else {
                goSweepTitle.SetActive(true);
                uiTitle.transform.localPosition = new Vector3(-33f, 2f, 0f);
                uiTitle.text = CConfig.CString.GetStr("militray_duplicate_saodang");
                labelSweepCost.gameObject.SetActive(true);
                CConfigUnitConfig sweepCfg = CConfig.Config.GetConfigUnit((int)CommonDefine.CONFIG.PRAY_PRICE_SWEEP_ADVENTURE);
                if (sweepCfg != null) {
                    nSweepCost = sweepCfg.nData1;
                }
            }
            labelSweepCost.text = nSweepCost.ToString();
        }
    }

    /// <summary>
    /// The step to preview is the occupied count. For example, 3 occupied steps preview in slot 3,
    /// the fourth step; with 8 occupied the index is out of range, so only the card highlights
    /// below change.
    /// </summary>
    private void UpdateAward() {
        int nIndex = CData.duplicate.lstBGMZDuplicateID.Count;
        if (0 <= nIndex && nIndex < MAX_BGMZ_DUPLICATE) {
            uiSubStep[nIndex].UpdateUI(nDuplicateID);

            // 选择效果
            if (null != objChooseEffect) {
                // The old clone is unregistered before it is destroyed, then a fresh clone is
                // parented to the current step.
                NGUITools.UnRegisterUIEffect(objChooseEffect);
                GameObject.Destroy(objChooseEffect);
            }
            objChooseEffect = NGUITools.AddChild(uiSubStep[nIndex].gameObject, objChooseEffectSrc);
            objChooseEffect.SetActive(true);
            NGUITools.RegisterUIEffect(objChooseEffect);

            // The preview uses the configured award with count 1; the background effect is rebuilt
            // only when that award has a nonzero item type.
            CAwardUnitConfig cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID((int)CommonDefine.BaseAwardType.BAGUA_MISSION_SINGLE, nDuplicateID);
            if (null != cAwardUnitConfig) {
                int nItemTypeID = cAwardUnitConfig.award0;
                if (nItemTypeID != 0) {
                    uiSubAwardItem[nIndex].gameObject.SetActive(true);
                    uiSubAwardItem[nIndex].SetData(nItemTypeID, 0, DEFAULT_AWARD_ITEM_AMOUNT);

                    // 选择奖励背景特效
                    if (null != objAwardBgEffect) {
                        NGUITools.UnRegisterUIEffect(objAwardBgEffect);
                        GameObject.Destroy(objAwardBgEffect);
                    }
                    objAwardBgEffect = NGUITools.AddChild(uiSubAwardItem[nIndex].gameObject, objAwardBgEffectSrc);
                    objAwardBgEffect.SetActive(true);
                    NGUITools.RegisterUIEffect(objAwardBgEffect);
                }
            }
        }

        // Each card compares its own id with the selection and turns its highlight on or off; this
        // also runs when there is no step left to preview.
        uiSubDuplicate1.SelectDuplicate(nDuplicateID);
        uiSubDuplicate2.SelectDuplicate(nDuplicateID);
        uiSubDuplicate3.SelectDuplicate(nDuplicateID);
    }

    void OnClickBtnBattle(GameObject go) {
        // 0 means no candidate is selected, e.g. when the candidate list was empty.
        if (nDuplicateID == 0) {
            return;
        }

        CUIPanelContral.ShowBGMZRoleSelectPanel(nDuplicateID);
    }

    void OnClickBtnSweep(GameObject go) {
        // Checks run in order: mode, completion, selection, then price. When all steps are
        // complete, it shows a tip and closes the panel by calling the mask handler with null.
        if (CGlobalData.bgmzChooseType != CommonDefine.BGMZ_CHOOSE_TYPE.SWEEP) {
            return;
        }
        if (CData.duplicate.lstBGMZDuplicateID.Count >= MAX_BGMZ_DUPLICATE) {
            CUIPanelContral.ShowTipByKey("baguamizhen_saodang_finish");
            OnClickMaskEvent(null);
            return;
        }
        if (nDuplicateID == 0) {
            return;
        }

        // Compares the money value with the price from the last UpdateSweepUI; when it is short,
        // the player is sent to the recharge panel instead.
        if (CData.playerInfo.nEMoney >= nSweepCost) {
            CData.duplicate.SweepFightBGMZ(nDuplicateID);
        } else {
            Utils.JumpPanel((int)DROP_UI_TYPE.DROP_UI_TYPE_RECHARGE, (int)DROP_RECHARGE_TYPE.DROP_RECHARGE_TYPE_PAY);
        }

        
    }

    void OnClickMaskEvent(GameObject go) {
        // Closing is blocked during a fight scene; otherwise it re-queries the joined state before
        // popping this panel.
        if (!CSceneManager.singleton.IsInFightScene()) {
            CData.duplicate.QueryBGMZAleadyJoin();
            CUIManager.singleton.PopUIPanel(this.gameObject);
        }
    }

    private object OnQueryBgmzLuckyDrawLog(params object[] objs)
    {
        return null;
    }

    private object OnActBgmzSweep(params object[] objs) {
        // After a sweep, it only requests the lucky-draw log; this handler does not refresh the
        // panel itself.
        CData.duplicate.QueryBGMZLuckyDrawLog();
        return null;
    }
}
