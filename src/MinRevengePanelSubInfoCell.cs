/*
 * Fills one row of the revenge list with the opponent's name, face, lost amount and time since the
 * fight. It also keeps their ID and name for the help button.
 */
using UnityEngine;

public class MinRevengePanelSubInfoCell : MonoBehaviour {
    ExButton m_btnHelp;
    ExButton m_btnRevenge;
    UILabel m_txtName;
    UILabel m_txtContent;
    UILabel m_txtTime;
    UITexture m_lookFace;
    string strPlayerName = string.Empty;
    long nPlayerID;
    void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Each lookup runs only while its field is still null, so calling this from both Awake and
    /// SetData is harmless and lets SetData work before Awake has run.
    /// </summary>
    void CreateUI()
    {
        if(m_btnHelp == null) {
            m_btnHelp = transform.FindChild("btnHelp").GetComponent<ExButton>();
            m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));
        }
        if (m_btnRevenge == null) {
            m_btnRevenge = transform.FindChild("button").GetComponent<ExButton>();
            m_btnRevenge.onClick.Add(new EventDelegate(OnBtnRevengeClick));
            Utils.SetActiveSafety(m_btnRevenge.gameObject, false);
        }
        if (m_txtName == null) {
            m_txtName = transform.FindChild("name").GetComponent<UILabel>();
        }
        if (m_txtContent == null) {
            m_txtContent = transform.FindChild("content").GetComponent<UILabel>();
        }
        if (m_txtTime == null) {
            m_txtTime = transform.FindChild("time").GetComponent<UILabel>();
        }
        if (m_lookFace == null) {
            m_lookFace = transform.FindChild("Texture").GetComponent<UITexture>();
        }
    }

    void OnBtnHelpClick()
    {
        // Uses the ID and name stored by the last SetData; before any SetData they are 0 and
        // empty.
        CData.role.QueryOtherPlayerInfo(nPlayerID, strPlayerName);
    }

    void OnBtnRevengeClick()
    {

    }

    public void SetData(CMinRevengePlayerListUnitData revengeData)
    {
        CreateUI();
        if (revengeData != null) {
            nPlayerID = revengeData.n64UserID;
            strPlayerName = revengeData.strPlayerName;

            m_txtName.text = revengeData.strPlayerName;
            CResManager.singleton.LoadRoleFaceUIRes(m_lookFace, revengeData.nLookface, string.Empty, false, false);
            CItemTypeUnitConfig itemTypeUnitConfig = CConfig.ItemType.GetItemTypeByID(revengeData.nTypeID);
            if (itemTypeUnitConfig != null) {
                // The content line names the lost item only when its item type is found in the
                // config.
                m_txtContent.text = CConfig.CString.FormatStr("MinRevengeLose", revengeData.nAmount, itemTypeUnitConfig.strName);
            }
            // The fight's age is server time minus fight time; for example, 1000 and 400 give 600,
            // which is then formatted for display.
            m_txtTime.text = Utils.FormatPassTime(CData.playerInfo.nServerTime - revengeData.nFightTime, 7);
        }
    }
}
