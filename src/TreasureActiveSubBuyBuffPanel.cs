using UnityEngine;

/// <summary>
/// Treasure duplicate: asks whether to buy the offered buff. OK runs the caller's purchase and
/// closes; Cancel only closes.
/// </summary>
public class TreasureActiveSubBuyBuffPanel : MonoBehaviour
{
    private UILabel m_labelBuff;
    private VoidDelegateEventHandler m_onBuy;

    void Awake()
    {
        m_labelBuff = transform.FindChild("txtBuff").GetComponent<UILabel>();
        UIEventListener.Get(transform.FindChild("BtnOK").gameObject).onClick = OnClickOK;
        UIEventListener.Get(transform.FindChild("BtnCancel").gameObject).onClick = OnClickClose;
    }

    public void Show(string strBuff, int nBuffType, VoidDelegateEventHandler onBuy)
    {
        gameObject.SetActive(true);
        m_labelBuff.text = strBuff;
        m_onBuy = onBuy;
    }

    void OnClickOK(GameObject go)
    {
        gameObject.SetActive(false);
        if (m_onBuy != null)
        {
            m_onBuy();
        }
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
