/*
 * Base for rumour rows, holding the unlock title level used to order them; -1 until set.
 */
using UnityEngine;

public class MapRumourPanelSubItemBase : MonoBehaviour
{
    protected int m_openStateID = -1;

    public int openStateID
    {
        get
        {
            return this.m_openStateID;
        }
        set
        {
            this.m_openStateID = value;
        }
    }
}
