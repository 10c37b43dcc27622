/*
 * Turns a left press and release on this object's collider into a newbie-guide event. A press
 * casts a ray from the camera named ItemCamera and arms bClick only if the hit is this object; the
 * next release calls OnBoxClick and disarms the flag.
 */
using UnityEngine;

public class LotteryEquipPanelRightClick : MonoBehaviour
{
    private Camera carmeraItem;
    private bool bClick = false; 

    private void Awake()
    {
        carmeraItem = GameObject.Find("ItemCamera").camera; 
    }

    void Update()
    {
        // Release is checked before press, so a click needs its press in an earlier frame to arm
        // the flag.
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
        // A release over NGUI widgets does nothing, but Update still clears the flag.
        if (UICamera.isOverUI)
        {
            return;
        }

        if (CNewbieGuideManager.singleton.CheckNewbieGuideSceneOBJClick())
        {
            EventDispatcher.GameWorld.DispatchEvent("lotteryEquipPanelRightClick");
        }
    }

    private void Ray()
    {
        if (carmeraItem == null)
        {
            return;
        }
        
        Ray ray = carmeraItem.ScreenPointToRay(Input.mousePosition);

        RaycastHit hit;
        GameObject cityGuard = null;
        // Raycast reports the nearest collider within 100 units, so another collider in front of
        // this object blocks the click.
        if (Physics.Raycast(ray, out hit, 100))
        {
            cityGuard = hit.collider.gameObject;
            if (cityGuard.GetInstanceID() == this.gameObject.GetInstanceID())
            {
                bClick = true;
            }
        }
    }


}
