/*
 * Renders one chat message row: a channel icon, an optional VIP label, the sender's name and the
 * message body. The body is drawn by a RichTextProcessing component on the chat label. SetData
 * fills the row in order. It places the channel sprite, shows or hides the VIP label, positions
 * and fills the name, and adds up a space count from those widths. It then rewrites item-link
 * tokens in the text and prefixes that many spaces so the body starts after the name. AnalyzeItem
 * and ChangeItem share the three item lists, which are rebuilt on every call. GetCellHeight
 * reports the rendered height for the layout.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIChatModelChatCell : MonoBehaviour
{
    private UISprite m_sprChannel;
    private UILabel m_labelVIP;
    private UILabel m_labelUserName;
    private UILabel m_labelChatInfo;

    /// <summary>
    /// Raw "*#...#*" tokens found in the last message, in the order they were found; every token is
    /// added, whether or not it parsed as an item.
    /// </summary>
    private List<string> lstItemInfo = new List<string>();
    /// <summary>
    /// Replacement display names, one for each item token whose item type was found in the config.
    /// </summary>
    private List<string> lstItemName = new List<string>();
    /// <summary>
    /// Parsed item values, one for each token that has at least five '$'-separated parts.
    /// </summary>
    private List<CItemUnitData> lstItemData = new List<CItemUnitData>();

    /// <summary>
    /// Rich-text renderer on the chat label's object; Awake reuses an existing one or adds one.
    /// </summary>
    private RichTextProcessing richContent = null;

    void Awake()
    {
        Utils.AttachComponentByPath<UISprite>(ref m_sprChannel, transform, "sprPingDao", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelVIP, transform, "txtVIP", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelUserName, transform, "txtUserName", false, true);
        Utils.AttachComponentByPath<UILabel>(ref m_labelChatInfo, transform, "txChatInfo", false, true);
        // The component is looked up on the chat label's own object and added only if absent, so
        // repeated setup never stacks two renderers.
        richContent = m_labelChatInfo.gameObject.GetComponent<RichTextProcessing>();
        if (richContent == null)
        {
            richContent = m_labelChatInfo.gameObject.AddComponent<RichTextProcessing>();
        }

        Utils.SetActiveSafety(m_sprChannel, true);
        Utils.SetActiveSafety(m_labelVIP, false);
    }

    /// <summary>
    /// Fills the row from one chat record and builds basePos, a count of leading spaces that pushes
    /// the message text past the icon, VIP and name. Example: VIP 5 and a name 90 units wide give 8
    /// + 10 + (int)(90 / 4.5) = 38 spaces. A null record leaves the widgets untouched, but the
    /// collider step at the end still runs.
    /// </summary>
    public void SetData(CChatUnitData chat)
    {
        if (null != chat)
        {
            int basePos = 0;

            Utils.SetActiveSafety(m_sprChannel, true);
            m_sprChannel.spriteName = GetChannelImage(chat.ucChannel);
            // MakePixelPerfect resets the sprite to its native size, and the fixed 0.8 scale is
            // then applied on top of it.
            m_sprChannel.MakePixelPerfect();
            m_sprChannel.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
            // Fixed allowance of 8 spaces for the channel icon.
            basePos += 8;

            //如果聊天中包含vip标签，则文字还需要往后移
            if (chat.nVip > 0)
            {
                Utils.SetActiveSafety(m_labelVIP, true);
                m_labelVIP.text = chat.nVip.ToString();

                //动态调整名字的长度
                m_labelUserName.transform.localPosition = m_labelVIP.transform.localPosition + new Vector3(m_labelVIP.width + 5, 0, 0);

                // One-digit VIP values reserve 10 spaces; any value of 10 or more reserves 13,
                // however many digits it has.
                if (chat.nVip < 10)
                {
                    basePos += 10;
                }
                else
                {
                    basePos += 13;
                }
            }
            else
            {
                Utils.SetActiveSafety(m_labelVIP, false);

                //如果没有VIP标签，则要把多起来的空位去掉，动态调整名字的长度
                m_labelUserName.transform.localPosition = m_labelVIP.transform.localPosition + new Vector3(-35, 0, 0);
            }

            // The name is wrapped in an NGUI colour tag before display.
            m_labelUserName.text = Utils.FormatString("[5fd1ff]", chat.strPlayerName);
            // The name's width is converted to spaces at 4.5 width units per space, truncated to
            // an int.
            basePos += (int)(m_labelUserName.width * 1f / 4.5f);

            //聊天信息
            if (null != richContent)
            {
                // Item tokens are replaced first, so the padding is added in front of the text
                // that is actually shown.
                string strChatWords = ChangeItem(chat.strChatWords);
                string strHeadSpace = GetHeadSpace(basePos);

                strChatWords = Utils.FormatString(strHeadSpace, strChatWords);

                // The face atlas list is handed to the renderer together with the padded text.
                richContent.ShowStr(strChatWords, CGlobalData.lstFaceAtlas);
            }
        }

        // Every BoxCollider under the row is disabled on each call, including when chat is null,
        // so the row's children do not take clicks.
        BoxCollider[] alBox = gameObject.GetComponentsInChildren<BoxCollider>();
        for (int i = 0; i < alBox.Length; i++)
        {
            alBox[i].enabled = false;
        }
    }

    /// <summary>
    /// 占位空格
    /// </summary>
    /// <param name="nWidth"></param>
    /// <returns></returns>
    private string GetHeadSpace(int nWidth)
    {
        string strReturn = string.Empty;

        for (int i = 0; i < nWidth; ++i)
        {
            strReturn += " ";
        }

        return strReturn;
    }

    /// <summary>
    /// Blanks the row for reuse: it hides the channel and VIP widgets, empties the name, resets the
    /// renderer and clears the label's raw text.
    /// </summary>
    public void ClearDisplay()
    {
        Utils.SetActiveSafety(m_sprChannel, false);
        Utils.SetActiveSafety(m_labelVIP, false);

        m_labelUserName.text = string.Empty;

        if (null != richContent)
        {
            richContent.Reset();
        }
        m_labelChatInfo.text = string.Empty;
    }

    //------------------------------------------------------------------------------
    private string ChangeItem(string strWords)
    {
        string strLink = strWords;
        AnalyzeItem(strLink);
        int nNameIndex = 0;
        for (int i = 0; i < lstItemInfo.Count; ++i)
        {
            string[] strSplit = lstItemInfo[i].Split('$');
            if (strSplit.Length > 4 && nNameIndex < lstItemName.Count)
            {
                strLink = strLink.Replace(lstItemInfo[i], lstItemName[nNameIndex]);
                nNameIndex++;
            }
        }
        return strLink;
    }

    //------------------------------------------------------------------------------
    private void AnalyzeItem(string strWords)
    {
        // All three lists are cleared first, so they always describe only the current message.
        lstItemInfo.Clear();
        lstItemName.Clear();
        lstItemData.Clear();

        string strSubWords = strWords;

        // Each pass finds the first "*#" and the next "#*" after it, records that token and
        // removes it from the working copy. The next search therefore starts fresh at the front.
        // The loop ends when either marker is missing.
        while (strSubWords.Length > 0)
        {
            int nStart = strSubWords.IndexOf("*#");
            int nEnd = nStart < 0 ? -1 : strSubWords.IndexOf("#*", nStart);
            if (nStart < 0 || nEnd < 0)
                break;

            // Length includes both two-character markers, e.g. "*#$1001$3$2$5$#*" splits on '$'
            // into six parts, with fields 1 to 4 read as type ID, quality, star and strength.
            string strItemInfo = strSubWords.Substring(nStart, nEnd - nStart + 2);
            string[] strSplit = strItemInfo.Split('$');

            if (strSplit.Length > 4)
            {
                int nItemTypeID = 0;
                int nItemQuality = 0;
                int nItemStar = 0;
                int nItemStrength = 0;
                // A field that fails to parse leaves its value at 0, and the token is still kept.
                int.TryParse(strSplit[1], out nItemTypeID);
                int.TryParse(strSplit[2], out nItemQuality);
                int.TryParse(strSplit[3], out nItemStar);
                int.TryParse(strSplit[4], out nItemStrength);

                CItemUnitData item = new CItemUnitData();
                item.nItemTypeID = nItemTypeID;
                item.nQuality = nItemQuality;
                item.nStar = nItemStar;
                item.nStrengthLev = nItemStrength;
                lstItemData.Add(item);

                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
                if (null != itemType)
                {
                    string strReplace = "[" + itemType.strName + "]";
                    // The display name is the config name in square brackets, coloured by quality,
                    // and is wrapped again in "*#...#*" markers.
                    strReplace = "*#" + CStringUtils.GetStringByItemQuality(strReplace, nItemQuality) + "#*";
                    lstItemName.Add(strReplace);
                }
            }
            lstItemInfo.Add(strItemInfo);
            strSubWords = strSubWords.Remove(nStart, nEnd - nStart + 2);
        }
    }

    /// <summary>
    /// The row height is the renderer's height plus 5 units of padding; if no renderer is present,
    /// the chat label's own height is used instead.
    /// </summary>
    public int GetCellHeight()
    {
        if (null != richContent)
        {
            return richContent.Height + 5;
        }

        return m_labelChatInfo.height + 5;
    }

    /// <summary>
    /// Maps a channel byte to its sprite name. The two system channels share one sprite, and any
    /// other value yields an empty name.
    /// </summary>
    private string GetChannelImage(byte ucChannel)
    {
        switch(ucChannel)
        {
            case (byte)ChatChanel.chatsend_channel_world:
                {
                    return "pindaoshijie";
                }

            case (byte)ChatChanel.chatsend_channel_guild:
                {
                    return "pindaojiazu";
                }

            case (byte)ChatChanel.chatsend_channel_private:
                {
                    return "pindaosiliao";
                }

            case (byte)ChatChanel.chatsend_channel_system_world:
            case (byte)ChatChanel.chatsend_channel_system_personal:
                {
                    return "pindaoxitong";
                }

            default:
                break;
        }

        return String.Empty;
    }

    /// <summary>
    /// Reads the text colour for a channel from configured strings by key; system and unknown
    /// channels yield an empty string.
    /// </summary>
    private string GetChatColor(byte ucChannel)
    {
        switch (ucChannel)
        {
            case (byte)ChatChanel.chatsend_channel_world:
                {
                    return CConfig.CString.GetStr("chat_word_color_world");
                }

            case (byte)ChatChanel.chatsend_channel_guild:
                {
                    return CConfig.CString.GetStr("chat_word_color_corp");
                }

            case (byte)ChatChanel.chatsend_channel_private:
                {
                    return CConfig.CString.GetStr("chat_word_color_private");
                }

            default:
                break;
        }
        return String.Empty;
    }
}
