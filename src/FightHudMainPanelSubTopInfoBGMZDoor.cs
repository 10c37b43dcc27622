/*
 * Fills one door panel from config for a given duplicate ID: the feature, battle type and buff
 * text, a background sprite chosen by type, and an optional award icon. It then turns on the
 * selection effect.
 */
using System;
using UnityEngine;

public class FightHudMainPanelSubTopInfoBGMZDoor : MonoBehaviour
{
    private const Int32 DEFAULT_AWARD_ITEM_AMOUNT = 1;
    private Int32 nDuplicateID;
    private UILabel uiLabelFeature;
    private UILabel uiLabelBattleType;
    private UILabel uiLabelBuff;
    private UISprite uiSpriteType;
    private GameObject objChooseEffect;
    private ItemIconObject uiSubAwardItem;

    /// <summary>
    /// Child paths are fixed; the selection effect starts hidden and is switched on by UpdateUI.
    /// </summary>
    private void Awake()
    {
        uiLabelFeature = transform.FindChild("bg/feature/value").GetComponent<UILabel>();
        uiLabelBattleType = transform.FindChild("bg/battleType/value").GetComponent<UILabel>();
        uiLabelBuff = transform.FindChild("bg/buff/value").GetComponent<UILabel>();
        uiSpriteType = transform.FindChild("bg/type").GetComponent<UISprite>();

        uiSubAwardItem = transform.FindChild("bg/award/AwardItem").GetComponent<ItemIconObject>();
        objChooseEffect = transform.FindChild("UI_BaGuaMen").gameObject;
        objChooseEffect.SetActive(false);
    }

    public void UpdateUI(Int32 nID)
    {
        // ID
        nDuplicateID = nID;
        //UI
        CBGMZInfoUnitConfig cfg = CConfig.BGMZInfo.GetBGMZInfoByID(nDuplicateID);
        if (null != cfg)
        {
            uiLabelFeature.text = cfg.strFeature;
            uiLabelBattleType.text = cfg.strBattleType;
            uiLabelBuff.text = cfg.strBuff;
            // The background sprite name comes from the type number, e.g. type 2 gives "bg2".
            uiSpriteType.spriteName = string.Format("bg{0:d}", cfg.nType);

            //奖励
            Int32 nAwardItemID = 0;
            CAwardUnitConfig cfgAward = CConfig.Award.GetUniqueAwardByTypeID(EAwardType.AWARD_TYPE_BAGUAMEN, nDuplicateID);
            if (null != cfgAward)
            {
                nAwardItemID = cfgAward.award0;
            }
            // The icon shows only for a nonzero award item; if no award config is found, the ID
            // stays 0 and the icon is hidden.
            uiSubAwardItem.gameObject.SetActive(!(0 == nAwardItemID));
            if (0 != nAwardItemID)
            {
                uiSubAwardItem.SetData(nAwardItemID, 0, cfgAward.awardParam0, false, false, 0, false, false);
            }
        }

        // The effect turns on even when no config matched the ID.
        objChooseEffect.SetActive(true);
    }
    
}
