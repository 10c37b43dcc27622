/*
 * One row of up to three guild red packets to send or view. SetData stores the three packets, sets
 * each slot's send or view mode from ucTag and draws each slot with SetRedPacketData. Each slot's
 * button stores its packet as CData.corps.selectPacketData and then opens the send panel or the
 * view panel.
 */
using UnityEngine;

public class CorpRedPacketSubSendRedPacketCell : MonoBehaviour
{
    private GameObject goRedPacket1;

    private GameObject goRedPacket2;

    private GameObject goRedPacket3;

    private ExButton m_btn1;

    private ExButton m_btn2;

    private ExButton m_btn3;

    private CRedPacketUnitData m_redPacket1;

    private CRedPacketUnitData m_redPacket2;

    private CRedPacketUnitData m_redPacket3;

    /// <summary>
    /// Slot modes start as send. SetData only updates a flag for non-null data, so an empty slot
    /// keeps the mode of the earlier data.
    /// </summary>
    private bool m_isSend1 = true;

    private bool m_isSend2 = true;

    private bool m_isSend3 = true;

    private void Awake()
    {
        this.goRedPacket1 = ((Component)base.transform).transform.FindChild("packet1").gameObject;
        this.goRedPacket2 = ((Component)base.transform).transform.FindChild("packet2").gameObject;
        this.goRedPacket3 = ((Component)base.transform).transform.FindChild("packet3").gameObject;
        this.m_btn1 = this.goRedPacket1.transform.FindChild("button").GetComponent<ExButton>();
        UIEventListener.Get(this.m_btn1.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick1);
        this.m_btn2 = this.goRedPacket2.transform.FindChild("button").GetComponent<ExButton>();
        UIEventListener.Get(this.m_btn2.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick2);
        this.m_btn3 = this.goRedPacket3.transform.FindChild("button").GetComponent<ExButton>();
        UIEventListener.Get(this.m_btn3.gameObject).onClick = new UIEventListener.VoidDelegate(this.OnBtnClick3);
    }

    /// <summary>
    /// A null packet hides the slot by scaling it to zero. Otherwise the slot is scaled back to
    /// one, and ucTag picks the look: 0 gives "redPacket1" with a send label, and any other value
    /// gives "redPacket2" with a view label.
    /// </summary>
    private void SetRedPacketData(ref GameObject goRedPacket, CRedPacketUnitData redPacketData)
    {
        if (redPacketData == null && goRedPacket != null)
        {
            goRedPacket.transform.localScale = Vector3.zero;
            return;
        }
        if (goRedPacket != null)
        {
            goRedPacket.transform.localScale = Vector3.one;
            UISprite sprPacket = goRedPacket.transform.FindChild("button").GetComponent<UISprite>();
            if (sprPacket != null)
            {
                sprPacket.spriteName = ((redPacketData.ucTag != 0) ? "redPacket2" : "redPacket1");
            }
            UISprite sprBtnName = goRedPacket.transform.FindChild("sprBtnName").GetComponent<UISprite>();
            if (sprBtnName != null)
            {
                sprBtnName.spriteName = ((redPacketData.ucTag != 0) ? "btnView" : "btnSend");
            }
            UILabel labelCoin = goRedPacket.transform.FindChild("sprCoin/Label").GetComponent<UILabel>();
            if (labelCoin != null)
            {
                labelCoin.text = redPacketData.nEMoney.ToString();
            }
            UILabel labelName = goRedPacket.transform.FindChild("redPacketName").GetComponent<UILabel>();
            if (labelName != null)
            {
                // The name comes from the red packet config by ucRedDictID; if there is no config
                // the label keeps its old text.
                CRedPacketUnitConfig redPacketConfigByID = CConfig.redPacket.GetRedPacketConfigByID(redPacketData.ucRedDictID);
                if (redPacketConfigByID != null)
                {
                    labelName.text = redPacketConfigByID.strName;
                }
            }
        }
    }

    private void OnBtnClick1(GameObject go)
    {
        // The packet is stored in CData.corps.selectPacketData before the panel opens, and this
        // happens even when the slot's packet is null.
        CData.corps.selectPacketData = this.m_redPacket1;
        this.ButtonEvent(this.m_isSend1);
    }

    private void OnBtnClick2(GameObject go)
    {
        CData.corps.selectPacketData = this.m_redPacket2;
        this.ButtonEvent(this.m_isSend2);
    }

    private void OnBtnClick3(GameObject go)
    {
        CData.corps.selectPacketData = this.m_redPacket3;
        this.ButtonEvent(this.m_isSend3);
    }

    /// <summary>
    /// True opens the send panel and false opens the view panel; the flag comes from the m_isSend
    /// field of the slot that was clicked.
    /// </summary>
    private void ButtonEvent(bool isSend = true)
    {
        if (isSend)
        {
            CUIPanelContral.ShowCorpsRedPacketSendPanel();
        }
        else
        {
            CUIPanelContral.ShowCorpsRedPacketViewPanel();
        }
    }

    public void SetData(CRedPacketUnitData redPacketData1, CRedPacketUnitData redPacketData2, CRedPacketUnitData redPacketData3)
    {
        this.m_redPacket1 = redPacketData1;
        this.m_redPacket2 = redPacketData2;
        this.m_redPacket3 = redPacketData3;
        if (redPacketData1 != null)
        {
            // ucTag 0 means send mode, which matches the send label drawn by SetRedPacketData.
            this.m_isSend1 = (redPacketData1.ucTag == 0);
        }
        if (redPacketData2 != null)
        {
            this.m_isSend2 = (redPacketData2.ucTag == 0);
        }
        if (redPacketData3 != null)
        {
            this.m_isSend3 = (redPacketData3.ucTag == 0);
        }
        // The modes are set before drawing, but either order works because the two steps read only
        // the same incoming data.
        this.SetRedPacketData(ref this.goRedPacket1, redPacketData1);
        this.SetRedPacketData(ref this.goRedPacket2, redPacketData2);
        this.SetRedPacketData(ref this.goRedPacket3, redPacketData3);
    }
}
