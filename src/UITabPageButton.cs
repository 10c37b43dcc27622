/*
 * Page tab button: selecting it shows the normal sprite, switches the label color and disables the
 * button, so the current page cannot be clicked again.
 */
using UnityEngine;

public class UITabPageButton : ExButton
{
    bool m_isSelect;

    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
            m_isSelect = value;
            if (normalSprite != null)
            {
                normalSprite.gameObject.SetActive(value);
            }

            SetButtonLabelColor(value ? CommonDefine.COL_FONT_NORMAL : CommonDefine.COL_FONT_PAGE);

            isEnabled = !value;
        }
    }
}
