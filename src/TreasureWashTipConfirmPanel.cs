/*
 * Confirmation prompt for a pending treasure wash kept in CGlobalData.saveTreasureWashData. Its
 * description is filled only when LoadUIComplete names this panel's ID; if no wash info is saved
 * or the item is gone, the panel destroys itself. Continue opens the wash panel for the saved item
 * and closes the prompt. Cancel calls CData.item.CancelItemWashInfo for that item, and the
 * actTypeTreasureWashConfirm event closes the prompt.
 */
using UnityEngine;

public class TreasureWashTipConfirmPanel : MonoBehaviour
{
    private UILabel m_labelDesc;
    private ExButton m_btnContinue;
    private ExButton m_btnCancel;
    
	void Awake ()
    {
        CreateUI();

        // OnDestroy removes both handlers, so the dispatcher holds no handler of a destroyed
        // panel.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("actTypeTreasureWashConfirm", OnConfirmWashEvent);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("actTypeTreasureWashConfirm", OnConfirmWashEvent);
    }

    private object OnLoadUICompleteEvent(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // The event carries a panel ID; loads of other panels are ignored.
        if (nPanelID == CUIIDDefine.UI_TREASURE_WASH_TIP_CONFIRM_PANEL)
        {
            UpdateUI();
        }
        return null;
    }

    void UpdateUI()
    {
        if (CGlobalData.saveTreasureWashData.HasWashInfo())
        {
            CItemUnitData item = CData.item.GetItemByID(CGlobalData.saveTreasureWashData.nItemID);
            if (item != null)
            {
                m_labelDesc.text = CConfig.CString.FormatStr("tips_treasure_wash_dialog_desc", item.GetItemName(true, -1, -1));
            }
            else
            {
                // The item is gone: its saved info goes too, else the treasure buttons keep
                // opening this prompt.
                CGlobalData.saveTreasureWashData.Clear();
                DestroySelf();
            }
        }
        else
        {
            DestroySelf();
        }
    }

    object OnConfirmWashEvent(params object[] objs)
    {
        DestroySelf();
        return null;
    }

    void CreateUI()
    {
        if (this.m_labelDesc == null)
        {
            this.m_labelDesc = this.transform.FindChild("PanelMain/txtDesc").GetComponent<UILabel>();
            this.m_labelDesc.text = string.Empty;
        }

        if (this.m_btnContinue == null)
        {
            this.m_btnContinue = this.transform.FindChild("PanelMain/btnContinue").GetComponent<ExButton>();
            // Click handlers are added only on the first lookup, so calling CreateUI again adds no
            // duplicates.
            this.m_btnContinue.onClick.Add(new EventDelegate(OnBtnContinueClickEvent));
        }

        if (this.m_btnCancel == null)
        {
            this.m_btnCancel = this.transform.FindChild("PanelMain/btnCancel").GetComponent<ExButton>();
            this.m_btnCancel.onClick.Add(new EventDelegate(OnBtnCancelClickEvent));
        }
    }

    void OnBtnContinueClickEvent()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.saveTreasureWashData.nItemID);
        // If the saved item no longer exists, the click does nothing and the prompt stays open.
        if (item != null)
        {
            CUIPanelContral.ShowTreasureWashPanel(item.nItemID);

            DestroySelf();
        }
    }

    void OnBtnCancelClickEvent()
    {
        CItemUnitData item = CData.item.GetItemByID(CGlobalData.saveTreasureWashData.nItemID);
        if (item != null)
        {
            // Cancel does not call DestroySelf; the prompt stays until DestroySelf runs by another
            // path.
            CData.item.CancelItemWashInfo(item.nItemID);
        }
    }

    void DestroySelf()
    {
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }
}
