/*
 * Effect object that reports its action done to CFightStage exactly once, either right away when
 * asked or when it is destroyed. It removes itself after a linear move or after a delay.
 */
using UnityEngine;

public class COperaFightLightingEffect : MonoBehaviour
{
    private bool bActionDone = false;

    void OnMoveComplete()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// iTween calls OnMoveComplete by name when the move ends, which destroys the object. A
    /// non-zero rightNowReturn reports done at the start instead of at destruction.
    /// </summary>
    public void MoveDestroy(Vector3 targetPos, float time, int rightNowReturn)
	{
		transform.LookAt(targetPos);

        iTween.MoveTo(gameObject, iTween.Hash(
                                    "position", targetPos,
                                    "easetype", iTween.EaseType.linear,
                                     "time", time,
                                     "onComplete", "OnMoveComplete"));
        
        if (rightNowReturn != 0)
        {
            ActionDone();
        }
	}

    /// <summary>
    /// A non-zero rightNowReturn reports done before the delay starts. Zero leaves the report to
    /// OnDestroy.
    /// </summary>
    public void DelayDestroy(float time, int rightNowReturn)
	{
        if (rightNowReturn != 0)
        {
            ActionDone();
        }

		if (time == 0)
		{
		    GameObject.Destroy(gameObject);
		}
		else
		{
		    GameObject.Destroy(gameObject, time);
		}
    }

    /// <summary>
    /// The flag makes the OnDestroy call harmless after an earlier immediate report.
    /// </summary>
    private void ActionDone()
    {
        if (!bActionDone)
        {
            CFightStage.singleton.ActionDone();
            bActionDone = true;
        }
    }

    public void OnDestroy()
    {
        ActionDone();
    }
	
}
