/*
 * Displays one received guild red packet: its name, amount, sender, multiplier and a status flag.
 * SetData stores the packet and picks the sprites from ucSplit and nEMoney. Clicking the packet
 * either sends a receive request for it or opens the red packet view panel.
 */
using UnityEngine;

public class CorpRedPacketSubGetRedPacketCell : MonoBehaviour
{
    private UISprite m_sprRedPacketBg;

    private UISprite m_sprGetFlag;

    private UILabel m_txtName;

    private UILabel m_txtValue;

    private UILabel m_txtRoleName;

    private UISprite m_sprRate;

    private ExButton m_btnGet;

    private CRedPacketUnitData m_redData;

    private void Awake()
    {
        this.m_sprRedPacketBg = base.transform.FindChild("packet").GetComponent<UISprite>();
        this.m_sprGetFlag = base.transform.FindChild("packet/sprFlag").GetComponent<UISprite>();
        this.m_txtName = base.transform.FindChild("redPacketName").GetComponent<UILabel>();
        this.m_txtValue = base.transform.FindChild("value/Label").GetComponent<UILabel>();
        this.m_txtRoleName = base.transform.FindChild("roleName").GetComponent<UILabel>();
        this.m_sprRate = base.transform.FindChild("sprRate").GetComponent<UISprite>();
        // The packet sprite object also acts as the button, so clicking the packet image itself
        // triggers the action.
        this.m_btnGet = base.transform.FindChild("packet").GetComponent<ExButton>();
        this.m_btnGet.onClick.Add(new EventDelegate(delegate()
        {
            this.OnBtnGetClick();
        }));
    }

    private void OnBtnGetClick()
    {
        // The packet is stored as the selected one before either branch.
        CData.corps.selectPacketData = this.m_redData;
        // A receive request is sent only when ucSplit is 0 and nEMoney is not 0. Any other
        // combination, such as an already split packet or nEMoney 0, opens the view panel.
        if (this.m_redData.ucSplit == 0 && this.m_redData.nEMoney != 0)
        {
            CData.corps.ReceiveRedPacketMsg(this.m_redData.n64ID);
        }
        else
        {
            CUIPanelContral.ShowCorpsRedPacketViewPanel();
        }
    }

    /// <summary>
    /// A null packet is ignored, and the cell keeps whatever it showed before.
    /// </summary>
    public void SetData(CRedPacketUnitData redPacketData)
    {
        if (redPacketData != null)
        {
            this.m_redData = redPacketData;
            CRedPacketUnitConfig redPacketConfigByID = CConfig.redPacket.GetRedPacketConfigByID(redPacketData.ucRedDictID);
            if (redPacketConfigByID != null && this.m_txtName != null)
            {
                this.m_txtName.text = redPacketConfigByID.strName;
            }
            // The sprite number is ucMultiply plus one, so ucMultiply 0 gives "rate_1" and 2 gives
            // "rate_3".
            this.m_sprRate.spriteName = "rate_" + (redPacketData.ucMultiply + 1);
            // Order matters here. ucSplit 1 with nonzero money shows the have-got flag, nEMoney 0
            // shows the gone flag whatever ucSplit is, and every other case shows the get flag on
            // the redPacket3 background.
            if (redPacketData.ucSplit == 1 && redPacketData.nEMoney != 0)
            {
                this.m_sprGetFlag.spriteName = "flagHaveGet";
                this.m_sprRedPacketBg.spriteName = "redPacket2";
            }
            else if (redPacketData.nEMoney == 0)
            {
                this.m_sprGetFlag.spriteName = "flagHaveGone";
                this.m_sprRedPacketBg.spriteName = "redPacket2";
            }
            else
            {
                this.m_sprGetFlag.spriteName = "flagGet";
                this.m_sprRedPacketBg.spriteName = "redPacket3";
            }
            this.m_txtValue.text = redPacketData.nEMoney.ToString();
            this.m_txtRoleName.text = CConfig.CString.FormatStr("corp_red_packet_someone_send", new object[]
            {
                redPacketData.strRoleName
            });
        }
    }
}
