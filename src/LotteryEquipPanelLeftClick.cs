/*
 * Detects a tap on this object's 3D collider as seen through ItemCamera. A mouse-down ray of up to
 * 100 units arms a flag if it hits this object. The next mouse-up then sends
 * "lotteryEquipPanelLeftClick", unless the pointer is over NGUI or the newbie guide check fails.
 */
using UnityEngine;

public class LotteryEquipPanelLeftClick : MonoBehaviour 
{
    Camera carmeraItem;
    bool bClick = false;

	void Awake()
    {
        carmeraItem = GameObject.Find("ItemCamera").camera;
	}

	// Update is called once per frame
	void Update () 
    {

        // The release is checked before the press in each frame, so a flag set by a press fires on
        // a later frame's release.
        if (Input.GetMouseButtonUp(0) && bClick)
        {
            OnBoxClick();
            bClick = false;
        }

        if (Input.GetMouseButtonDown(0))
        {
            Ray();
        }
	}

    private void OnBoxClick()
    {
        if (UICamera.isOverUI)
        {
            return;
        }

        if (CNewbieGuideManager.singleton.CheckNewbieGuideSceneOBJClick())
            EventDispatcher.GameWorld.DispatchEvent("lotteryEquipPanelLeftClick");
    }

    private void Ray()
    {
        if (carmeraItem == null)
        {
            return;
        }
        Ray ray = carmeraItem.ScreenPointToRay(Input.mousePosition);
        RaycastHit hitInfo;
        GameObject gClick = null;
        if (Physics.Raycast(ray, out hitInfo, 100.0f))
        {
            gClick = hitInfo.collider.gameObject;

            if(gClick.GetInstanceID() == gameObject.GetInstanceID())
            {
                bClick = true;
            }
        }
    }
}
