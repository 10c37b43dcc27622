/*
 * Sizes its box collider from stage constants when it wakes, then turns an allowed click into a
 * move toward the family boss.
 */
using UnityEngine;

public class CSocialFamilyBossCollider : CStageCollider
{
    public CSocialFamilyBossCollider()
    {

    }

    public void Awake()
    {
        BoxCollider box = GetComponent<BoxCollider>();
        // If there is no BoxCollider on this object, its size is left unchanged.
        if (null != box)
        {
            box.size = new Vector3(CStageDefine.STAGE_FAMILY_BOSS_SCALE_X, CStageDefine.STAGE_FAMILY_BOSS_SCALE_Y, CStageDefine.STAGE_FAMILY_BOSS_SCALE_Z);
        }
    }

    public void OnMouseUpAsButton()
    {
        if (CanClick())
        {
            CSocialStage.singleton.MoveToFamilyBoss();
        }

        ReleaseMouseDown();
    }
}
