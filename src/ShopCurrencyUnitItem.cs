/*
 * Shows one price in a shop: a currency icon chosen from a numeric type id, plus a formatted
 * amount label. The id is also passed to an ExDragButton on the same object, if there is one, for
 * its tips. Callers set the type, then the amount, then the colour, because the colour call
 * rebuilds the label from the stored amount text.
 */
using UnityEngine;

public class ShopCurrencyUnitItem : MonoBehaviour {
    private UISprite sprIcon;
    private UILabel txtUnit;
    private int m_saveType;
    private bool m_isShowDropPanel;
    private string m_strLabel = string.Empty; 

    private void Awake() {
        sprIcon = GetComponent<UISprite>();
        txtUnit = transform.FindChild("value").GetComponent<UILabel>();
        txtUnit.text = string.Empty;
        // The item starts hidden, and the first SetUnitType call shows it.
        this.gameObject.SetActive(false);
    }

    public void SetUnitType(int nType) {
        this.gameObject.SetActive(true);
        m_saveType = nType;
        // Ids not listed here leave the sprite from the previous call in place. 400000, 400002 and
        // 400003 share one sprite.
        if (nType == 1) {
            sprIcon.spriteName = "sIcon3";
        } else if (nType == 2) {
            sprIcon.spriteName = "sIcon4";
        } else if (nType == 300004) {
            sprIcon.spriteName = "generalexchange";
        } else if (nType == 200004) {
            sprIcon.spriteName = "zhuangbeisuipian";
        } else if (nType == 4) {
            sprIcon.spriteName = "jingjichang";
        } else if (nType == 400000 || nType == 400002 || nType == 400003){
            sprIcon.spriteName = "tIcon3";
        } else if (nType == 20) {
            sprIcon.spriteName = "gxd";
        } else if (nType == 16) {
            sprIcon.spriteName = "peerageMoney";
        } else if (nType == 15) {
            sprIcon.spriteName = "tIcon6";
        } else if (nType == 13) {
            sprIcon.spriteName = "tongquetaiexchange";
        } else if (nType == 21) {
            sprIcon.spriteName = "sIcon5";
        }
        // The type is stored in m_saveType so the isShowDrop setter can resend tips data later
        // with the new drop-panel flag.
        ExDragButton exBtn = GetComponent<ExDragButton>();
        if (exBtn != null) {
            exBtn.SetTipsData(0, nType, 1, m_isShowDropPanel,true);
        }
    }
    /// <summary>
    /// 设置展示数值
    /// </summary>
    /// <param name="nAmount"></param>
    public void SetUnitAmount(int nAmount) {
        m_strLabel = Utils.NumberToString(nAmount,false);
        txtUnit.text = m_strLabel;
    }
    /// <summary>
    /// 设置文字颜色
    /// </summary>
    /// <param name="strCol"></param>
    public void SetTextColor(string strCol) {
        // The colour prefix goes in front of the cached amount text, not the current label text,
        // so repeated calls don't stack prefixes. Before any SetUnitAmount call, the label is just
        // the prefix.
        txtUnit.text = strCol + m_strLabel;
    }

    /// <summary>
    /// 是否展示掉落面板
    /// </summary>
    public bool isShowDrop {
        set {
            // If this is set before SetUnitType, the flag is only stored for the next SetUnitType
            // call. If it is set afterwards, tips data is resent at once with the saved type.
            m_isShowDropPanel = value;
            ExDragButton exBtn = GetComponent<ExDragButton>();
            if (exBtn != null) {
                exBtn.SetTipsData(0, m_saveType, 1, m_isShowDropPanel, true);
            }
        }
    }

    // Unit types of the prices GeneralShopExchangeItemPanel shows: the ids SetUnitType draws
    // (CommonDefine's AWARD_TYPE_ codes: 1 coins, 2 gold, 4 arena, 13 treasure challenge, 20 corps
    // donation).
    public enum eShopCurrencyType
    {
        gold = CommonDefine.AWARD_TYPE_MONEY,                           // 1
        diamond = CommonDefine.AWARD_TYPE_EMONEY,                       // 2
        honor_point = CommonDefine.AWARD_TYPE_ARENA,                    // 4
        treasure_hunting_coin = CommonDefine.AWARD_TYPE_TREASURE_CHALLENGE, // 13
        moneyActivePoint = CommonDefine.AWARD_TYPE_CORPS_DONATE,        // 20
    }
}
