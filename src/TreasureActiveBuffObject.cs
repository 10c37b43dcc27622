/*
 * Manages the three buff buttons and the buy button. Awake finds the children and hooks their
 * clicks. Start fills labels and costs from config, then UpdateDisplay marks the bought buffs from
 * a bit mask (HP 0x04, ATT 0x02, DEF 0x01). Each buff click toggles that buff's selection and
 * recomputes the total cost. The buy button then dispatches a purchase event carrying the selected
 * buffs' text and that total.
 */
using UnityEngine;
using System;

public class TreasureActiveBuffObject : MonoBehaviour 
{
    TreasureActiveBuffButton buff_HP;
    TreasureActiveBuffButton buff_ATT;
    TreasureActiveBuffButton buff_DEF;

    UILabel txtTotalCost;
    ExButton btnBuy;

    Int32 buffTotalCost = 0;

    void Awake()
    {
        buff_HP = transform.FindChild("btnBuffHP").GetComponent<TreasureActiveBuffButton>();
        buff_ATT = transform.FindChild("btnBuffATT").GetComponent<TreasureActiveBuffButton>();
        buff_DEF = transform.FindChild("btnBuffDEF").GetComponent<TreasureActiveBuffButton>();

        btnBuy = transform.FindChild("btnBuy").GetComponent<ExButton>();
        btnBuy.onClick.Add(new EventDelegate(onBtnBuyClick));

        txtTotalCost = btnBuy.transform.FindChild("txtTotalCost/value").GetComponent<UILabel>();
        txtTotalCost.text = "0";

        UIEventListener.Get(buff_HP.gameObject).onClick = onBtnBufFClick;
        UIEventListener.Get(buff_ATT.gameObject).onClick = onBtnBufFClick;
        UIEventListener.Get(buff_DEF.gameObject).onClick = onBtnBufFClick;
    }

    void Start() 
    {
        // Config values are divided by 10 with integer division before formatting, so 155 shows as
        // 15.
        buff_HP.label = CConfig.CString.FormatStr("treasure_buff_hp", CConfig.Config.treasureActiveBuffHP / 10);
        buff_HP.cost = CConfig.Config.treasureActiveBuffCost;

        buff_ATT.label = CConfig.CString.FormatStr("treasure_buff_att", CConfig.Config.treasureActiveBuffATT / 10);
        buff_ATT.cost = CConfig.Config.treasureActiveBuffCost;

        buff_DEF.label = CConfig.CString.FormatStr("treasure_buff_def", CConfig.Config.treasureActiveBuffDEF / 10);
        buff_DEF.cost = CConfig.Config.treasureActiveBuffCost;

        txtTotalCost.text = "0";

        UpdateDisplay();
    }

    public void UpdateDisplay()
    {
        // Example: a mask of 5 (0x04 | 0x01) marks HP and DEF as bought and leaves ATT open.
        buff_HP.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x04) > 0;
        buff_ATT.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x02) > 0;
        buff_DEF.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x01) > 0;

        // UpdateCost below replaces this gray state, graying the button whenever nothing is
        // selected. Bought buttons are deselected, so when all three are bought the total is 0 and
        // the button ends up gray either way.
        if (buff_HP.isBuy && buff_ATT.isBuy && buff_DEF.isBuy)
            btnBuy.isGrayModel = true;
        else
            btnBuy.isGrayModel = false;

        UpdateCost();
    }

    /// <summary>
    /// Uses the same bits as the bought mask. With HP and DEF selected, the result is 0x04 + 0x01 =
    /// 5.
    /// </summary>
    public Int32 GetSelectBuff()
    {
        Int32 buff = 0;
        if (buff_HP.isSelect)
            buff += 0x04;

        if (buff_ATT.isSelect)
            buff += 0x02;

        if (buff_DEF.isSelect)
            buff += 0x01;

        return buff;
    }

    /// <summary>
    /// Each selected buff adds a leading space and its formatted text. The result starts with a
    /// space when any buff is selected and is empty when none is.
    /// </summary>
    public String GetBuffString()
    {
        String ret = String.Empty;
        if (buff_HP.isSelect)
            ret += " " + CConfig.CString.FormatStr("treasure_buff_hp", CConfig.Config.treasureActiveBuffHP / 10);

        if (buff_ATT.isSelect)
            ret += " " + CConfig.CString.FormatStr("treasure_buff_att", CConfig.Config.treasureActiveBuffATT / 10);

        if (buff_DEF.isSelect)
            ret += " " + CConfig.CString.FormatStr("treasure_buff_def", CConfig.Config.treasureActiveBuffDEF / 10);

        return ret;
    }

    private void onBtnBufFClick(GameObject go)
    {
        TreasureActiveBuffButton buff = go.GetComponent<TreasureActiveBuffButton>();
        if (buff != null)
            buff.isSelect = !buff.isSelect;

        UpdateCost();
    }

    /// <summary>
    /// Every selected buff adds the same configured cost, so a cost of 20 with two buffs selected
    /// gives 40. When the total exceeds nEMoney, the number is shown with a colour prefix.
    /// </summary>
    private void UpdateCost()
    {
        buffTotalCost = 0;
        if (buff_HP.isSelect)
            buffTotalCost += CConfig.Config.treasureActiveBuffCost;

        if (buff_ATT.isSelect)
            buffTotalCost += CConfig.Config.treasureActiveBuffCost;

        if (buff_DEF.isSelect)
            buffTotalCost += CConfig.Config.treasureActiveBuffCost;

        if (buffTotalCost > CData.playerInfo.nEMoney)
            txtTotalCost.text = "[ff3131]" + buffTotalCost;
        else
            txtTotalCost.text = buffTotalCost.ToString();

        if (buffTotalCost == 0)
            btnBuy.isGrayModel = true;
        else
            btnBuy.isGrayModel = false;
    }

    private void onBtnBuyClick()
    {
        // A zero total means nothing is selected. In that case the bought states are reread, and a
        // tip is shown unless all three buffs are already bought.
        if (buffTotalCost > 0)
        {
            if (CData.playerInfo.nEMoney >= buffTotalCost)
            {
                EventDispatcher.GameWorld.DispatchEvent("strTreasureActiveBuyBuff", GetBuffString(), buffTotalCost);
            }
            else
            {
                CUIPanelContral.ShowPayTipsPanel(String.Empty);
            }
        }
        else
        {
            buff_HP.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x04) > 0;
            buff_ATT.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x02) > 0;
            buff_DEF.isBuy = (CData.duplicate.treasureActiveBuyBuff & 0x01) > 0;

            if ((buff_HP.isBuy && buff_ATT.isBuy && buff_DEF.isBuy) == false)
                CUIPanelContral.ShowTipByKey("common_buy_buff_error_tips");
        }
    }
}
