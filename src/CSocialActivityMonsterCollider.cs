/*
 * Reports a completed click on this collider to the social stage as a click on its activity
 * monster, if clicking is allowed.
 */
using UnityEngine;

public class CSocialActivityMonsterCollider : CStageCollider
{
    public CSocialActivityMonster activityMonster = null;

    public CSocialActivityMonsterCollider()
    {

    }

    public void OnMouseUpAsButton()
    {
        if (CanClick())
        {
            CSocialStage.singleton.SetClickActivityMonster(activityMonster);
        }

        ReleaseMouseDown();
    }
}
