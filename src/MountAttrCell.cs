/*
 * Shows one attribute change in a mount attribute row. The labels are found once, on the first
 * SetData call. A positive change is shown with "+" and one color tag, a negative one with "-" and
 * another, and a zero change hides the value label. A null argument leaves both labels as they
 * were.
 */
using System;
using UnityEngine;

public class MountAttrCell : MonoBehaviour
{
    private UILabel m_attrName;
    private UILabel m_attrValue;

    void CreateUI()
    {
        if (m_attrName == null)
        {
            m_attrName = transform.FindChild("attrName").GetComponent<UILabel>();
            m_attrName.text = String.Empty;
        }
        if (m_attrValue == null)
        {
            m_attrValue = transform.FindChild("attrValue").GetComponent<UILabel>();
            m_attrValue.text = String.Empty;
        }
    }

    public void SetData(CAttribChangeInfoData config)
    {
        CreateUI();
        if (config != null)
        {
            string attrName = config.strAttribName;
            m_attrName.text = attrName;

            if (config.nDataChange != 0)
            {
               string str = config.GetChangeAttribDesc();
               m_attrValue.gameObject.SetActive(true);
               m_attrValue.text = config.nDataChange > 0 ? Utils.FormatString("[a2ff00]", "+" + str) : Utils.FormatString("[ff3131]", "-" + str);
            }
            else
            {
                m_attrValue.gameObject.SetActive(false);
                m_attrValue.text = String.Empty;
            }
        }
    }
}
