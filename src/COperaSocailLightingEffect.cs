/*
 * Destroys an effect object either when an iTween move toward a target ends or after a delay, and
 * reports completion to the social stage. The report goes to CSocialStage.singleton.ActionDone at
 * most once per object. It is sent right away when rightNowReturn is nonzero, and otherwise from
 * OnDestroy when the object is removed.
 */
using UnityEngine;

public class COperaSocailLightingEffect : MonoBehaviour
{
    private bool bActionDone = false;
	
    private void OnMoveComplete()
    {
        Destroy(gameObject);
    }

    public void MoveDestroy(Vector3 targetPos, float time, int rightNowReturn)
    {
        this.transform.LookAt(targetPos);

        iTween.MoveTo(gameObject,
            iTween.Hash(
            "position", targetPos,
            "easetype", iTween.EaseType.linear,
            "time", time,
            "onComplete", "OnMoveComplete"));

        if (rightNowReturn != 0)
        {
            ActionDone();
            return;
        }
    }

    public void DelayDestroy(float time, int rightNowReturn)
    {
        if (rightNowReturn != 0)
        {
            ActionDone();
        }

        if (time == 0f)
        {
            Destroy(gameObject);
            return;
        }

        Destroy(gameObject, time);
    }

    private void ActionDone()
    {
        // Both the early report and OnDestroy reach this method, so the flag keeps a nonzero
        // rightNowReturn from producing a second ActionDone at destruction.
        if (false == bActionDone)
        {
            CSocialStage.singleton.ActionDone();
            bActionDone = true;
        }
    }

    public void OnDestroy()
    {
        ActionDone();
    }
}
