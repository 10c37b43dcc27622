/*
 * Lets an item icon serve as a list cell: a non-null AwardInfo sets the icon's type and value, and
 * null leaves it unchanged.
 */
using MyExtensionMethod;
using UnityEngine;

public class ItemIcon : ItemIconObject, ICell<AwardInfo>
{
    public void UpdateData(AwardInfo data)
    {
        if (data != null)
        {
            base.SetData(data.awardTypeID, 0L, data.awardValue, false, false, 0, false, false);
        }
    }

    public void SetVisible(bool isVisible)
    {
        base.gameObject.SetActive(isVisible);
    }

    public bool activeSelf
    {
        get
        {
            return base.gameObject.activeSelf;
        }
    }
}
