/*
 * Shows the city master gold amount from global data when the panel wakes, and destroys the panel
 * when its mask is clicked.
 */
using UnityEngine;

public class CityMasterGoldTipPanel : MonoBehaviour 
{
    private UILabel m_labelGold;

    void Awake()
    {
        Utils.AttachComponentByPath(ref m_labelGold, transform, "LabelGold", false, true);
        m_labelGold.text = CGlobalData.nCityMasterGoldNum.ToString();

        Utils.UIOnClick(this.gameObject, "Mask", OnClickBtnClose, true);
    }

    void OnClickBtnClose(GameObject go)
    {
        CUIManager.singleton.DestroyUI(this.gameObject,false);
    }
}
