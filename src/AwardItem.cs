/*
 * Lets an award display object serve as a list cell, passing each AwardInfo to the base SetData
 * with fixed flags.
 */
using MyExtensionMethod;
using UnityEngine;

public class AwardItem : AwardItemObject, ICell<AwardInfo>
{
    public void UpdateData(AwardInfo data)
    {
        base.SetData(data, true, false, false, false);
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
