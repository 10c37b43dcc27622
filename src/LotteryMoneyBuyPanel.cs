/*
 * Popup offering a higher VIP level when lottery draws run out. It starts hidden and hides on a
 * close or mask click. The buy button opens the pay panel and then hides it. UpdateWin sets the
 * text and ShowWin reveals it.
 */
using MyExtensionMethod;
using UnityEngine;

public class LotteryMoneyBuyPanel : MonoBehaviour
{
    private GameObject m_btnBuy;
    private UILabel m_desc;
    private GameObject m_mask;
    private GameObject m_btnClose;

    public LotteryMoneyBuyPanel()
    {
    }

    private void Awake()
    {
        this.FindObject(base.transform);
        base.transform.SetVisiable(false, new Vector3());
        UIEventListener.Get(this.m_btnClose).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        UIEventListener.Get(this.m_mask).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick);
        UIEventListener.Get(this.m_btnBuy).onClick = new UIEventListener.VoidDelegate(this.OnBtnBuyClick);
    }

    private void FindObject(Transform tr)
    {
        tr.Find<GameObject>(ref this.m_btnBuy, "BtnBuy");
        tr.Find<UILabel>(ref this.m_desc, "Desc");
        tr.Find<GameObject>(ref this.m_mask, "Mask");
        tr.Find<GameObject>(ref this.m_btnClose, "BtnClose");
    }

    /// <summary>
    /// Opens payment, then hides this popup; OnBtnClick ignores its argument.
    /// </summary>
    private void OnBtnBuyClick(GameObject go)
    {
        CUIPanelContral.ShowPayPanel();
        this.OnBtnClick(null);
    }

    private void OnBtnClick(GameObject go)
    {
        base.transform.SetVisiable(false, new Vector3());
    }

    public void ShowWin()
    {
        base.transform.SetVisiable(true, new Vector3());
    }

    /// <summary>
    /// Fills the description with the current VIP level, the next level and the extra draws that
    /// level would give, as computed by LotteryMoneyPanel.
    /// </summary>
    public void UpdateWin(int currVipLv, int nextLv, int times)
    {
        this.m_desc.text = CConfig.CString.FormatStr("activity_lottery_buy_vip", new object[] { currVipLv, nextLv, times });
    }
}
