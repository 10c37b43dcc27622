/*
 * Shows the newest chat lines in a HUD label and opens the full chat panel when the container is
 * clicked. UpdateUI turns one incoming chat entry into a formatted line according to its channel
 * and appends it to a history list. It then renders the last three lines through a rich-text
 * component on the label. An entry from a channel with no format clears the hide timer and
 * dispatches a chat-timeout event instead. Awake must run before UpdateUI, because it caches the
 * label.
 */
using System.Collections.Generic;
using UnityEngine;

//! 右上角聊天信息显示
public class MainHUDMainPanelSubChat : MonoBehaviour {

    const int DEFAULT_HIDE_TIME = 10;

    UILabel uiLabelContent;

    CTimer timerHide = new CTimer();

    /// <summary>
    /// Every formatted line is kept here, and GetLastString reads only the newest three.
    /// </summary>
    List<string> lstChat = new List<string>();

    
    void Awake() {
        GameObject go = transform.FindChild("Container").gameObject;
        UIEventListener.Get(go).onClick = OnClickMaskEvent;
        uiLabelContent = transform.FindChild("Container/Content").GetComponent<UILabel>();
    }

    void OnClickMaskEvent(GameObject go) {
        EventDispatcher.GameWorld.DispatchEvent("strHUDPanelShowChat");
    }

    public void UpdateUI(CChatUnitData chat) {
        if(chat == null) {
            return;
        }

        // Entries that arrive while the panel is inactive are dropped, so they never enter the
        // history.
        if (!gameObject.activeInHierarchy) {
            return;
        }

        string actor = string.Empty;
        // Channels 1, 2 and 3 format the sender name together with the words, and 6 formats the
        // words alone. Any other channel leaves actor empty.
        switch(chat.ucChannel) {
            //世界
            case 1:
                actor = CConfig.CString.FormatStr("chatNoteWorld", chat.strPlayerName, chat.strChatWords);
                break;
            //系统
            case 6:
                actor = CConfig.CString.FormatStr("chatNoteSystem", chat.strChatWords);
                break;
            //军团
            case 2:
                actor = CConfig.CString.FormatStr("chatNoteArmy", chat.strPlayerName, chat.strChatWords);
                break;
            //私聊
            case 3:
                actor = CConfig.CString.FormatStr("chatNotePrivate", chat.strPlayerName, chat.strChatWords);
                break;
            default:
                break;
        }

        // An empty line, whether from an unlisted channel or an empty format result, is not stored
        // or shown.
        if(string.IsNullOrEmpty(actor)) {
            timerHide.Clear();
            EventDispatcher.GameWorld.DispatchEvent("strHUDPanelChatOutTime");
            return;
        }

        lstChat.Add(actor);

        // The rich-text component is added on first use and reused on later calls.
        RichTextProcessing textpro = uiLabelContent.gameObject.GetComponent<RichTextProcessing>();
        if (null == textpro) {
            textpro = uiLabelContent.gameObject.AddComponent<RichTextProcessing>();
        }

        if (null != textpro) {
            textpro.ShowStr(GetLastString(), CGlobalData.lstFaceAtlas);
        }
    }

    string GetLastString() {
        string str = string.Empty;

        const int NUM = 3;
        int startIdx = lstChat.Count > NUM ? lstChat.Count - NUM : 0;
        for(int i = startIdx; i < lstChat.Count; i ++) {
            if(i > startIdx) {
                str += "\n";
            }
            str += lstChat[i];
        }

        return str;
    }
}
