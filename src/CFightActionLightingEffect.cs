/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	战斗动作-战斗光效
*********************************************************************/
using UnityEngine;

public class CFightActionLightingEffect : MonoBehaviour
{
    public int id;

    /// <summary>
    /// Added to the target in MoveDestroy, so the move ends SKILL_MOVE_TARGET_UP_POS above the
    /// given point on Y.
    /// </summary>
    private Vector3 m_upPos = new Vector3(0, CStageDefine.SKILL_MOVE_TARGET_UP_POS, 0);

    // 移动结束处理
    private void OnMoveComplete()
    {
        GameObject.Destroy(gameObject);
    }

    // 移动销毁
    public void MoveDestroy(Vector3 targetPos, float time)
    {
        transform.LookAt(targetPos);
        // LookAt faces the unraised point, while the move goes to the raised one. iTween calls
        // OnMoveComplete by name when the linear move ends, so that method's name must stay as it
        // is.
        iTween.MoveTo(gameObject, iTween.Hash("position", targetPos + m_upPos, "easetype", iTween.EaseType.linear, "time", time, "onComplete", "OnMoveComplete"));
    }

    // 延迟销毁
    public void DelayDestroy(float time)
    {
        if (time == 0)
        {
            // 直接删除
            GameObject.Destroy(gameObject);
        }
        else
        {
            // 延迟时间
            GameObject.Destroy(gameObject, time);
        }
    }

    // 立即销毁
    public void DestroySelf()
    {
        GameObject.Destroy(gameObject);
    }

    // 删除的时候，需要释放
    public void OnDestroy()
    {
        // Runs however the object is removed, whether by MoveDestroy, DelayDestroy or DestroySelf,
        // so the stage's record for this id is always released.
        CFightStage.singleton.DestroyActionLightingEffect(id);
    }
}
