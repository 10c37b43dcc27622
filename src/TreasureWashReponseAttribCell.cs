/*
 * Shows one attribute line of a wash result in the UILabel on its own object, with the child
 * sprMax marking a value at its maximum. Both start blank and hidden, and ClearDisplay returns
 * them to that state.
 */
using UnityEngine;

public class TreasureWashReponseAttribCell : MonoBehaviour
{
    private UILabel m_labelAttrib;
    private GameObject m_goMaxAttrib;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(string strAttrib, bool isMax)
    {
        CreateUI();

        m_labelAttrib.text = strAttrib;
        m_goMaxAttrib.SetActive(isMax);
    }

    public void ClearDisplay()
    {
        CreateUI();

        m_labelAttrib.text = string.Empty;
        m_goMaxAttrib.SetActive(false);
    }

    void CreateUI()
    {
        if (this.m_labelAttrib == null)
        {
            this.m_labelAttrib = this.GetComponent<UILabel>();
            this.m_labelAttrib.text = string.Empty;
        }

        if (this.m_goMaxAttrib == null)
        {
            this.m_goMaxAttrib = this.transform.FindChild("sprMax").gameObject;
            this.m_goMaxAttrib.SetActive(false);
        }
    }
}
