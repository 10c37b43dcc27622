/*
 * Shows one wash attribute line and, when the prefab has a txtAttribLimit child, its limit text.
 * SetNullData puts the no-attribute tip, behind an NGUI colour tag, into the attribute label and
 * leaves the limit text unchanged.
 */
using UnityEngine;

public class TreasureWashAttribCell : MonoBehaviour
{
    private UILabel m_labelWashAttrib;
    private UILabel m_labelWashLimit;

	void Awake ()
    {
        CreateUI();
	}

    public void SetData(string strAttrib, string strLimit)
    {
        CreateUI();

        m_labelWashAttrib.text = strAttrib;

        // The limit label is optional; without it strLimit is dropped.
        if (m_labelWashLimit != null)
        {
            m_labelWashLimit.text = strLimit;
        }
    }

    public void SetNullData()
    {
        CreateUI();
        m_labelWashAttrib.text = "[747474]" + CConfig.CString.FormatStr("tips_treasure_wash_no_attrib");
    }

    void CreateUI()
    {
        if (this.m_labelWashAttrib == null)
        {
            this.m_labelWashAttrib = this.transform.FindChild("txtAttribInfo").GetComponent<UILabel>();
            this.m_labelWashAttrib.text = string.Empty;
        }

        if (this.m_labelWashLimit == null)
        {
            Transform objAttribLimit = this.transform.FindChild("txtAttribLimit");
            if (objAttribLimit != null)
            {
                this.m_labelWashLimit = objAttribLimit.GetComponent<UILabel>();
                m_labelWashLimit.text = string.Empty;
            }
        }
    }
}
