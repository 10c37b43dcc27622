/*
 * Turns a press-and-release on this object's collider, seen through the GeneralsCamera2 camera,
 * into the lotteryGeneralsPanelRightClick event. It does nothing while the pointer is over UI or
 * the newbie guide refuses scene clicks.
 */
using UnityEngine;

public class LotteryGeneralsRightClick : MonoBehaviour
{
    private Camera carmeraGenerals;
    private bool bClick;

    public LotteryGeneralsRightClick()
    {
    }

    private void Awake()
    {
        this.carmeraGenerals = GameObject.Find("GeneralsCamera2").camera;
    }

    private void OnBoxClick()
    {
        if (!UICamera.isOverUI && CNewbieGuideManager.singleton.CheckNewbieGuideSceneOBJClick())
        {
            EventDispatcher.GameWorld.DispatchEvent("lotteryGeneralsPanelRightClick", new object[0]);
        }
    }

    private void Ray()
    {
        if (this.carmeraGenerals != null)
        {
            Ray ray = this.carmeraGenerals.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            GameObject go = null;
            // Casts up to 100 units; the press counts only if the nearest hit belongs to this
            // object.
            if (Physics.Raycast(ray, out hit, 100f))
            {
                go = hit.collider.gameObject;
                if (go.GetInstanceID() == base.gameObject.GetInstanceID())
                {
                    this.bClick = true;
                }
            }
        }
    }

    private void Update()
    {
        // Release is checked before press, so a click fires on the release after a press on the
        // object, wherever the release lands.
        if (Input.GetMouseButtonUp(0) && this.bClick)
        {
            this.OnBoxClick();
            this.bClick = false;
        }
        if (Input.GetMouseButtonDown(0))
        {
            this.Ray();
        }
    }
}
