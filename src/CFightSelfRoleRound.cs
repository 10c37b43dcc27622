/*
 * Keeps a ring under the current control role. Reset attaches it at a small height with unit
 * scale. With no control role, it moves the ring under the fight container at zero scale so it
 * disappears.
 */
using UnityEngine;

public class CFightSelfRoleRound : MonoBehaviour 
{
    private void Clear()
    {
        /// 清空基类角色光效
        transform.parent=CFightStage.singleton.GetFightContainer().transform;
    	transform.localScale=Vector3.zero;
    }

    public void Start()
    {
        Reset();
    }

    public void Reset()
    {
        if (CFightRole.controlRole != null)
        {
            transform.parent = CFightRole.controlRole.transform;
            transform.localPosition = new Vector3(0, 0.02f, 0);
            transform.localScale = Vector3.one;
            transform.localEulerAngles = Vector3.zero;
        }
        else
        {
            Clear();
        }
    }

    public void ClearSelfRound()
    {
        Clear();
    }
}
