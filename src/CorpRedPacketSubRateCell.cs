/*
 * One option in a list of multiplier choices for a red packet. SetData shows the rate sprite and
 * the extra cost for that rate, and it marks the option selected when it matches the current rate.
 * Clicking dispatches "strCorpRedPacketSelectRate" with this rate through
 * EventDispatcher.GameWorld, so whoever listens updates the choice.
 */
using UnityEngine;

public class CorpRedPacketSubRateCell : MonoBehaviour
{
    private ExButton m_btn;

    private ExButton m_btnOK;

    private UISprite m_sprSelect;

    private UILabel m_txtAdd;

    private UILabel m_txtNoAdd;

    private UISprite m_sprCoin;

    private UILabel m_txtAddValue;

    private UISprite m_sprRate;

    /// <summary>
    /// Starts at 1, which is also the value sent if the option is clicked before SetData has run.
    /// </summary>
    private int m_nRate = 1;

    private void Awake()
    {
        this.m_btn = base.transform.GetComponent<ExButton>();
        this.m_btn.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnClick();
        }));
        this.m_sprSelect = base.transform.FindChild("select/Sprite").GetComponent<UISprite>();
        this.m_txtAdd = base.transform.FindChild("txtAdd").GetComponent<UILabel>();
        this.m_txtNoAdd = base.transform.FindChild("txtNoAdd").GetComponent<UILabel>();
        this.m_sprCoin = base.transform.FindChild("cost").GetComponent<UISprite>();
        this.m_txtAddValue = base.transform.FindChild("cost/Label").GetComponent<UILabel>();
        this.m_sprRate = base.transform.FindChild("cost/sprRate").GetComponent<UISprite>();
    }

    private void OnBtnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("strCorpRedPacketSelectRate", new object[]
        {
            this.m_nRate
        });
    }

    public void SetData(CRedPacketUnitConfig redPacketConfig, int nRate, int nNowRate)
    {
        // A null config or a rate of 0 leaves the earlier rate and display unchanged.
        if (redPacketConfig != null && nRate != 0)
        {
            this.m_nRate = nRate;
            // Elements are shown and hidden by scaling them to one or zero instead of deactivating
            // them. Rate 1 shows only the no-extra-cost label, and any other rate shows the
            // extra-cost label and coin.
            this.m_txtAdd.transform.localScale = ((nRate != 1) ? Vector3.one : Vector3.zero);
            this.m_sprCoin.transform.localScale = ((nRate != 1) ? Vector3.one : Vector3.zero);
            this.m_txtNoAdd.transform.localScale = ((nRate != 1) ? Vector3.zero : Vector3.one);
            this.m_sprRate.spriteName = "rate_" + nRate;
            // The extra cost counts only the multiples above 1. Example: rate 3 with nCost 50
            // gives (3-1)*50 = 100.
            this.m_txtAddValue.text = ((nRate - 1) * redPacketConfig.nCost).ToString();
            this.isSelect = (nRate == nNowRate);
        }
    }

    /// <summary>
    /// Write-only; it shows or hides the selection mark by scale.
    /// </summary>
    public bool isSelect
    {
        set
        {
            this.m_sprSelect.transform.localScale = ((!value) ? Vector3.zero : Vector3.one);
        }
    }

    public int nRate
    {
        get
        {
            return this.m_nRate;
        }
    }
}
