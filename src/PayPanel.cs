/*
 * Dialog prompting the player to go to payment. OK opens the pay panel; Cancel, the optional close
 * button and the mask only close the dialog. Every close path goes through CloseUI, which pops
 * this panel and then dispatches "strHideTopBuyPanel".
 */
using UnityEngine;

public class PayPanel : MonoBehaviour 
{
	GameObject objPanelMain;

	UILabel txtTitle;

	ExButton btnOK;
	ExButton btnCancel;
    ExButton btnClose;

	#region MonoBehavior
	void Awake () 
	{
		objPanelMain = transform.FindChild("PanelMain") . gameObject;

		btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
		btnOK.onClick.Add(new EventDelegate(OnClickOK));
		btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
		btnCancel.onClick.Add(new EventDelegate(OnClickCancel));
		Transform closeButtonTransform = objPanelMain.transform.FindChild("btnClose");
		// The close button is optional in the prefab, so it is only wired up when found.
		if(closeButtonTransform != null)
		{
			btnClose = closeButtonTransform.GetComponent<ExButton>();
			btnClose.onClick.Add(new EventDelegate(OnClickCancel));
		}

		txtTitle = objPanelMain.transform.FindChild("Title1").GetComponent<UILabel>();

		GameObject objMask = transform.FindChild("sprMask") . gameObject;

		UIEventListener.Get(objMask) . onClick = OnCloseUI;
	}

    void Start()
    {
        // The title is replaced only when a non-empty global title is set; otherwise the prefab
        // text stays.
        if (txtTitle != null && CGlobalData.payPanelTitle.Length > 0)
        {
            txtTitle.text = CGlobalData.payPanelTitle;
        }
    }
	#endregion
	#region click event
	void OnClickOK()
	{
        CUIPanelContral.ShowPayPanel();
        CloseUI();
	}

	void OnClickCancel()
	{
		CloseUI();
	}

	void CloseUI()
	{
		CUIManager.singleton.PopUIPanel(gameObject);
        // 发送关闭充值按钮
        EventDispatcher.GameWorld.DispatchEvent("strHideTopBuyPanel");
	}

	void OnCloseUI(GameObject go)
	{
		CloseUI();
	}
	#endregion
}
