/*
 * Drives the mystery shop row. Its container stays invisible (alpha 0) from the first child lookup
 * until UpdateUI reveals it. When the feature is unlocked, UpdateUI shows the remaining shop time
 * and restarts a one-second repeating UpdateTime, which keeps the countdown current; once the time
 * runs out the row turns gray with a closed message. While locked, the button is disabled and the
 * unlock condition text is shown.
 */
using UnityEngine;

public class MapRumourPanelSubItemMysteryShop : MapRumourPanelSubItemBase
{
    private ExButton m_btnConfirm;
    private ExButton m_bg;
    /// <summary>
    /// True until CreateUI runs once; Awake and UpdateUI both check it, so whichever comes first
    /// builds the row and a later Awake does not reset the container alpha back to 0.
    /// </summary>
    private bool m_bCreateUI = true;
    private int m_lastTime;
    private UILabel m_labelOpenCondition;
    private UILabel m_labelTime;
    private const float m_repeatRate = 1f;
    private UIWidget m_widgetContainer;

    private void Awake()
    {
        if (this.m_bCreateUI)
        {
            this.CreateUI();
        }
        Utils.UIOnClick(this.m_btnConfirm.gameObject, new UIEventListener.VoidDelegate(this.OnBtnConfirm), true);
    }

    private void CreateUI()
    {
        if (this.m_labelTime == null)
        {
            this.m_labelTime = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "Container/LabelTime", true);
        }
        if (this.m_labelOpenCondition == null)
        {
            this.m_labelOpenCondition = Utils.FindChildComponentByPath<UILabel>(base.gameObject, "Container/LabelOpenCondition", true);
        }
        if (this.m_btnConfirm == null)
        {
            this.m_btnConfirm = Utils.FindChildComponentByPath<ExButton>(base.gameObject, "Container/BtnConfirm", true);
        }
        Utils.AttachComponentByPath<UIWidget>(ref this.m_widgetContainer, base.transform, "Container", false, true);
        this.m_widgetContainer.alpha = 0f;
        if (this.m_bg == null)
        {
            this.m_bg = base.transform.GetComponent<ExButton>();
        }
        this.m_bCreateUI = false;
    }

    private void OnBtnConfirm(GameObject go)
    {
        Utils.JumpPanel(6, 9);
    }

    public void UpdateUI()
    {
        if (this.m_bCreateUI)
        {
            this.CreateUI();
        }
        this.m_widgetContainer.alpha = 1f;
        this.m_labelTime.alpha = 1f;
        Utils.SetActiveSafety<ExButton>(this.m_btnConfirm, true);
        // Clears gray left over from an earlier closed or locked state before the branches decide
        // again.
        if (this.m_bg.isGrayModel)
        {
            this.m_bg.isGrayModel = false;
        }
        if (CData.playerInfo.IsFunOpen(CFunOpenConfig.FUN_TYPE_MYSTERIOUS))
        {
            this.UpdateTimeUI();
            // Cancels any earlier repeat first so repeated UpdateUI calls keep a single one-second
            // timer.
            base.CancelInvoke();
            base.InvokeRepeating("UpdateTime", 1f, 1f);
        }
        else
        {
            this.m_btnConfirm.isGrayModel = true;
            this.m_btnConfirm.isEnabled = false;
            this.m_labelTime.alpha = 0f;
            CFunOpenUnitConfig funOpenConfigUnit = CConfig.FunOpen.GetFunOpenConfigUnit(CFunOpenConfig.FUN_TYPE_MYSTERIOUS);
            if (funOpenConfigUnit != null)
            {
                Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, true);
                this.m_bg.isGrayModel = true;
                Utils.SetActiveSafety<ExButton>(this.m_btnConfirm, false);
                this.m_labelOpenCondition.text = CStringUtils.GetFunOpenShortDesc(funOpenConfigUnit.nID);
            }
            else
            {
                Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, false);
            }
        }
    }

    private void UpdateTime()
    {
        // Refreshes only while time remained at the last check; after the row has switched to its
        // closed state the ticks do nothing until UpdateUI runs again.
        if (this.m_lastTime > 0)
        {
            this.UpdateTimeUI();
        }
    }

    private void UpdateTimeUI()
    {
        this.m_lastTime = Utils.GetTimeDifference(CData.shop.nMySteryShopEndTime);
        if (this.m_lastTime > 0)
        {
            this.m_labelTime.alpha = 1f;
            Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, false);
            bool showDay = false;
            // Passes true to the formatter once at least 0xe10 (3600) seconds remain: 5000 gives
            // 5000 / 3600 = 1, so true; 1200 gives 0, so false.
            if ((this.m_lastTime / 0xe10) > 0)
            {
                showDay = true;
            }
            string str = "[a2ff00]" + Utils.FormatTimeBySec(this.m_lastTime, ":", showDay, true, true);
            this.m_labelTime.text = "[5fd1ff]" + CConfig.CString.FormatStr("map_event_mysterious_last_time", new object[] { str });
            this.m_btnConfirm.isEnabled = true;
            this.m_btnConfirm.isGrayModel = false;
        }
        else
        {
            // Time is up: the countdown is hidden, the background grayed and the button hidden and
            // disabled, with the closed text in the condition label.
            this.m_labelTime.alpha = 0f;
            Utils.SetActiveSafety<UILabel>(this.m_labelOpenCondition, true);
            this.m_bg.isGrayModel = true;
            Utils.SetActiveSafety<ExButton>(this.m_btnConfirm, false);
            this.m_labelOpenCondition.text = CConfig.CString.GetStr("map_event_mysterious_close");
            this.m_btnConfirm.isEnabled = false;
            this.m_btnConfirm.isGrayModel = true;
        }
    }
}
