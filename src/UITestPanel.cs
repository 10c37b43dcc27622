/*
 * Small test panel with a text input and two buttons found at fixed child paths under
 * Anchor/GameObject, each of which must exist. The OK button passes the current input text to
 * funcOKClick when one is assigned, and the close button only deactivates the panel, keeping its
 * text and handlers for the next time it is shown.
 */
using UnityEngine;

public class UITestPanel : MonoBehaviour
{
    UIInput m_inputText;
    ExButton m_btnOK;
    ExButton m_btnClose;

    public MyEventHandler funcOKClick;

    void Awake()
    {
        CreateUI();
    }

    void CreateUI()
    {
        if(m_inputText == null)
        {
            m_inputText = transform.FindChild("Anchor/GameObject/Input").GetComponent<UIInput>();
            m_inputText.value = string.Empty;
        }
        if(m_btnClose == null)
        {
            m_btnClose = transform.FindChild("Anchor/GameObject/BtnClose").GetComponent<ExButton>();
            m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseEvent));
        }
        if(m_btnOK == null)
        {
            m_btnOK = transform.FindChild("Anchor/GameObject/BtnTest").GetComponent<ExButton>();
            m_btnOK.onClick.Add(new EventDelegate(OnBtnOKClick));
        }
    }

    private void OnBtnCloseEvent()
    {
        gameObject.SetActive(false);
    }

    private void OnBtnOKClick()
    {
        if(funcOKClick != null)
        {
            funcOKClick(m_inputText.value);
        }
    }
}
