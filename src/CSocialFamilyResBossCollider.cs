/*
 * Sizes its box collider from stage constants when it wakes, then turns an allowed click into a
 * move toward the family resource boss.
 */
using UnityEngine;

public class CSocialFamilyResBossCollider : CStageCollider
{
    public CSocialFamilyResBossCollider()
    {

    }

    public void Awake()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        if (null != box)
        {
            box.size = new Vector3(CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_X, CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_Y, CStageDefine.STAGE_FAMILY_RES_BOSS_SCALE_Z);
        }
    }

    public void OnMouseUpAsButton()
    {
        if (CanClick())
        {
            CSocialStage.singleton.MoveToFamilyResBoss();
        }

        // Mouse-down state is released whether or not the click was accepted.
        ReleaseMouseDown();
    }
}
