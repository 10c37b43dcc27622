/*
 * Radio menu button whose selected state disables the button and swaps the background sprite, so
 * the chosen entry cannot be pressed again until it is deselected.
 */
using UnityEngine;

public class UIRadioMenuButton : ExButton
{
    private UISprite m_sprBGButton = null;
    private bool m_isSelect = false;

    protected override void OnExButtonCreateUI()
    {
        base.OnExButtonCreateUI();
		m_sprBGButton = base.GetComponent<UISprite>();
    }
    public bool isSelect
    {
        get
        {
            return m_isSelect;
        }
        set
        {
			m_isSelect = value;
			isEnabled = !value;
			if (m_sprBGButton != null)
			{
                m_sprBGButton.spriteName = value ? "xz1" : "xz2";
			}
        }
    }
}
