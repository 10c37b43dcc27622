/*
 * Shows a tip panel for the duplicate the current fight uses, taken from
 * CData.fight.GetDuplicateID(). The panel fills itself when its own LoadUIComplete arrives: text
 * fields and progress come from the BGMZ info config, and the award comes from the configured
 * single-mission award. The back button destroys the panel through CUIManager.
 */
using System;
using UnityEngine;

public class BGMZInfoTipPanel : MonoBehaviour {

    private const int DEFAULT_AWARD_ITEM_AMOUNT = 1;

    /// <summary>
    /// Each label is found under Anchor/GameObject, so a missing child path fails in Awake.
    /// </summary>
    private UILabel uiLabelRequire;
    private UILabel uiLabelFeature;
    private UILabel uiLabelBattleType;
    private UILabel uiLabelBuff;
    private UILabel uiLabelPrecent;
    private ItemIconObject uiSubAwardItem;

    void Awake() {
        Transform transAnchor = this.transform.FindChild("Anchor/GameObject");
        //前置条件
        uiLabelRequire = transAnchor.FindChild("require/value").GetComponent<UILabel>();
        // 副本特色
        uiLabelFeature = transAnchor.FindChild("feature/value").GetComponent<UILabel>();
        // 作战属性
        uiLabelBattleType = transAnchor.FindChild("battleType/value").GetComponent<UILabel>();
        // 生命属性
        uiLabelBuff = transAnchor.FindChild("buff/value").GetComponent<UILabel>();
        // 战胜进度
        uiLabelPrecent = transAnchor.FindChild("Pro/value").GetComponent<UILabel>();

        // 副本奖励
        uiSubAwardItem = transAnchor.FindChild("AwardList/AwardItem").GetComponent<ItemIconObject>();

        ExButton exBtnBack = transAnchor.FindChild("back").GetComponent<ExButton>();
        exBtnBack.onClick.Add(new EventDelegate(OnBtnBackClick));

        // Paired with the UnRegist in OnDestroy.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy() {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs) {
        int nPID = EventDispatcher.GetParamValue<int>(0, objs);
        // Same panel ID check as the other panels.
        if (nPID == CUIIDDefine.UI_BGMZ_INFO_TIP_PANEL_ID) {
            UpdateUI();
        }
        return null;
    }

    /// <summary>
    /// Reads the fight's duplicate id again for each lookup, so the info and the award always refer
    /// to the same current fight.
    /// </summary>
    private void UpdateUI() {
        CBGMZInfoUnitConfig info = CConfig.BGMZInfo.GetBGMZInfoByID(CData.fight.GetDuplicateID());
        // When no info exists, every label, the progress label included, keeps its old text, but
        // the award is still refreshed below. Progress is the occupied count over a fixed 8.
        if (null != info) {
            //前置条件
            uiLabelRequire.text = info.strRequire;
            // 副本特色
            uiLabelFeature.text = info.strFeature;
            // 作战属性
            uiLabelBattleType.text = info.strBattleType;
            // 生命属性
            uiLabelBuff.text = info.strBuff;
            // 战胜进度
            uiLabelPrecent.text = string.Format("{0:d}/{1:d}", CData.duplicate.lstBGMZDuplicateID.Count, 8);
        }

        UpdateAward();
    }

    private void UpdateAward() {
        int nItemTypeID = 0;
        CAwardUnitConfig cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID((int)CommonDefine.BaseAwardType.BAGUA_MISSION_SINGLE, CData.fight.GetDuplicateID());
        if (null != cAwardUnitConfig) {
            nItemTypeID = cAwardUnitConfig.award0;
        }
        // The award slot is hidden when there is no config or its item type is 0; otherwise it
        // shows that item with a count of 1.
        uiSubAwardItem.gameObject.SetActive(nItemTypeID != 0);
        if (nItemTypeID != 0) {
            uiSubAwardItem.SetData(nItemTypeID, 0, DEFAULT_AWARD_ITEM_AMOUNT);
        }
    }

    private void OnBtnBackClick() {
        CUIManager.singleton.DestroyUI(this.gameObject,false);
    }


}
