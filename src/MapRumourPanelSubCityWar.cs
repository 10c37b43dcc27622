/*
 * Fills the city war row of the rumour panel. Its child lookups run lazily so UpdateUI can be
 * called whether or not Awake has run, and each pass also refills up to three award icons from one
 * config unit's nData1 to nData3 fields. UpdateUI first shows the open layout, then either keeps
 * the daily war window with a start or end tip, or, while the feature is locked, swaps it for the
 * unlock condition text.
 */
using System;
using UnityEngine;

public class MapRumourPanelSubCityWar : MapRumourPanelSubItemBase
{
    private ExButton m_bg;
    private ExButton m_btnGo;
    private ItemIconObject[] m_arrAwardItem = new ItemIconObject[3];
    /// <summary>
    /// Number of award slots; the array size and the CreateUI loop bound both equal it, matching
    /// children AwardItem_1 to AwardItem_3.
    /// </summary>
    private const int MAX_SHOW_AWARD = 3;
    private UILabel m_labelOpenCondition;
    private UILabel m_labelTime;
    private UILabel m_labelTip;

    private void Awake()
    {
        this.CreateUI();
        Utils.UIOnClick(this.m_btnGo.gameObject, new UIEventListener.VoidDelegate(this.OnBtnGo), true);
        Utils.UIOnClick(base.gameObject, "BtnAwardTip", new UIEventListener.VoidDelegate(this.OnBtnAwardTip), true);
    }

    private void CreateUI()
    {
        // Each lookup runs only while its field is still null, since UpdateUI calls this method
        // again on every refresh.
        if (this.m_labelTime == null)
        {
            this.m_labelTime = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "LabelTime", true);
        }
        if (this.m_labelTip == null)
        {
            this.m_labelTip = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "TipLabel", true);
        }
        if (this.m_labelOpenCondition == null)
        {
            this.m_labelOpenCondition = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "LabelOpenCondition", true);
        }
        if (this.m_btnGo == null)
        {
            this.m_btnGo = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "BtnGo", true);
        }
        for (int i = 0; i < 3; i++)
        {
            string path = string.Format("AwardItem_{0}", i + 1);
            Utils.AttachComponentByPath<ItemIconObject>(ref this.m_arrAwardItem[i], base.transform, path, false, true);
            // Slot i reads field nData(i+1) of this unit; a 0 value, or a missing unit, hides the
            // slot instead of showing an item.
            CConfigUnitConfig configUnit = CConfig.Config.GetConfigUnit(0x8b3);
            int index = 0;
            if (configUnit != null)
            {
                if (i == 0)
                {
                    index = configUnit.nData1;
                }
                else if (i == 1)
                {
                    index = configUnit.nData2;
                }
                else if (i == 2)
                {
                    index = configUnit.nData3;
                }
            }
            if (index != 0)
            {
                this.m_arrAwardItem[i].bActive = true;
                this.m_arrAwardItem[i].SetData(index, 0L, 0, false, false, 0, false, false);
            }
            else
            {
                this.m_arrAwardItem[i].bActive = false;
            }
        }
        if (this.m_bg == null)
        {
            this.m_bg = base.transform.GetComponent<ExButton>();
        }
    }

    public void UpdateUI()
    {
        this.CreateUI();
        // Resets everything to the unlocked layout first; the branches below then hide what does
        // not apply.
        Utils.SetActiveSafety(base.gameObject, true);
        Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, false);
        Utils.SetActiveSafety(this.m_btnGo.gameObject, true);
        Utils.SetActiveSafety<UILabel>(this.m_labelTime, true);
        Utils.SetActiveSafety<UILabel>(this.m_labelTip, true);
        DateTime serverTime = Utils.GetServerTime();
        // The war window is stored as second offsets from midnight of the server day, e.g. offsets
        // 72000 and 75600 give "20:00-21:00".
        DateTime dayStart = new DateTime(serverTime.Year, serverTime.Month, serverTime.Day, 0, 0, 0);
        DateTime startTime = dayStart.AddSeconds(CConfig.Config.nCityMasterWarStartTime);
        DateTime endTime = dayStart.AddSeconds(CConfig.Config.nCityMasterWarEndTime);
        string strStart = startTime.ToString("HH:mm");
        string strEnd = endTime.ToString("HH:mm");
        this.m_labelTime.text = strStart + "-" + strEnd;
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_CARRISON))
        {
            // Unlocked: the Go button is shown only during the war window, with a matching start
            // or end tip.
            if (CData.cityInfo.IsCityMasterWarTime())
            {
                this.m_labelTip.text = CConfig.CString.FormatStr("city_master_start_tip", new object[0]);
                Utils.SetActiveSafety(this.m_btnGo.gameObject, true);
            }
            else
            {
                this.m_labelTip.text = CConfig.CString.FormatStr("city_master_end_tip", new object[0]);
                Utils.SetActiveSafety(this.m_btnGo.gameObject, false);
            }
        }
        else
        {
            // Locked: time, tip and button are hidden and the open condition text shown instead,
            // left unchanged if the fun-open config is missing.
            Utils.SetActiveSafety(this.m_btnGo.gameObject, false);
            Utils.SetActiveSafety<UILabel>(this.m_labelTime, false);
            Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, true);
            Utils.SetActiveSafety<UILabel>(this.m_labelTip, false);
            CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_CITY_CARRISON);
            if (funOpenConfigUnit != null)
            {
                this.m_labelOpenCondition.text = CStringUtils.GetFunOpenShortDesc(funOpenConfigUnit.nID);
            }
        }
    }

    private void OnBtnAwardTip(GameObject go)
    {
        CUIPanelContral.ShowLairdBoxPanel();
    }

    private void OnBtnGo(GameObject go)
    {
        // Unlock is checked again on click, falling back to the fun-open tip panel for a locked
        // player.
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_CITY_CARRISON))
        {
            CUIPanelContral.ShowMiniMapCityListPanel();
        }
        else
        {
            CUIPanelContral.ShowFunOpenTipPanel(CFunOpenConfig.FUN_TYPE_CITY_CARRISON);
        }
    }
}
