/*
 * Drives one selectable option on the donation page. A flag sprite marks the selection, and the
 * description label gets an NGUI colour prefix chosen from whether that flag is active.
 */
using UnityEngine;


/// <summary>
/// 军团捐赠页面上的按钮
/// </summary>
public class CorpDonationRadioObject : MonoBehaviour
{
    private UILabel txtDesc;
    private GameObject sprSelect;

    private string m_strLabel = string.Empty;

    void Awake()
    {
        txtDesc = transform.FindChild("txtInfo").GetComponent<UILabel>();
        sprSelect = transform.FindChild("sprFlag").gameObject;
    }

    public bool isSelect
    {
        get { return sprSelect.gameObject.activeSelf; }
        set
        {
            sprSelect.SetActive(value);
            // Reapplies the stored text so that its colour prefix follows the new selection state.
            label = m_strLabel;
        }
    }

    public string label
    {
        set
        {
            m_strLabel = value;
            // The colour is taken from the flag's current state, so text set while unselected
            // takes the unselected prefix.
            if (sprSelect.gameObject.activeSelf)
            {
                txtDesc.text = "[ffd97d]" + m_strLabel;
            }
            else
            {
                txtDesc.text = "[e7e7e7]" + m_strLabel;
            }
        }
    }
}
