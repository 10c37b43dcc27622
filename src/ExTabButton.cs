/*
 * A tab button that tints itself while pressed when effects are on, and can be locked so it keeps
 * its pressed look. data carries an arbitrary payload.
 */
using System;
using UnityEngine;

	
[Serializable]
public class ExTabButton:ExButton
{
    public object data;
    protected bool m_isLockedSelect = false;
    void OnPress(bool press)
    {
        if (isShowEffect)
        {
            if (press)
            {
                UpdateSaveBase();
                if (!isGrayModel)
                    ChangeColor(colorFlag1);
                else
                    ChangeColor(colorFlag2);
            }
            else
            {
                // While locked, releasing leaves the pressed tint in place, so the tab stays
                // looking selected.
                if (!m_isLockedSelect)
                {
                    if (isGrayModel)
                        ChangeColor(Color.black);
                    else
                        ChangeColor(Color.white);
                }
            }
        }
    }

    public bool isLocked
    {
        set
        {
            m_isLockedSelect = value;
            // A disabled collider stops the locked tab from receiving further presses.
            BoxCollider boxCollider = GetComponent<BoxCollider>();
            if (boxCollider != null)
            {
                boxCollider.enabled = !value;
            }
        }
        get
        {
            return m_isLockedSelect;
        }
    }

    /// <summary>
    /// Renames sImage when it exists and otherwise normalSprite. With neither present, nothing
    /// changes.
    /// </summary>
    public void ChangeSpriteName(string strName)
    {
        if (this.sImage != null)
        {
            this.sImage.spriteName = strName;
        }
        else if (this.normalSprite != null)
        {
            this.normalSprite.spriteName = strName;
        }
    }
}
