/*
 * Shows one chat message in a list cell. SetData fills in the name and the timestamp, picks the
 * background sprite by whether the sender is the local player, renders the text through a
 * RichTextProcessing component and stretches the background to the rendered height. Awake must run
 * first: it looks up the child widgets and records the background's starting height, and both the
 * resize and GetHeightDiff build on that height. A list laying out cells reads GetHeightDiff after
 * SetData to space them.
 */
using UnityEngine;

/// <summary>
//======================================
// 聊天界面聊天Cell
//======================================
/// </summary>

public class FriendChatCell : MonoBehaviour {
    /// <summary>
    /// 玩家名
    /// </summary>
    private UILabel lblName;
    /// <summary>
    /// 聊天内容
    /// </summary>
    private UILabel lblContent;
    /// <summary>
    /// 时间
    /// </summary>
    private UILabel lblTime;
    /// <summary>
    /// 聊天背景
    /// </summary>
    private UISprite sprContentBG;

    private int nContentHeight;                   //该条信息的高度
    private int nItemHeightDiff;                  //this.gameObject的高度,gameObject的高度包括信息的背景高度和和该条信息距离下条信息的高度)
    private int nInitContentBGHeight;             //聊天背景的初始高度

    private long nUserID;
    private int nBaseContentHeight = 40;	      //聊天内容的基础高度

    void Awake()
    {
        lblName = transform.FindChild("Name").GetComponent<UILabel>();
        lblContent = transform.FindChild("Content").GetComponent<UILabel>();
        lblTime = transform.FindChild("Time").GetComponent<UILabel>();
        sprContentBG = transform.FindChild("ContentBG").GetComponent<UISprite>();
        // Recorded before any resize, so every later SetData sizes from the prefab height and not
        // from the previous message's size.
        nInitContentBGHeight = sprContentBG.height;

        UIEventListener.Get(lblName.gameObject).onClick = OnClickNameEvent;
    }

    /// <summary>
    /// 获取该对话的总高度
    /// </summary>
    /// <returns></returns>
    public int GetHeightDiff()
    {
        // Sums the extra background height, the spacing field and the original background height.
        return GetBGHeightDiff() + nItemHeightDiff + nInitContentBGHeight;
    }

    /// <summary>
    /// 获取背景需要增加的高度 
    /// </summary>
    /// <returns></returns>
    public int GetBGHeightDiff()
    {
        // Text at or under the base height fits the unstretched background, so nothing is added.
        // Above it, the whole content height is added: content 64 gives a background of initial
        // height + 64.
        if (nContentHeight > nBaseContentHeight)
        {
            return nContentHeight;
        }
        else
        {
            return 0;
        }
    }

    public void SetData(CChatUnitData unit)
    {
        if (null == unit)
        {
            return;
        }
        nUserID = unit.nSendAccountID;
        lblName.text = unit.strPlayerName;
        lblTime.text = unit.dtTime.ToString("yyyy-MM-dd HH:mm:ss");
        if (unit.nSendAccountID == CData.playerInfo.nAccountID)
        {
            sprContentBG.spriteName = "ltd2";
        }
        else
        {
            sprContentBG.spriteName = "ltd1";
        }

        // The component is added on first use and reused after that, so a cell keeps one instance.
        RichTextProcessing processing = lblContent.gameObject.GetComponent<RichTextProcessing>();
        if (processing == null)
        {
            processing = lblContent.gameObject.AddComponent<RichTextProcessing>();
        }
        if (null != processing)
        {
            processing.ShowStr(unit.strChatWords, CGlobalData.lstFaceAtlas);
            nContentHeight = processing.Height;
            int height = nInitContentBGHeight + GetBGHeightDiff();
            sprContentBG.SetDimensions(sprContentBG.width, height);
        }
    }

    private void OnClickNameEvent(GameObject go)
    {
        if (nUserID == 0L || nUserID == CData.playerInfo.nAccountID)
        {
            return;
        }
    }
}
