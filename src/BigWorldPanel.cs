/*
 * Closes the big map panel: a click on the "collider" child or on the "close" button destroys this
 * panel's GameObject through CUIManager.
 */
using UnityEngine;

/// <summary>
/// 大地图主界面
/// </summary>
public class BigWorldPanel : MonoBehaviour
{
    private void Awake()
    {
        Utils.UIOnClick(this.gameObject, "collider", this.OnBtnCloseClick);

        ExButton button = this.transform.FindChild("close").GetComponent<ExButton>();

        if (button != null)
        {
            UIEventListener.Get(button.gameObject).onClick = this.OnBtnCloseClick;
        }
    }
    private void OnBtnCloseClick(GameObject go)
    {
        CUIManager.singleton.DestroyUI(this.gameObject);
    }
}
