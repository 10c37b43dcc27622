/*
 * Renders one chat message row. SetData picks the own-side or other-side layout by comparing the
 * sender account with the local player's, styles the bubble by channel, and passes the text
 * through ShowContent to RichTextProcessing. Before rendering, AnalyzeItem pulls out *#...#*
 * tokens, and ChangeItem swaps each token with more than four $-separated fields for a coloured
 * item-name token; the parsed CItemUnitData for each such token goes into lstItemData.
 * AddContentClick then gives the generated child labels index names, so OnContentClick can open
 * item tips from lstItemData. The name label and the other side's face open the player operation
 * panel, and GetHeightDiff reports how far the row grew past its base size.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ChatPanelChatListItem : MonoBehaviour
{
    /// <summary>
    /// Rich text height up to which the row keeps its base size; only height above this grows the
    /// bubbles and the row.
    /// </summary>
    private int nBaseContentHeight = 36;
    /// <summary>
    /// Fixed extra height that GetHeightDiff adds on top of the bubble growth.
    /// </summary>
    private int nItemHeightDiff = 8;

    private UILabel lblType;
    private UISprite m_SprType;
    private UILabel lblVip;
    private UILabel lblName;

    private UILabel m_myLabelContent;
    private UISprite m_mySprContentBG;
    private UISprite m_mySprContentLine;

    private UILabel m_otherLabelContent;
    private UISprite m_otherSprContentBG;
    private UISprite m_otherSprContentLine;

    private GameObject m_goSystem;
    private UILabel m_systemLabelContent;

    private UITexture m_myFace;
    private UITexture m_otherFace;

    /// <summary>
    /// Sender name stored by SetData and passed with nUserID to the player operation panel when the
    /// name or face is clicked.
    /// </summary>
    private string strName = string.Empty;

    /// <summary>
    /// Height reported by RichTextProcessing for the last shown text; GetBGHeightDiff works from
    /// this value.
    /// </summary>
    private int nContentHeight;
    private int nInitContentBGHeight; //初始内容框高度

    /// <summary>
    /// The other-side positions are the prefab positions read in Awake; the own-side positions are
    /// the same points shifted 80 units left.
    /// </summary>
    private Vector3 posMyName = Vector3.zero;
    private Vector3 posOtherName = Vector3.zero;
    private Vector3 posMyType = Vector3.zero;
    private Vector3 posOtherType = Vector3.zero;
    private Vector3 posMyVip = Vector3.zero;
    private Vector3 posOtherVip = Vector3.zero;


    /// <summary>
    /// Parallel per-text lists filled by AnalyzeItem: every *#...#* token found, plus one
    /// replacement name for each token with more than four $ fields.
    /// </summary>
    private List<string> lstItemInfo = new List<string>();
    private List<string> lstItemName = new List<string>();


    private long nUserID;


    /// <summary>
    /// True once the current text has held at least one item token; OnContentClick ignores clicks
    /// while it is false.
    /// </summary>
    private bool isEquip = false;

    /// <summary>
    /// Parsed item data in token order; the index written into a clickable label's name selects
    /// from this list.
    /// </summary>
    private List<CItemUnitData> lstItemData = new List<CItemUnitData>();

    /// <summary>
    /// Colour prefix read from config for channels 1 to 3, prepended to plain text labels in
    /// AddContentClick; other channels keep the previous value.
    /// </summary>
    private string strColor = string.Empty;

    public CChatUnitData m_chatData = null;

    /// <summary>
    /// Caches the child widgets, hides every content variant until SetData picks one, and records
    /// the base positions. The start height is read from MyContentBG only and later used for both
    /// bubbles.
    /// </summary>
    private void Awake()
    {
        lblType = transform.FindChild("Type").GetComponent<UILabel>();
        lblType.text = string.Empty;
        posOtherType = lblType.transform.localPosition;
        posMyType = new Vector3(posOtherType.x - 80f, posOtherType.y);

        m_SprType = lblType.transform.FindChild("bg").GetComponent<UISprite>();

        lblVip = transform.FindChild("Vip").GetComponent<UILabel>();
        lblVip.gameObject.SetActive(false);
        posOtherVip = lblVip.transform.localPosition;
        posMyVip = new Vector3(posOtherVip.x-80f, posOtherVip.y);


        lblName = transform.FindChild("Name").GetComponent<UILabel>();
        posOtherName = lblName.transform.localPosition;
        posMyName = new Vector3(posOtherName.x - 80f, posOtherName.y);
        lblName.gameObject.SetActive(false);

        m_myLabelContent = transform.FindChild("MyContent").GetComponent<UILabel>();
        m_myLabelContent.gameObject.SetActive(false);
        m_mySprContentBG = transform.FindChild("MyContentBG").GetComponent<UISprite>();
        m_mySprContentLine = m_mySprContentBG.transform.FindChild("line").GetComponent<UISprite>();
        m_mySprContentBG.gameObject.SetActive(false);

        m_otherLabelContent = transform.FindChild("OtherContent").GetComponent<UILabel>();
        m_otherLabelContent.gameObject.SetActive(false);
        m_otherSprContentBG = transform.FindChild("OtherContentBG").GetComponent<UISprite>();
        m_otherSprContentLine = m_otherSprContentBG.transform.FindChild("line").GetComponent<UISprite>();
        m_otherSprContentBG.gameObject.SetActive(false);

        m_myFace = transform.FindChild("MyFace").GetComponent<UITexture>();
        m_myFace.gameObject.SetActive(false);

        m_otherFace = transform.FindChild("OtherFace").GetComponent<UITexture>();
        m_otherFace.gameObject.SetActive(false);

        m_goSystem = transform.FindChild("System").gameObject;
        m_goSystem.SetActive(false);
        m_systemLabelContent = transform.FindChild("System/Content").GetComponent<UILabel>();

        nInitContentBGHeight = m_mySprContentBG.height;


        // Only the other side's face gets the name handler; the own face has no click.
        UIEventListener.Get(lblName.gameObject).onClick = this.OnClickNameEvent;
        UIEventListener.Get(m_otherFace.gameObject).onClick = this.OnClickNameEvent;

        // These labels are named MyContent and OtherContent, which do not parse as numbers, so
        // clicks on them fall through OnContentClick without effect.
        UIEventListener.Get(m_myLabelContent.gameObject).onClick = this.OnContentClick;
        UIEventListener.Get(m_otherLabelContent.gameObject).onClick = this.OnContentClick;
    }

    /// <summary>
    /// Total growth of the row, for example content 50 against base 36 gives 14 + 8 = 22, and
    /// content of 36 or less gives just 8.
    /// </summary>
    public int GetHeightDiff()
    {
        return (GetBGHeightDiff() + this.nItemHeightDiff);
    }

    public int GetBGHeightDiff()
    {
        if (nContentHeight > nBaseContentHeight)
        {
            return (nContentHeight - nBaseContentHeight);
        }
        return 0;
    }

    /// <summary>
    /// A null unit clears m_chatData and leaves the widgets showing whatever they showed before.
    /// </summary>
    public void SetData(CChatUnitData unit)
    {
        m_chatData = unit;

        if (unit == null)
        {
            return;
        }

        // Own and other widgets are toggled as pairs, so exactly one face, one content label and
        // one bubble are active after this branch.
        if (unit.nSendAccountID == CData.playerInfo.nAccountID) //自己发送的消息
        {
            Utils.SetActiveSafety(m_myFace.gameObject, true);
            Utils.SetActiveSafety(m_otherFace.gameObject, false);
            Utils.SetActiveSafety(m_myLabelContent.gameObject, true);
            Utils.SetActiveSafety(m_otherLabelContent.gameObject, false);
            Utils.SetActiveSafety(m_mySprContentBG.gameObject, true);
            Utils.SetActiveSafety(m_otherSprContentBG.gameObject, false);
            lblName.transform.localPosition = posMyName;
            lblVip.transform.localPosition = posMyVip;
            lblType.transform.localPosition = posMyType;

        }
        else
        {
            Utils.SetActiveSafety(m_myFace.gameObject, false);
            Utils.SetActiveSafety(m_otherFace.gameObject, true);
            Utils.SetActiveSafety(m_myLabelContent.gameObject, false);
            Utils.SetActiveSafety(m_otherLabelContent.gameObject, true);
            Utils.SetActiveSafety(m_mySprContentBG.gameObject, false);
            Utils.SetActiveSafety(m_otherSprContentBG.gameObject, true);
            lblName.transform.localPosition = posOtherName;
            lblVip.transform.localPosition = posOtherVip;
            lblType.transform.localPosition = posOtherType;
        }

        // Reset before any rendering so a reused row does not keep item clicks from its previous
        // message; AnalyzeItem sets it again when the new text holds item tokens.
        isEquip = false;
        this.nUserID = unit.nSendAccountID;
        this.strName = unit.strPlayerName;
        // Channel 6 shows only the System block and returns before channel styling and
        // AddContentClick. ShowContent still runs, so the bubble heights and nContentHeight follow
        // the system text.
        if (unit.ucChannel == 6)
        {
            m_goSystem.SetActive(true);
            string strWords = "            " + unit.strChatWords;
            ShowContent(m_systemLabelContent, strWords);
            Utils.SetActiveSafety(m_myFace.gameObject, false);
            Utils.SetActiveSafety(m_otherFace.gameObject, false);
            Utils.SetActiveSafety(m_myLabelContent.gameObject, false);
            Utils.SetActiveSafety(m_otherLabelContent.gameObject, false);
            Utils.SetActiveSafety(m_mySprContentBG.gameObject, false);
            Utils.SetActiveSafety(m_otherSprContentBG.gameObject, false);
            Utils.SetActiveSafety(m_SprType.gameObject, false);
            Utils.SetActiveSafety(lblVip.gameObject, false);
            Utils.SetActiveSafety(lblName.gameObject, false);
            return;
        }
        else
        {
            m_goSystem.SetActive(false);
            Utils.SetActiveSafety(lblVip.gameObject, true);
            Utils.SetActiveSafety(lblName.gameObject, true);
            Utils.SetActiveSafety(m_SprType.gameObject, true);
        }
        // Channels 1 to 3 set matching bubble, line and type sprites for both sides plus the text
        // colour; any other channel only clears the type label text and keeps the earlier sprites
        // and colour.
        switch (unit.ucChannel)
        {
            case 1:
                {
                    m_mySprContentBG.spriteName = "qipaoshjie";
                    m_otherSprContentBG.spriteName = "qipaoshjie";

                    m_mySprContentLine.spriteName = "xianshijie";
                    m_otherSprContentLine.spriteName = "xianshijie";

                    m_SprType.spriteName = "pindaoshijie";

                    strColor = CConfig.CString.GetStr("chat_word_color_world");
                }
                break;
            case 2:
                {
                    m_mySprContentBG.spriteName = "qipaojiazu";
                    m_otherSprContentBG.spriteName = "qipaojiazu";

                    m_mySprContentLine.spriteName = "xianjiazu";
                    m_otherSprContentLine.spriteName = "xianjiazu";

                    m_SprType.spriteName = "pindaojiazu";

                    strColor = CConfig.CString.GetStr("chat_word_color_corp");
                }
                break;
            case 3:
                {
                    m_mySprContentBG.spriteName = "qipaosiliao";
                    m_otherSprContentBG.spriteName = "qipaosiliao";

                    m_mySprContentLine.spriteName = "xiansiliao";
                    m_otherSprContentLine.spriteName = "xiansiliao";

                    m_SprType.spriteName = "pindaosiliao";

                    strColor = CConfig.CString.GetStr("chat_word_color_private");
                }
                break;
            default:
                {
                    lblType.text = string.Empty;
                }
                break;
        }

        // The VIP label is visible only for a level above zero.
        lblVip.text = unit.nVip.ToString();
        lblVip.gameObject.SetActive((unit.nVip > 0));


        // Own messages use the local player's name and the controlled role's face; other messages
        // use the name and face type carried in the message.
        if (unit.nSendAccountID == CData.playerInfo.nAccountID)
        {
            ShowContent(m_myLabelContent, unit.strChatWords);
            int nFaceNO = CConfig.RoleType.GetLookFaceByTypeID(CSocialRole.controlRole.roleTypeID);
            CResManager.singleton.LoadRoleFaceHUDUIRes(m_myFace, nFaceNO);
            lblName.text = CData.playerInfo.strPlayerName;
        }
        else
        {
            ShowContent(m_otherLabelContent, unit.strChatWords);
            int nFaceNO = CConfig.RoleType.GetLookFaceByTypeID(unit.nFace);
            CResManager.singleton.LoadRoleFaceHUDUIRes(m_otherFace, nFaceNO);
            lblName.text = unit.strPlayerName;
        }

        Utils.SetActiveSafety(lblName.gameObject, true);

        // Both content labels are processed, including the hidden one, so the children of both get
        // index names or the colour and collider changes.
        AddContentClick(m_myLabelContent.transform);
        AddContentClick(m_otherLabelContent.transform);
    }

    /// <summary>
    /// Does nothing for rows with no sender ID or rows sent by the local player.
    /// </summary>
    private void OnClickNameEvent(GameObject go)
    {
        if (this.nUserID == 0 || this.nUserID == CData.playerInfo.nAccountID)
        {
            return;
        }


        CUIPanelContral.ShowPlayerOperaPanel(this.nUserID, this.strName, CommonDefine.PLAYER_OPERA_TYPE.PLAYER_OPERA_TYPE_CHAT);
    }

    /// <summary>
    /// Renders only when the label has RichTextProcessing; without it no text is shown and
    /// nContentHeight keeps its old value. Both bubbles then get the start height plus the growth,
    /// for example start 60 and content 50 give 60 + 14 = 74.
    /// </summary>
    private void ShowContent(UILabel label, string strWords)
    {
        RichTextProcessing m_RichTextProcessing = label.gameObject.GetComponent<RichTextProcessing>();
        if (null != m_RichTextProcessing)
        {
            string str = ChangeItem(strWords);
            m_RichTextProcessing.ShowStr(str, CGlobalData.lstFaceAtlas);
            nContentHeight = m_RichTextProcessing.Height;

            int nH = nInitContentBGHeight + GetBGHeightDiff();
            m_mySprContentBG.SetDimensions(m_mySprContentBG.width, nH);
            m_otherSprContentBG.SetDimensions(m_mySprContentBG.width, nH);
        }
    }

    /// <summary>
    /// Walks lstItemInfo and lstItemName in step, replacing each token with more than four $ fields
    /// by the next name and leaving other tokens in place. String.Replace swaps every occurrence,
    /// so repeated copies of one token are all replaced on the first match.
    /// </summary>
    private string ChangeItem(string strWords)
    {
        string strResult = strWords;

        AnalyzeItem(strWords);

        int nIndex = 0;

        for (int i = 0; i < lstItemInfo.Count; i++)
        {
            string[] str = lstItemInfo[i].Split('$');
            if (str.Length > 4)
            {
                strResult = strResult.Replace(lstItemInfo[i], lstItemName[nIndex]);
                nIndex++;
            }
        }

        return strResult;
    }

    /// <summary>
    /// Finds *#...#* tokens and removes each one after reading it, so the next IndexOf finds the
    /// following token; an unclosed *# ends the scan. For *#i$12$3$5$2$0#* the parts at index 1 to
    /// 4 give item 12, quality 3, star 5 and strength 2. The last part keeps the closing #*, and
    /// any part that fails to parse stays 0.
    /// </summary>
    private void AnalyzeItem(string strWords)
    {
        lstItemInfo.Clear();
        lstItemName.Clear();
        lstItemData.Clear();

        string strTmpWord = strWords;
        while (strTmpWord.Length > 0)
        {
            int nStart = strTmpWord.IndexOf("*#");
            if (nStart < 0)
            {
                break;
            }
            int nEnd = strTmpWord.IndexOf("#*", nStart);
            if (nEnd < 0)
            {
                break;
            }

            string strFace = strTmpWord.Substring(nStart, (nEnd - nStart + 2));

            string[] str = strFace.Split('$');
            if (str.Length > 4)
            {
                isEquip = true;
                int nID = 0;
                int nLev = 0;
                int nQuality = 0;
                int nStrength = 0;
                int.TryParse(str[1], out nID);
                int.TryParse(str[2], out nQuality);
                int.TryParse(str[3], out nLev);
                int.TryParse(str[4], out nStrength);
                CItemUnitData unitData = new CItemUnitData();
                unitData.nItemTypeID = nID;
                unitData.nQuality = nQuality;
                unitData.nStar = nLev;
                unitData.nStrengthLev = nStrength;
                lstItemData.Add(unitData);
                // A token whose item ID has no config keeps its raw text as its replacement.
                CItemTypeUnitConfig unit = CConfig.ItemType.GetItemTypeByID(nID);
                if (unit != null)
                {
                    string strName = "[" + unit.strName + "]";
                    strName = "*#item=" + CStringUtils.GetStringByItemQuality(strName, nQuality) + "#*";
                    lstItemName.Add(strName);
                }
                else
                {
                    lstItemName.Add(strFace);
                }

            }

            // Every token is recorded, item or not, and ChangeItem tells them apart again by field
            // count.
            lstItemInfo.Add(strFace);

            strTmpWord = strTmpWord.Remove(nStart, (nEnd - nStart + 2));
        }
    }

    /// <summary>
    /// Parses the clicked label's name, set by AddContentClick, as an index into lstItemData; a
    /// name that is not a number, or is out of range, does nothing.
    /// </summary>
    private void OnContentClick(GameObject go)
    {
        if (isEquip)
        {
            int nIndex = 0;
            bool isSuccess = int.TryParse(go.name, out nIndex);
            if (isSuccess && nIndex < lstItemData.Count)
            {
                CUIPanelContral.ShowItemInfoTipsPanel(new ItemTipsInfo(0, lstItemData[nIndex].nItemTypeID, 0, lstItemData[nIndex].nStrengthLev, lstItemData[nIndex].nStar, 0, 0, 1), false, false, false);
            }
        }
    }

    /// <summary>
    /// Handles the labels generated under a content label, skipping empty ones. A label that starts
    /// with [ and has its last ] at index 7 or later gets an index name and the click handler. The
    /// counter only advances when that ] is past 7, so a label whose last ] sits exactly at 7
    /// shares the next label's index. Any other label gets the channel colour and loses its
    /// collider.
    /// </summary>
    private void AddContentClick(Transform _transform)
    {
        int nIndex = 0;
        foreach (Transform item in _transform)
        {
            UILabel label = item.GetComponent<UILabel>();
            if (label != null)
            {
                string strItem = label.text;
                if (strItem.Length > 0)
                {
                    int nStart = strItem.IndexOf("[");
                    int nEnd = strItem.LastIndexOf("]");
                    if (nStart == 0 && nEnd >= 7)
                    {
                        item.gameObject.name = nIndex.ToString();
                        if (nEnd > 7)
                        {
                            nIndex++;
                        }
                        UIEventListener.Get(item.gameObject).onClick = this.OnContentClick;
                    }
                    else
                    {
                        label.text = strColor + label.text;
                        BoxCollider BoxC = item.GetComponent<BoxCollider>();
                        BoxC.enabled = false;
                    }
                }


            }

        }
    }
}
