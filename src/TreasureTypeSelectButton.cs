/*
 * Tab button that holds an integer data value and shows whether it is selected. Setting isSelect
 * switches the tab sprite between "xz1" and "xz2" and the label between white and the colour it
 * had at Awake.
 */
using UnityEngine;

public class TreasureTypeSelectButton : MonoBehaviour
{
    private ExTabButton m_btnClass;
    private int m_saveData;

    private UILabel m_label;
    private Color m_color;

    private UISprite m_sprite;

    private bool m_isAwake = false;

    void Awake()
    {
        m_isAwake = true;
        m_btnClass = this.GetComponent<ExTabButton>();

        m_label = this.transform.FindChild("Label").GetComponent<UILabel>();
        m_color = m_label.color;

        m_sprite = this.GetComponent<UISprite>();
    }

    public int data
    {
        get
        {
            return m_saveData;
        }
        set
        {
            m_saveData = value;
        }
    }

    public bool isSelect
    {
        set
        {
            // The setter can run before Unity calls Awake, so it runs Awake itself to fetch the
            // components and save the label colour.
            if (!m_isAwake)
            {
                Awake();
            }

            if (m_btnClass != null)
            {
                m_btnClass.ChangeSpriteName(value ? "xz1" : "xz2");
            }

            if (value)
            {
                m_label.color = Color.white;
            }
            else
            {
                m_label.color = m_color;
            }

            m_label.applyGradient = false;
        }
    }
}
