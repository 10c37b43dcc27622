/*
 * Ring marker that SetToRole parents under a role at a small height offset, and that Hide parks
 * under the fight container far out of view.
 */
using UnityEngine;

public class CFightRoleAttendantRound : MonoBehaviour 
{	
    	// Use this for initialization
	public void Start () 
    {
        Reset();
    }

    private void Reset()
    {
        transform.localPosition = new Vector3(0, 0.02f, 0);
        transform.localScale = Vector3.one;
        transform.localEulerAngles = Vector3.zero;
    }

    public void Hide()
    {
        transform.parent = CFightStage.singleton.GetFightContainer().transform;
        transform.localPosition = new Vector3(0, 10000, 0);
    }

    public void SetToRole(CFightRole role)
    {
        transform.parent = role.transform;
        Reset();
    }

}
