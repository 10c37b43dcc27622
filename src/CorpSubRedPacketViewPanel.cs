/*
 * Popup that shows who took shares of a red packet and how much each got. Awake caches the
 * widgets, hides the template row and subscribes to two GameWorld events, which OnDestroy removes
 * again. When LoadUIComplete reports this panel's type ID, it picks the packet ID, records it,
 * requests the split list and redraws; the split-list event redraws again from
 * CData.corps.redPacketSplitInfo. SetData fills the header and summary, then SetScViewData adds
 * one cloned row per split entry. Closing clears the shared selection state in CData.corps.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpSubRedPacketViewPanel : MonoBehaviour
{
    /// <summary>
    /// Each next row is placed ROW_SPACE units below the previous one.
    /// </summary>
    const int ROW_SPACE = 35;   //行距

    ExButton m_btnHelp;
    ExButton m_btnclose;

    UILabel m_txtName;      //红包名字
    UITexture m_roleIcon;   //玩家头像
    UILabel m_txtRoleName;  //玩家名字
    UILabel m_txtCost;      //玩家获取到的点券
    UISprite m_sprCoin;     //ecoin图片
    UISprite m_sprRate;     //倍数
    UILabel m_txtContent;   //文本下方的字(抢到红包的人名+点券)
    UILabel m_txtNothing;   //红包被抢完的提示
    UIScrollView m_scView;  //滚动条
    GameObject m_DetailCell;    //滚动条下面的cell(根据红包领取人数确定行数)

    /// <summary>
    /// After SetScViewData runs, this refers to the lstSplit of redPacketSplitInfo.
    /// </summary>
    List<CRedPacketSplitUnitData> m_lstSplit = new List<CRedPacketSplitUnitData>();

    void Awake()
    {
        Utils.UIOnClick(gameObject, "sprMask", new UIEventListener.VoidDelegate(OnClickMaskEvent));
        GameObject curTranf = transform.FindChild("RedPacket").gameObject;
        m_btnHelp = curTranf.transform.FindChild("btnHelp").GetComponent<ExButton>();
        m_btnHelp.onClick.Add(new EventDelegate(OnBtnHelpClick));

        m_btnclose = curTranf.transform.FindChild("btnClose").GetComponent<ExButton>();
        m_btnclose.onClick.Add(new EventDelegate(OnBtnCloseClick));

        m_txtName = curTranf.transform.FindChild("redPacketName").GetComponent<UILabel>();
        m_roleIcon = curTranf.transform.FindChild("roleIcon/TextureRoleFace").GetComponent<UITexture>();
        m_txtRoleName = curTranf.transform.FindChild("roleName").GetComponent<UILabel>();
        m_txtCost = curTranf.transform.FindChild("cost/Label").GetComponent<UILabel>();

        m_sprCoin = curTranf.transform.FindChild("cost").GetComponent<UISprite>();
        m_sprRate = curTranf.transform.FindChild("sprRate").GetComponent<UISprite>();
        // The multiplier sprite stays hidden until SetData finds the packet in the relevant packet
        // list.
        m_sprRate.transform.localScale = Vector3.zero;
        m_txtContent = curTranf.transform.FindChild("content/Label").GetComponent<UILabel>();
        m_txtNothing = curTranf.transform.FindChild("txtNothing").GetComponent<UILabel>();

        m_scView = curTranf.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        m_DetailCell = m_scView.transform.FindChild("DetailCell").gameObject;
        // DetailCell is only a template for GetCell to clone, so it stays inactive.
        Utils.SetActiveSafety(m_DetailCell, false);

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.Regist("strCorpRedPacketSplitList", OnCorpRedPacketSplitEvent);
    }
    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
        EventDispatcher.GameWorld.UnRegist("strCorpRedPacketSplitList", OnCorpRedPacketSplitEvent);
    }
    private object OnLoadUIComplete(params object[] objs)
    {
        int nUiPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // The event fires for every panel that loads; any other panel ID is ignored.
        if (nUiPanelID != (int)DefineConst.UI_PANEL_TYPEID.SyndicateFiredPaperViewPanel)
        {
            return null;
        }

        long nRedID = 0;
        // A positive chat packet ID takes priority, then the selected packet's ID; with neither, 0
        // is still recorded and queried.
        if (CData.corps.bRedPacketFromChat && CData.corps.nRedPacketID > 0L)
        {
            nRedID = CData.corps.nRedPacketID;
        }
        else if (CData.corps.selectPacketData != null)
        {
            nRedID = CData.corps.selectPacketData.n64ID;
        }

        CData.corps.AddChatPacketHaveGot(nRedID);
        CData.corps.QuerySplitRedPacketMsg(nRedID);
        SetData();
        return null;
    }
    private object OnCorpRedPacketSplitEvent(params object[] objs)
    {
        // When opened from chat, selectPacketData is looked up by nRedPacketID so that SetData can
        // show the packet's name and multiplier.
        if (CData.corps.bRedPacketFromChat)
        {
            CData.corps.selectPacketData = CData.corps.GetRedPacketDataFromCorpByID(CData.corps.nRedPacketID);
        }
        SetData();
        return null;
    }

    private void OnClickMaskEvent(GameObject go)
    {
        OnBtnCloseClick();
    }
    void OnBtnCloseClick()
    {
        // Pops this panel and clears three shared fields so the next opening starts from an empty
        // selection.
        CUIManager.singleton.PopUIPanel(gameObject);
        CData.corps.redPacketSplitInfo = null;
        CData.corps.selectPacketData = null;
        CData.corps.bRedPacketFromChat = false;
    }
    void OnBtnHelpClick()
    {
        CUIPanelContral.ShowHelpPanel((int)CONSTANTVALUE.SYNDICATE_FIRED_PAPER_HELP_ID);
    }

    void SetData()
    {
        // The icon always uses the local player's face, whoever sent the packet.
        CResManager.singleton.LoadRoleFaceHUDUIRes(m_roleIcon, CData.playerInfo.nFace, string.Empty);

        if (CData.corps.selectPacketData != null)
        {
            // An empty strRoleName falls back to the local player's name.
            string strRoleName = CData.corps.selectPacketData.strRoleName == string.Empty ? CData.playerInfo.strPlayerName : CData.corps.selectPacketData.strRoleName;
            m_txtRoleName.text = CConfig.CString.FormatStr("corp_red_packet_role_name", new object[] { strRoleName });
            CRedPacketUnitConfig config = CConfig.redPacket.GetRedPacketConfigByID(CData.corps.selectPacketData.ucRedDictID);
            if (config != null)
            {
                m_txtName.text = config.strName;    //红包名字
            }
            List<CRedPacketUnitData> lstMyRP = new List<CRedPacketUnitData>();
            // The marker shows only if the selected packet's ID is in the list: corps packets when
            // opened from chat, the player's own packets otherwise.
            if (CData.corps.bRedPacketFromChat)
            {
                lstMyRP = CData.corps.GetCorpRedPacket();
            }
            else
            {
                lstMyRP = CData.corps.GetMyRedPacket();
            }
            for (int i = 0; i < lstMyRP.Count; ++i)
            {
                if (lstMyRP[i].n64ID == CData.corps.selectPacketData.n64ID)
                {
                    m_sprRate.transform.localScale = Vector3.one;    //倍数
                    // The sprite name is "rate_" plus ucMultiply + 1; for example ucMultiply 1
                    // gives "rate_2".
                    m_sprRate.spriteName = "rate_" + (CData.corps.selectPacketData.ucMultiply + 1);
                    break;
                }
            }
        }

        if (CData.corps.redPacketSplitInfo == null)
        {
            return;
        }

        CRedPacketSplitData splitData = CData.corps.redPacketSplitInfo;

        // Shows how many were taken out of the total; for example 10 total and 4 remaining give
        // "6/10", and the emoney string is built the same way.
        string strSplitNum = Utils.FormatString(new object[] { splitData.ucTotalSplit - splitData.ucRemainSplit, "/", splitData.ucTotalSplit });
        string strSplitEcoin = Utils.FormatString(new object[] { splitData.nTotalEmoney - splitData.nRemainEmoney, "/", splitData.nTotalEmoney });
        m_txtContent.text = CConfig.CString.FormatStr("corp_red_packet_send_content", new object[] { strSplitNum, strSplitEcoin });    //分解过后的红包个数和ecoin

        SetScViewData();
    }

    void SetScViewData()
    {
        // Rows start at the template's position and step downward.
        Vector3 vPos = m_DetailCell.transform.localPosition;
        int nOriX = (int)vPos.x;
        int nOriY = (int)vPos.y;

        bool bFind = false;
        m_lstSplit = CData.corps.redPacketSplitInfo.lstSplit;
        for (int i = 0; i < m_lstSplit.Count; ++i)
        {
            // Entries are matched by player name; if several match, the last one sets the cost
            // label.
            if (CData.playerInfo.strPlayerName == m_lstSplit[i].strName)
            {
                bFind = true;
                m_txtCost.text = CConfig.CString.FormatStr("corp_red_packet_you_have_got", new object[] { m_lstSplit[i].nEmoney });
            }
            // GetCell clones a fresh row for each entry; only a non-null clone is positioned and
            // moves nOriY down.
            GameObject goCell = GetCell(m_lstSplit[i]);
            if (goCell != null)
            {
                goCell.transform.localPosition = new Vector3(nOriX, nOriY, 0);
                nOriY -= ROW_SPACE;
            }
        }

        if (bFind)
        {
            m_sprCoin.transform.localScale = Vector3.one;
            m_txtNothing.text = string.Empty;
        }
        else
        {
            // If the player is not in the list, the label shows 0 got while emoney remains, and
            // the coin is hidden with the brought-out text when none is left.
            if (CData.corps.redPacketSplitInfo.nRemainEmoney != 0)
            {
                m_sprCoin.transform.localScale = Vector3.one;
                m_txtCost.text = CConfig.CString.FormatStr("corp_red_packet_you_have_got", new object[] { 0 });
                m_txtNothing.text = string.Empty;
            }
            else
            {
                m_sprCoin.transform.localScale = Vector3.zero;
                m_txtNothing.text = CConfig.CString.FormatStr("corp_red_packet_brought_out");
            }
        }
    }

    /// <summary>
    /// Clones the template under the scroll view and fills in name and amount, then moves the coin
    /// sprite 10 units right per counted character of name plus amount; for example a length of 8
    /// moves it 80 units. A null entry returns null.
    /// </summary>
    GameObject GetCell(CRedPacketSplitUnitData splitData)
    {
        if (splitData == null)
        {
            return null;
        }

        GameObject goDetailCell = NGUITools.AddChild(m_scView.gameObject, m_DetailCell).gameObject;
        if (goDetailCell != null)
        {
            goDetailCell.gameObject.SetActive(true);
            UILabel labelDetailContent = goDetailCell.transform.FindChild("content").GetComponent<UILabel>();
            string strName = splitData.strName;
            string strEm = splitData.nEmoney.ToString();
            if (labelDetailContent != null)
            {
                labelDetailContent.text = CConfig.CString.FormatStr("corp_red_packet_other_get_content", new object[] { strName, strEm });
            }
            UISprite sprCoin = goDetailCell.transform.FindChild("sprCoin").GetComponent<UISprite>();
            if (sprCoin != null)
            {
                int nSpX = (int)sprCoin.transform.localPosition.x;
                int nSpY = (int)sprCoin.transform.localPosition.y;
                int nLength = Utils.GetWordLengthWithLocal(strName + strEm);
                sprCoin.transform.localPosition = new Vector3(nSpX + (nLength * 10), nSpY, 0);
            }
        }
        return goDetailCell;
    }
}
