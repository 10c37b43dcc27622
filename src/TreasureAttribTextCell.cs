/*
 * Fills one attribute row with a title label holding the attribute name and base value, and a
 * change label coloured by the sign of the change. The child labels and the arrow are looked up
 * lazily, so SetData works even when it runs before Awake.
 */
using UnityEngine;

public class TreasureAttribTextCell : MonoBehaviour
{

    private UILabel m_labelAttribInfo = null;
    private UILabel m_labelAttribADD = null;
    private GameObject m_goArrow = null;

    void Awake()
    {
        this.CreateUI();
    }

    private void CreateUI()
    {
        if (m_labelAttribInfo == null)
        {
            m_labelAttribInfo = transform.FindChild("txtTitle").GetComponent<UILabel>();
            m_labelAttribInfo.text = string.Empty;
        }

        if (m_labelAttribADD == null)
        {
            m_labelAttribADD = transform.FindChild("txtADD").GetComponent<UILabel>();
            m_labelAttribADD.text = string.Empty;
        }

        if (m_goArrow == null)
        {
            m_goArrow = transform.FindChild("sprArrow").gameObject;
            m_goArrow.SetActive(false);
        }
    }

    /// <summary>
    /// strBaseColor is prefixed to the attribute name, and strADD is combined with the base
    /// description through Utils.FormatString; a null attData leaves the labels as they are, which
    /// is how ResetAttribList empties hidden rows.
    /// </summary>
    public void SetData(CAttribChangeInfoData attData, string strADD = "", string strBaseColor = "", bool bShowArrow = true)
    {
        this.CreateUI();

        if (attData != null)
        {
            string strAttribName = attData.strAttribName;
            string strBaseDesc = attData.GetBaseAttribDesc();
            m_labelAttribInfo.text = CConfig.CString.FormatStr("str_equip_attrib_desc", new object[] { strBaseColor + strAttribName, Utils.FormatString(strADD, strBaseDesc) });

            if (attData.nDataChange != 0)
            {
                string strChangeDesc = attData.GetChangeAttribDesc();
                m_labelAttribADD.gameObject.SetActive(true);
                // A positive change gets one colour tag and a negative change gets another; for
                // example, +5 is wrapped in the first tag.
                m_labelAttribADD.text = attData.nDataChange > 0 ? Utils.FormatString("[a2ff00]", strChangeDesc) : Utils.FormatString("[ff3131]", strChangeDesc);
            }
            else
            {
                // A zero change hides the change label and the arrow and clears the text, so a
                // reused row shows no stale value.
                m_goArrow.SetActive(false);
                m_labelAttribADD.gameObject.SetActive(false);
                m_labelAttribADD.text = string.Empty;
            }
        }
    }

}
