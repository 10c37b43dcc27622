/*
 * Reports an allowed click on this collider to the social stage as a click on its assigned social
 * role.
 */
using UnityEngine;

public class CSocialRoleCollider : CStageCollider
{
    public CSocialRole socialRole = null;

    public CSocialRoleCollider()
    {

    }

    public void OnMouseUpAsButton()
    {
        if (CanClick(true))
        {
            CSocialStage.singleton.SetClickRole(socialRole);
        }

        ReleaseMouseDown();
    }
}
