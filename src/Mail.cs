/*
 * Drives the mail window: a scrolling list of mails, a detail pane with attachments, and the cell
 * components both use. MailMainPanel rebuilds the list from CData.mail when the panel finishes
 * loading or a mail event arrives, reusing pooled cells placed in a column. Clicking a cell shows
 * the detail pane at once if the mail's content is already loaded; otherwise it queries the
 * server, and the info event opens the pane. In the pane the gift button requests the attachments,
 * and the extract event then shows the award summary collected by Show, closes the pane and
 * refreshes the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MailMainPanel : MonoBehaviour
{
    GameObject goMask;
    GameObject goPanel;
    GameObject goMailCell;
    ExButton btnClose;
    ExButton btnOnKeyAward;
    UIScrollView scrollView;
    MailSubInfoPanel subInfoPanel;
    UILabel txtNoMail;

    /// <summary>
    /// Pool cursor and next cell position; ResetDisplayObject resets them and GetCell advances
    /// them.
    /// </summary>
    int nowIndex;
    int xNow;
    int yNow;
    /// <summary>
    /// Vertical spacing between mail rows.
    /// </summary>
    int nHeight = 115;
    /// <summary>
    /// Pooled row cells; they are only reused or blanked, never destroyed.
    /// </summary>
    List<MailItemCell> mailList = new List<MailItemCell>();

    private void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        // The mask and the close button both destroy the whole window.
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;

        goPanel = transform.FindChild("PanelMain").gameObject;
        subInfoPanel = transform.FindChild("MainInfoPanel").GetComponent<MailSubInfoPanel>();
        subInfoPanel.gameObject.SetActive(false);

        scrollView = goPanel.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        goMailCell = scrollView.transform.FindChild("MailCellPrefab").gameObject;
        // The template stays in the scroll view but is hidden through its widget alpha; GetCell
        // clones new rows from it.
        goMailCell.GetComponent<MailItemCell>().bActive = false;

        txtNoMail = goPanel.transform.FindChild("txtNoMail").GetComponent<UILabel>();

        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;

        btnOnKeyAward = goPanel.transform.FindChild("btnOneKeyAward").GetComponent<ExButton>();
        btnOnKeyAward.onClick.Add(new EventDelegate(this.OnBtnOneKeyAwardClick));

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("actMailInfo", onGeteMailInfoEvent);
        EventDispatcher.GameWorld.Regist("actMailExtract", onGeteMailGiftEvent);
        // Deleting a mail and the one-key claim both just rebuild the list.
        EventDispatcher.GameWorld.Regist("actMailDelete", onUpdateMailListEvent);
        EventDispatcher.GameWorld.Regist("strGetMailOneKey", onUpdateMailListEvent);
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("actMailInfo", onGeteMailInfoEvent);
        EventDispatcher.GameWorld.UnRegist("actMailExtract", onGeteMailGiftEvent);
        EventDispatcher.GameWorld.UnRegist("actMailDelete", onUpdateMailListEvent);
        EventDispatcher.GameWorld.UnRegist("strGetMailOneKey", onUpdateMailListEvent);
    }

    void OnClickMaskEvent(GameObject go)
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    void OnBtnOneKeyAwardClick()
    {
        List<CMailUnitData> list = CData.mail.GetAllMail();
        // Sends the one-key claim only when there is at least one mail.
        if(list.Count > 0)
        {
            CData.mail.GetAllMailGiftByOneKey();
        }
    }

    object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        if (nPanelID == (int)CUIPanelType.MAIN_MAIL_PANEL)
        {
            UpdateMailList();
        }
        return null;
    }

    object onGeteMailInfoEvent(params object[] objs)
    {
        Network.stMailInfo data = EventDispatcher.GetParamValue<Network.stMailInfo>(0, objs);
        // The pane opens only if the mail is found in the data store; the list is rebuilt either
        // way.
        CMailUnitData cData = CData.mail.GetMailByID(data.nID);
        if (cData != null)
            subInfoPanel.Show(cData);
        UpdateMailList();
        return null;
    }

    object onGeteMailGiftEvent(params object[] objs)
    {
        // Shows the awards collected by the last Show call, then hides the pane and rebuilds the
        // list.
        subInfoPanel.ShowAwardText();
        subInfoPanel.ClosePanel();
        UpdateMailList();
        return null;
    }

    object onUpdateMailListEvent(params object[] objs)
    {
        UpdateMailList();
        return null;
    }

    void UpdateMailList()
    {
        // All pooled cells are blanked first and GetCell refills them in order, so rows left over
        // from a longer previous list keep null data and stay transparent.
        ResetDisplayObject();

        List<CMailUnitData> list = CData.mail.GetAllMail();
        for(int i = 0; i < list.Count; i++)
        {
            MailItemCell cell = GetCell();
            if (cell != null)
                cell.data = list[i];
        }


        bool isPlayerhotNotMail = list.Count == 0;
        // With no mail the empty-list text is shown and the one-key button is greyed out and
        // disabled.
        txtNoMail.alpha = isPlayerhotNotMail ? 1 : 0;
        btnOnKeyAward.isGrayModel = isPlayerhotNotMail;
        btnOnKeyAward.isEnabled = !isPlayerhotNotMail;

        // The scroll position is reset only when there are rows.
        if (scrollView != null && list.Count > 0)
            scrollView.ResetPosition();
    }

    void ResetDisplayObject()
    {
        // Layout starts at the template's position; every pooled cell is moved back there and
        // given null data, which hides it through bActive.
        Vector3 v3 = goMailCell.transform.localPosition;
        xNow = (int)v3.x;
        yNow = (int)v3.y;
        nowIndex = 0;

        for (int i = 0; i < mailList.Count; i++)
        {
            mailList[i].data = null;
            mailList[i].transform.localPosition = v3;
        }
    }

    MailItemCell GetCell()
    {
        MailItemCell cell;
        // Reuses the pooled cell at the cursor, or clones the template and registers the click
        // handler once for the new cell.
        if (mailList.Count > nowIndex)
        {
            cell = mailList[nowIndex];
        }
        else
        {

            cell = NGUITools.AddChild(scrollView.gameObject, goMailCell).GetComponent<MailItemCell>();
            UIEventListener.Get(cell.gameObject).onClick = onClickMailEvent;
            mailList.Add(cell);
        }
        nowIndex++;

        if (cell != null)
        {
            // Rows go downward: with the template at y = 0 the first three cells sit at 0, -115
            // and -230.
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.bActive = true;
            yNow -= nHeight;
        }

        return cell;
    }

    void onClickMailEvent(GameObject go)
    {
        MailItemCell cell = go.GetComponent<MailItemCell>();
        if(cell != null && cell.data != null)
        {
            // isGetContent tells whether the body is already loaded; if not, the query's reply
            // arrives as the mail info event, which opens the pane.
            if(cell.data.isGetContent)
            {
                subInfoPanel.Show(cell.data);
            }
            else
            {
                CData.mail.QueryOneMail(cell.data.nID);
            }
        }
    }
}

/// <summary>
/// Detail pane for one mail: shows text, sender and time, lays out attachment cells in a row, and
/// keeps them as AwardInfo entries for the award summary.
/// </summary>
public class MailSubInfoPanel : MonoBehaviour
{
    GameObject goPanel;
    ExButton btnClose;
    UILabel txtMailInfo;

    UIScrollView infoScrollView;
    UIScrollView giftScrollView;

    ExButton btnGift;
    UILabel txtBtnGift;

    UILabel txtSender;
    UILabel txtTime;

    GameObject goGiftCell;

    /// <summary>
    /// Whether the current mail has any attachment; it decides the gift button's label and action.
    /// </summary>
    bool isHasGift;

    CMailUnitData saveData;

    int nowIndex;
    int xNow;
    int yNow;
    /// <summary>
    /// Horizontal spacing between attachment cells.
    /// </summary>
    int nWidth = 86;
    List<MailGiftItemCell> giftList = new List<MailGiftItemCell>();


    /// <summary>
    /// Attachments of the current mail, rebuilt by each Show and displayed by ShowAwardText.
    /// </summary>
    List<AwardInfo> awList = new List<AwardInfo>();

    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Every lookup is guarded by a null check, so this can run from both Awake and Show. Show
    /// calls it first because the pane may still be inactive, and Unity does not run Awake on an
    /// inactive object until it is activated.
    /// </summary>
    void CreateUI()
    {
        if(goPanel == null)
            goPanel = transform.FindChild("PanelMain").gameObject;

        if (goGiftCell == null)
        {
            goGiftCell = transform.FindChild("PanelMain/MaillGiftView/GiftItemCell").gameObject;
            goGiftCell.SetActive(false);
        }

        if (infoScrollView == null)
            infoScrollView = transform.FindChild("PanelMain/MaillInfoView").GetComponent<UIScrollView>();

        if (giftScrollView == null)
            giftScrollView = transform.FindChild("PanelMain/MaillGiftView").GetComponent<UIScrollView>();

        if (txtMailInfo == null)
            txtMailInfo = transform.FindChild("PanelMain/MaillInfoView/txtMailInfo").GetComponent<UILabel>();

        if (btnGift == null)
        {
            btnGift = transform.FindChild("PanelMain/btnGift").GetComponent<ExButton>();
            // Inside the null guard, so the click handler is added only once.
            btnGift.onClick.Add(new EventDelegate(this.onBtnGiftClickEvent));
        }

        if (txtBtnGift == null)
            txtBtnGift = transform.FindChild("PanelMain/btnGift/Label").GetComponent<UILabel>();

        if (txtTime == null)
            txtTime = transform.FindChild("PanelMain/txtTime").GetComponent<UILabel>();

        if (txtSender == null)
            txtSender = transform.FindChild("PanelMain/txtSender").GetComponent<UILabel>();

        if (btnClose == null)
        {
            btnClose = transform.FindChild("PanelMain/btnClose").GetComponent<ExButton>();
            UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;
        }
    }

    public void Show(CMailUnitData mData)
    {
        CreateUI();

        // The pane is reset before the null check, so a null mail shows an empty pane with the
        // close label.
        gameObject.SetActive(true);
        txtMailInfo.text = string.Empty;
        saveData = mData;
        isHasGift = false;
        // The default button text is close; AddGiftItem switches it when the first attachment is
        // added.
        txtBtnGift.text = CConfig.CString.GetStr("mail_btn_close");
        ResetDisplayObject();

        if (saveData == null)
            return;

        if(infoScrollView != null)
        {
            infoScrollView.ResetPosition();
        }

        txtMailInfo.text = saveData.strContent;
        System.DateTime nowTime = Utils.GetTime(saveData.nSendTime);
        txtTime.text = Utils.FormatString("[5fd1ff]", nowTime.ToString("yyyy-MM-dd HH:mm"));

        txtSender.text = "[5fd1ff]" + CConfig.CString.FormatStr("mail_send_user", saveData.strSendName) + "[-]";

        awList.Clear();

        // Attachments are added in a fixed order: money, e-money, arena score, then item slots 1
        // to 5. Zero amounts are skipped, and item slots need both a type and an amount, so the
        // cells stay contiguous.
        if (saveData.nMoney > 0)
        {
            AddGiftItem((int)GAME_MAIL_ITEM_TYPE.PLAYER_MONEY, saveData.nMoney);
        }

        if (saveData.nEMoney > 0)
        {
            AddGiftItem((int)GAME_MAIL_ITEM_TYPE.PLAYER_EMONEY, saveData.nEMoney);
        }

        if (saveData.nArenaScore > 0)
        {
            AddGiftItem((int)GAME_MAIL_ITEM_TYPE.PLAYER_ARE_ASCORE, saveData.nArenaScore);
        }

        if (saveData.nItem1 > 0 && saveData.nItemAmount1 > 0)
        {
            AddGiftItem(saveData.nItem1, saveData.nItemAmount1);
        }

        if (saveData.nItem2 > 0 && saveData.nItemAmount2 > 0)
        {
            AddGiftItem(saveData.nItem2, saveData.nItemAmount2);
        }

        if (saveData.nItem3 > 0 && saveData.nItemAmount3 > 0)
        {
            AddGiftItem(saveData.nItem3, saveData.nItemAmount3);
        }

        if (saveData.nItem4 > 0 && saveData.nItemAmount4 > 0)
        {
            AddGiftItem(saveData.nItem4, saveData.nItemAmount4);
        }

        if (saveData.nItem5 > 0 && saveData.nItemAmount5 > 0)
        {
            AddGiftItem(saveData.nItem5, saveData.nItemAmount5);
        }
    }

    void AddGiftItem(int nItemTypeID, int nAmount)
    {
        if(!isHasGift)
        {
            isHasGift = true;
            txtBtnGift.text = CConfig.CString.GetStr("mail_btn_get_gift");
        }
        // Each attachment takes the next cell in the row and is also recorded in awList with a
        // third value of 0.
        MailGiftItemCell cell = GetCell();
        cell.SetData(nItemTypeID, nAmount);

        awList.Add(new AwardInfo(nItemTypeID, nAmount, 0));
    }

    void OnClickMaskEvent(GameObject go)
    {
        ClosePanel();
    }

    void onBtnGiftClickEvent()
    {
        // With attachments the button requests them from the server, and the extract event later
        // closes the pane; without attachments it just closes.
        if(isHasGift && saveData != null)
        {
            CData.mail.QueryGetOneMail(saveData.nID);
        }
        else
        {
            ClosePanel();
        }
    }

    public void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    public void ShowAwardText()
    {
        CUIPanelContral.ShowAwardPanelByCustom(awList, string.Empty);
    }

    void ResetDisplayObject()
    {
        // Unlike the mail list, unused attachment cells are deactivated, and all of them are moved
        // back to the template's position.
        Vector3 v3 = goGiftCell.transform.localPosition;
        xNow = (int)v3.x;
        yNow = (int)v3.y;
        nowIndex = 0;

        if(giftScrollView != null)
        {
            giftScrollView.ResetPosition();
        }

        for (int i = 0; i < giftList.Count; i++)
        {
            giftList[i].gameObject.SetActive(false);
            giftList[i].transform.localPosition = v3;
        }
    }

    MailGiftItemCell GetCell()
    {
        MailGiftItemCell cell;
        if (giftList.Count > nowIndex)
        {
            cell = giftList[nowIndex];
        }
        else
        {

            cell = NGUITools.AddChild(giftScrollView.gameObject, goGiftCell).GetComponent<MailGiftItemCell>();
            giftList.Add(cell);
        }
        nowIndex++;

        if (cell != null)
        {
            cell.transform.localPosition = new Vector3(xNow, yNow, 0);
            cell.gameObject.SetActive(true);
            // Cells go rightward: with the template at x = 0 the first three sit at 0, 86 and 172.
            xNow += nWidth;
        }

        return cell;
    }
}

/// <summary>
/// One attachment cell: icon, amount and name, plus a tip string built from them.
/// </summary>
public class MailGiftItemCell : MonoBehaviour
{
    ItemIconObject itemIcon;
    UILabel txtItemAmount;
    UILabel txtItemName;

    string strAward = string.Empty;

    private void Awake()
    {
        itemIcon = transform.FindChild("ItemIcon").GetComponent<ItemIconObject>();
        txtItemName = transform.FindChild("txtName").GetComponent<UILabel>();
        txtItemAmount = transform.FindChild("txtAmount").GetComponent<UILabel>();
    }

    public void SetData(int nItemTypeID, int nAmount)
    {
        // 道具
        itemIcon.SetData(nItemTypeID, 0);
        txtItemAmount.text = Utils.NumberToString(nAmount);

        CItemTypeUnitConfig cTmpItemTypeConfig = CConfig.ItemType.GetItemTypeByID(nItemTypeID);
        // Types found in the item config get a quality-coloured name; others fall back to the
        // special-item name lookup.
        if (cTmpItemTypeConfig != null)
        {
            txtItemName.text = CStringUtils.GetStringByItemQuality(cTmpItemTypeConfig.strName, cTmpItemTypeConfig.quality);
        }
        else
        {
            txtItemName.text = CStringUtils.GetSpecialItemName(nItemTypeID);
        }

        // Built from the label texts, so it must come after both labels are set.
        strAward = CConfig.CString.FormatStr("mail_gift_tips", txtItemName.text, txtItemAmount.text);
    }

    public void ShowString()
    {
        // The tip appears only for an active cell, so hidden pooled cells add no text.
        if (gameObject.activeSelf)
        {
            CUIPanelContral.AddSafetyTextTips(strAward);
        }
    }
}

/// <summary>
/// One mail row. bActive controls visibility through widget alpha instead of SetActive, so blank
/// pooled rows stay in the hierarchy.
/// </summary>
public class MailItemCell : MonoBehaviour
{
    const string STR_DATE_FORMAT = "yyyy-MM-dd HH:mm";

    ItemIconObject mailIcon;
    UILabel txtMailTitle;
    UILabel txtSendUserName;
    UILabel txtSendTime;
    UISprite m_spriteNew;
    UISprite m_spriteGift;
    ExTabButton btnSelect;

    CMailUnitData saveData;

    UIWidget m_widget = null;

    bool m_bActive = true;
    /// <summary>
    /// The setter applies alpha at once if the widget is known; otherwise OnEnable applies the
    /// stored value later.
    /// </summary>
    public bool bActive
    {
        get
        {
            return m_bActive;
        }
        set
        {
            m_bActive = value;
            if (m_widget != null)
            {
                m_widget.alpha = m_bActive ? 1 : 0;
            }
        }
    }

    void OnEnable()
    {
        if (m_widget == null)
        {
            // The widget is found on first enable, and the stored flag is applied again on every
            // enable.
            Utils.AttachComponentByPath(ref m_widget, this.transform);
        }

        if (m_widget != null)
        {
            m_widget.alpha = m_bActive ? 1 : 0;
        }
    }

    private void Awake()
    {
        mailIcon = transform.FindChild("ItemPrefab").GetComponent<ItemIconObject>();
        txtMailTitle = transform.FindChild("txtMailName").GetComponent<UILabel>();
        txtSendUserName = transform.FindChild("txtSendUserName").GetComponent<UILabel>();
        txtSendTime = transform.FindChild("txtSendTime").GetComponent<UILabel>();
        Utils.AttachComponentByPath(ref m_spriteNew, this.transform, "flagNew");
        Utils.AttachComponentByPath(ref m_spriteGift, this.transform, "flagGift");
        btnSelect = GetComponent<ExTabButton>();
        // Both flags start hidden until data is assigned.
        m_spriteGift.alpha = 0;
        m_spriteNew.alpha = 0;
    }

    public CMailUnitData data
    {
        get
        {
            return saveData;
        }
        set
        {
            // Assigning a mail shows the row and fills it; assigning null hides it and clears its
            // texts and flags.
            saveData = value;
            if(saveData != null)
            {
                bActive = true;
                // An icon item type of 0 uses the fixed icon 999 with no gift flag; any other
                // value uses that item's icon and shows the gift flag.
                if (saveData.nIconItemTypeID == 0)
                {
                    mailIcon.SetData(999, 0);
                    m_spriteGift.alpha = 0;
                }
                else
                {
                    mailIcon.SetData(saveData.nIconItemTypeID, 0);
                    m_spriteGift.alpha = 1;
                }

                txtMailTitle.text = saveData.strTitle;
                txtSendUserName.text = "[5fd1ff]" + CConfig.CString.FormatStr("mail_send_user", saveData.strSendName) + "[-]";
                System.DateTime nowTime = Utils.GetTime(saveData.nSendTime);
                txtSendTime.text = Utils.FormatString("[5fd1ff]", nowTime.ToString(STR_DATE_FORMAT));
                // A receive time of 0 marks the mail as new.
                if (saveData.nRecvTime == 0)
                {
                    m_spriteNew.alpha = 1;
                }
                else
                {
                    m_spriteNew.alpha = 0;
                }

            }
            else
            {
                bActive = false;
                txtMailTitle.text = null;
                txtSendUserName.text = null;
                txtSendTime.text = null;
                m_spriteNew.alpha = 0;
                m_spriteGift.alpha = 0;
            }
        }
    }

    /// <summary>
    /// Write-only; locks or unlocks the row's tab button and does nothing if the cell has none.
    /// </summary>
    public bool isSelect
    {
        set
        {
            if(btnSelect != null)
            {
                btnSelect.isLocked = value;
            }
        }
    }
}
