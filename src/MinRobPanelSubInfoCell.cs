/*
 * Shows one player who can be robbed, with VIP level, name, level and force, and starts the rob
 * fight against that player on click.
 */
using UnityEngine;

public class MinRobPanelSubInfoCell : MonoBehaviour {
    UILabel m_txtName;
    UILabel m_txtLev;
    UILabel m_txtFight;
    ExButton m_btnRob;
    long nPlayerID;
    string strPlayerName = string.Empty;
    void Awake() {
        m_txtName = transform.FindChild("name").GetComponent<UILabel>();
        m_txtLev = transform.FindChild("lev").GetComponent<UILabel>();
        m_txtFight = transform.FindChild("fight").GetComponent<UILabel>();
        m_btnRob = transform.FindChild("button").GetComponent<ExButton>();
        m_btnRob.onClick.Add(new EventDelegate(OnBtnRobClick));
    }

    void OnBtnRobClick()
    {
        // The target ID is put in a global before the fight request, because the request itself
        // takes no arguments.
        CGlobalData.nPlayerOperaUesrID = nPlayerID;
        CData.social.MinRobFight();
    }

    public void SetData(CMinPlayerListUnitData playerData)
    {
        // Null data leaves the row showing whatever it held before.
        if (playerData != null) {
            nPlayerID = playerData.n64UserID;
            strPlayerName = playerData.strPlayerName;
            // Two NGUI colour tags split the label; for example, VIP 2 with the name A gives
            // "[ffd97d]VIP2 [8e87cf]A".
            string strVipRed = "[ffd97d]VIP" + playerData.ucVipLev;
            string strBlack = "[8e87cf]" + playerData.strPlayerName;
            m_txtName.text = strVipRed + " " + strBlack;
            m_txtLev.text = "Lv." + playerData.ucLev;
            m_txtFight.text = playerData.nForce.ToString();
        }
    }
}
