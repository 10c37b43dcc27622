/*
 * Popup for spending honor-adding items. Once the UI manager reports this panel loaded, it shows
 * the configured item and the player's held count, and a slider picks how many to use, starting at
 * all of them. OK sends the exchange request for the global honor area only for an amount from 1
 * to the held count, then closes the panel.
 */
using UnityEngine;

public class HonorBuyPanel : MonoBehaviour
{
    private ItemIconObject m_scriptUseItem;
    private UILabel m_labelUseItemName;
    private UILabel m_labelUseItemDesc;
    private UILabel m_labelHaveAmount;
    private UILabel m_labelUseAmount;
    private UISlider m_sliderProcess;
    private Transform m_tfPoint;

    private int m_nUseAmount;
    private int m_nMaxUseAmount;

    void Awake()
    {
        Transform tfPanelMain = base.transform.FindChild("PanelMain");
        m_scriptUseItem = tfPanelMain.FindChild("Item").GetComponent<ItemIconObject>();
        m_labelUseItemName = tfPanelMain.FindChild("NameLabel").GetComponent<UILabel>();
        m_labelUseItemDesc = tfPanelMain.FindChild("DescLabel").GetComponent<UILabel>();
        m_labelHaveAmount = tfPanelMain.FindChild("HaveAmountLabel").GetComponent<UILabel>();
        m_labelUseAmount = tfPanelMain.FindChild("UseAmountLabel").GetComponent<UILabel>();
        
        m_sliderProcess = tfPanelMain.FindChild("Process").GetComponent<UISlider>();
        m_sliderProcess.onChange.Clear();
        // With 100 steps, the slider value moves in increments of 0.01.
        m_sliderProcess.numberOfSteps = 100;
        m_sliderProcess.onChange.Add(new EventDelegate(ChangeSlider));
        m_tfPoint = m_sliderProcess.transform.FindChild("Thumb");

        UIEventListener.Get(tfPanelMain.FindChild("btnClose").gameObject).onClick = this.ClickCloseBtn;
        UIEventListener.Get(tfPanelMain.FindChild("btnCancel").gameObject).onClick = this.ClickCloseBtn;
        UIEventListener.Get(tfPanelMain.FindChild("btnOK").gameObject).onClick = this.ClickOkBtn;

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadeUICompelte);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist( "LoadUIComplete", OnLoadeUICompelte );
    }

    private void ClickCloseBtn(GameObject go)
    {
        CSoundManager.singleton.PlayCancelButtonClickEffect();
        CUIManager.singleton.PopUIPanel(base.gameObject);
    }

    private void ClickOkBtn(GameObject go)
    {
        // Rejects an amount of 0 and any amount above what is held.
        if (m_nUseAmount > 0 && m_nUseAmount <= m_nMaxUseAmount)
        {
            CData.playerInfo.ExchangeHonorAsk(CGlobalData.nHonorAreaID, m_nUseAmount);
            ClickCloseBtn(null);
        }
    }

    private object OnLoadeUICompelte( params object[] objs )
    {
        int nPanelID = EventDispatcher.GetParamValue<int>( 0, objs );
        // LoadUIComplete is broadcast for every panel, and only this panel's ID fills in the data.
        if (nPanelID == (int)CUIManager.UI_PANEL_DEFINE.UI_HONOR_BUY_PANEL)
        {
            CItemTypeUnitConfig itemtype = CConfig.ItemType.GetItemTypeByID(CConfig.Config.nAddHonorItemTypeID);
            if (itemtype != null)
            {
                m_scriptUseItem.SetData(itemtype.nID, 0, 0);
                m_labelUseItemName.text = itemtype.strName;
                m_labelUseItemDesc.text = itemtype.strDesc;

                m_nMaxUseAmount = CData.item.GetAmountByTypeID(itemtype.nID);
                m_labelHaveAmount.text = m_nMaxUseAmount.ToString();
                m_nUseAmount = m_nMaxUseAmount;
                m_labelUseAmount.text = m_nUseAmount.ToString();
            }
        }
        return null;
    }

    /// <summary>
    /// A thumb x of exactly -6 forces 1, and exactly 230 forces the held count. Otherwise the
    /// amount is the slider value times the held count, truncated, and it is kept only if it falls
    /// within 1 to the held count. With 7 held, a value of 0.5 gives 3, while 0.1 gives 0 and the
    /// previous amount stays. With 0 held, the -6 case still sets 1, which ClickOkBtn then rejects.
    /// </summary>
    private void ChangeSlider()
    {
        int nTempAmount = 0;
        if (m_tfPoint.localPosition.x == -6)
        {
            m_nUseAmount = 1;
            m_labelUseAmount.text = m_nUseAmount.ToString();
        }
        else if( m_tfPoint.localPosition.x == 230 )
        {
            m_nUseAmount = m_nMaxUseAmount;
            m_labelUseAmount.text = m_nUseAmount.ToString();
        }
        else
        {
            nTempAmount = (int)(m_sliderProcess.value * m_nMaxUseAmount);
            if (nTempAmount >= 1 && nTempAmount <= m_nMaxUseAmount)
            {
                m_nUseAmount =  nTempAmount;
                m_labelUseAmount.text = m_nUseAmount.ToString();
            }
        }
    }
}
