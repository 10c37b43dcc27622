/*
 * Holds the tower id given by Init and, on an allowed click, asks the social stage to move to that
 * tower.
 */
using UnityEngine;

public class CSocialFamilyTowerCollider : CStageCollider
{
    private int m_id = 0;

    public CSocialFamilyTowerCollider()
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
            CSocialStage.singleton.MoveToFamilyTower(m_id);
        }

        ReleaseMouseDown();
    }
}
