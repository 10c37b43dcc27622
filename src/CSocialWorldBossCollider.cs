/*
 * Clickable world boss: Awake sizes its BoxCollider, when present, to the stage's world boss
 * dimensions, and a permitted click moves the social stage to the world boss before clearing the
 * press state.
 */
using UnityEngine;

public class CSocialWorldBossCollider : CStageCollider
{
    public CSocialWorldBossCollider()
    {
    }

    // Use this for initialization
    void Awake()
    {
        BoxCollider boxCollide = this.GetComponent<BoxCollider>();
        if (boxCollide != null)
        {
            boxCollide.size = new Vector3(CStageDefine.STAGE_WORLD_BOSS_SCALE_X, CStageDefine.STAGE_WORLD_BOSS_SCALE_Y, CStageDefine.STAGE_WORLD_BOSS_SCALE_Z);
        }
    }

    public void OnMouseUpAsButton()
    {
        if (CanClick())
        {
            CSocialStage.singleton.MoveToWorldBoss();
        }
        ReleaseMouseDown();
    }
}
