/*
 * Shows one block of tip description text and reports the height the block needs, padded by a
 * fixed title allowance and kept at least minHeight.
 */
using UnityEngine;

public class ItemTipsSubDescObject : MonoBehaviour
{
    private const int TITLE_HEIGHT = 50;

    private UILabel m_labelDesc;

    private int m_minHeight = 50;

    void Awake()
    {
        CreateUI();
    }

    public void SetData(string strDesc)
    {
        CreateUI();

        m_labelDesc.text = strDesc;
    }

    public int objHeight
    {
        get
        {
            // Label height plus 50, raised to minHeight if smaller: a 20-unit label gives 70, or
            // 100 when minHeight is 100.
            int nHeight = m_labelDesc.height + TITLE_HEIGHT;

            return nHeight < m_minHeight ? m_minHeight : nHeight;
        }
    }

    public int minHeight
    {
        get
        {
            return m_minHeight;
        }
        set
        {
            m_minHeight = value;
        }
    }

    private void CreateUI()
    {
        if (m_labelDesc == null)
        {
            m_labelDesc = base.transform.FindChild("txtDesc").GetComponent<UILabel>();
            m_labelDesc.text = string.Empty;
        }
    }
}
