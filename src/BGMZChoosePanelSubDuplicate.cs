/*
 * Renders one candidate card. The parent panel calls UpdateUI with a duplicate id and fills the
 * card from the BGMZ info config and its single configured award. A click sends the id back as the
 * BGMZChoosePanelChooseDuplicate event, and the parent then calls SelectDuplicate on every card to
 * move the highlight.
 */
using UnityEngine;

public class BGMZChoosePanelSubDuplicate : MonoBehaviour {
    private const int DEFAULT_AWARD_ITEM_AMOUNT = 1;

    /// <summary>
    /// Id last bound by UpdateUI; 0 marks an empty card, whose clicks are ignored.
    /// </summary>
    private int nDuplicateID;
    private UILabel uiLabelFeature;
    private UILabel uiLabelBattleType;
    private UILabel uiLabelBuff;
    private UISprite uiSpriteType;
    private GameObject objBg;
    private GameObject objChooseEffect;
    private ItemIconObject uiSubAwardItem;

    void Awake() {
        // 副本特色
        uiLabelFeature = transform.FindChild("bg/feature/value").GetComponent<UILabel>();
        // 作战属性
        uiLabelBattleType = transform.FindChild("bg/battleType/value").GetComponent<UILabel>();
        // 生命属性
        uiLabelBuff = transform.FindChild("bg/buff/value").GetComponent<UILabel>();
        // 副本类型
        uiSpriteType = transform.FindChild("bg/type").GetComponent<UISprite>();

        objBg = transform.FindChild("bg").gameObject;

        // 副本奖励
        uiSubAwardItem = transform.FindChild("bg/award/AwardItem").GetComponent<ItemIconObject>();

        // 已选中效果
        objChooseEffect = transform.FindChild("UI_TongGuangJiangLiKuang").gameObject;
        objChooseEffect.SetActive(false);

        ExButton exBtn = transform.FindChild("bg").GetComponent<ExButton>();
        // The click hook is added only if the bg object carries an ExButton.
        if (exBtn) {
            exBtn.onClick.Add(new EventDelegate(OnBtnDuplicateClick));
        }
    }

    public void UpdateUI(int nID) {
        nDuplicateID = nID;

        CBGMZInfoUnitConfig info = CConfig.BGMZInfo.GetBGMZInfoByID(nDuplicateID);
        // When no info is found, none of the widgets are touched, so they keep what they showed
        // before.
        if (null != info) {

            uiLabelFeature.text = info.strFeature;
            uiLabelBattleType.text = info.strBattleType;
            uiLabelBuff.text = info.strBuff;
            // The sprite name is "w" plus the type number, e.g. type 2 gives "w2".
            uiSpriteType.spriteName = "w" + info.nType.ToString();

            int nItemTypeID = 0;
            CAwardUnitConfig cAwardUnitConfig = CConfig.Award.GetUniqueAwardByTypeID((int)CommonDefine.BaseAwardType.BAGUA_MISSION_SINGLE, nDuplicateID);
            if (null != cAwardUnitConfig) {
                nItemTypeID = cAwardUnitConfig.award0;
            }
                uiSubAwardItem.gameObject.SetActive(nItemTypeID != 0);
                if (nItemTypeID != 0) {
                    uiSubAwardItem.SetData(nItemTypeID, 0, DEFAULT_AWARD_ITEM_AMOUNT);
                }
        }
    }

    public void SelectDuplicate(int nID) {
        // The highlight shows only on a match; a selection of 0 also lights any card bound to 0.
        objChooseEffect.SetActive(nDuplicateID == nID);
    }

    void OnBtnDuplicateClick() {
        if (nDuplicateID == 0) {
            return;
        }

        EventDispatcher.GameWorld.DispatchEvent("BGMZChoosePanelChooseDuplicate", nDuplicateID);
    }
}
