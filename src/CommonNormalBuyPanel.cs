/*
 * Buy-or-compose confirmation whose behaviour depends on CGlobalData.nCommonNormalBuyPanelType.
 * Type 1 shows the icon and buys a shop item; type 2 hides the icon and composes an equipment
 * fragment. Title, content, icon position and request parameters all come from CGlobalData, which
 * the caller sets before opening. The texts are applied when "LoadUIComplete" arrives for this
 * panel's ID. OK sends the request and closes, while cancel or the optional close button just
 * closes.
 */
using UnityEngine;

public class CommonNormalBuyPanel : MonoBehaviour
{
    private GameObject objPanelMain = null;
    private ExButton btnOK = null;
    private ExButton btnCancel = null;
    private ExButton btnClose = null;

    private UILabel m_labelTitle = null;
    private UILabel m_labelContent = null;

    private Transform m_tfSprite = null;

    #region refresh UI
    void Awake()
    {
        objPanelMain = this.transform.FindChild("PanelMain").gameObject;

        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));

        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));

        // Close按钮可能存在,可能不存在
        Transform tfCloseBtn = objPanelMain.transform.FindChild("btnClose");
        if(tfCloseBtn != null)
        {
            btnClose = tfCloseBtn.GetComponent<ExButton>();
            btnClose.onClick.Add(new EventDelegate(OnClickCancel));
        }

        m_labelTitle = objPanelMain.transform.FindChild("txtTitle").GetComponent<UILabel>();
        m_labelContent = objPanelMain.transform.FindChild("Content").GetComponent<UILabel>();
        m_tfSprite = objPanelMain.transform.FindChild("Icon");

        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

        if(nPanelID == CUIIDDefine.UI_COMMON_NORMAL_BUY_PANEL)
        {
            UpdateUI();
        }
        return null;
    }
    #endregion

    #region events
    private void UpdateUI()
    {
        // The title is wrapped in NGUI color markup; "[-]" ends the color.
        m_labelTitle.text = "[5fd1ff]" + CGlobalData.strCommonNormalBuyTitle + "[-]";
        m_labelContent.text = CGlobalData.strCommonNormalBuyContent;
        // Any other type value leaves the icon as the prefab set it.
        if(CGlobalData.nCommonNormalBuyPanelType == 1)
        {
            m_tfSprite.gameObject.SetActive(true);
            m_tfSprite.localPosition = CGlobalData.vecCommonNormalBuySpritePos;
        }
        else if(CGlobalData.nCommonNormalBuyPanelType == 2)
        {
            m_tfSprite.gameObject.SetActive(false);
        }
    }

    private void OnClickOK()
    {
        if(CGlobalData.nCommonNormalBuyPanelType == 1)
        {
            // Type 1 needs exactly two parameters. The first is cast to byte, and both go to
            // BuyShopItem with 0 and 1. A wrong count returns before CloseUI, so the panel stays
            // open.
            if(CGlobalData.listCommonNormalBuyMessageParamData.Count != 2)
            {
                return;
            }

            CData.item.BuyShopItem((byte)CGlobalData.listCommonNormalBuyMessageParamData[0], CGlobalData.listCommonNormalBuyMessageParamData[1], 0, 1);
        }
        else if(CGlobalData.nCommonNormalBuyPanelType == 2)
        {
            // Type 2 needs exactly one parameter; a wrong count also keeps the panel open.
            if(CGlobalData.listCommonNormalBuyMessageParamData.Count != 1)
            {
                return;
            }

            CData.item.ComposeEquipFragment(CGlobalData.listCommonNormalBuyMessageParamData[0]);
        }

        // For a type other than 1 or 2, no request is sent, but the panel still closes.
        CloseUI();
    }

    private void OnClickCancel()
    {
        CloseUI();
    }

    private void CloseUI()
    {
        CUIManager.singleton.DestroyUI(this.gameObject, false);
    }
    #endregion
}
