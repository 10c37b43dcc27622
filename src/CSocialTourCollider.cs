/*
 * Clickable tour point: once Init sets a positive id, a permitted click dispatches worldTourClick
 * with that id, and the press state is cleared either way.
 */
using UnityEngine;

public class CSocialTourCollider : CStageCollider
{
    int m_id;
    public CSocialTourCollider()
    {
    }

    public void Init(int id)
    {
        m_id = id;
    }

    public void OnMouseUpAsButton()
    {
        if (CanClick())
        {
            if(m_id >0)
                EventDispatcher.GameWorld.DispatchEvent("worldTourClick", m_id);
        }
        ReleaseMouseDown();
    }
}
