/*
 * Holds one notice page's index, title and content and shows its label. A click dispatches
 * "LoginPanelNoticeSelect" with the stored index, and UpdateSelect toggles the "Select" marker.
 * The notice panel activates each clone before adding this component, so Awake has already run
 * when UpdateUI is called.
 */
using UnityEngine;

public class UserLoginPanelSubNoticePageItem : MonoBehaviour
{
    private GameObject goSelect;
    private UILabel lblName;

    private int nIndexCur = 0;
    private string strTitle = string.Empty;
    private string strContent = string.Empty;

    void Awake()
    {
        goSelect = transform.FindChild("Select").gameObject;
        lblName = transform.FindChild("Title").GetComponent<UILabel>();

        gameObject.GetComponent<ExButton>().onClick.Add(new EventDelegate(OnBtnPageBtnClick));
	
        goSelect.SetActive(false);
    }

    public int GetIndex()
    {
        return nIndexCur;
    }

    public string GetTitle()
    {
        return strTitle;
    }
    public string GetContent()
    {
        return strContent;
    }
    public void UpdateUI(int nIndex, string strPageTitleCur, string strTitleCur, string strContentCur)
    {
        nIndexCur = nIndex;
        strTitle = strTitleCur;
        strContent = strContentCur;

        // The label shows strPageTitleCur, while GetTitle returns strTitleCur, so the two may
        // differ.
        Utils.SetUILabelGradientText(lblName, strPageTitleCur, true);
    }

    public void UpdateSelect(bool bSelect)
    {
        goSelect.SetActive(bSelect);
    }

    void OnBtnPageBtnClick()
    {
        EventDispatcher.GameWorld.DispatchEvent(
            "LoginPanelNoticeSelect", nIndexCur);
    }
}
