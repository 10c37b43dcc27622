/*
 * Shows one attribute row as a name label and a value label; positive values show with a leading
 * plus, and zero or negative ones also get a color tag in front.
 */
using UnityEngine;

public class AttrCell : MonoBehaviour
{
    UILabel m_attrName;
    UILabel m_attrValue;
    void CreateUI()
    {
        if (m_attrName == null)
        {
            m_attrName = transform.FindChild("attrName").GetComponent<UILabel>();
            m_attrName.text = string.Empty;
        }
        if (m_attrValue == null)
        {
            m_attrValue = transform.FindChild("attrValue").GetComponent<UILabel>();
            m_attrValue.text = string.Empty;
        }
    }

    public void SetData(CAttribChangeInfoData config)
    {
        // Binds the labels on first use, so SetData works before any other setup.
        CreateUI();
        if (config != null)
        {
            m_attrName.text = config.strAttribName;
            m_attrValue.text = config.nDataBase > 0 ? Utils.FormatString(new object[] { "+", config.nDataBase }) : Utils.FormatString(new object[] { "[747474]", "+", config.nDataBase });
        }
    }
}
