/*
 * Shows and hides a background panel in response to events on the GameWorld dispatcher, which are
 * subscribed in Awake and removed in OnDestroy. Hiding moves the panel to a parked position
 * instead of deactivating it, and showing brings it back to the origin with a depth taken from the
 * event.
 */
using UnityEngine;

public class MainHUDMainBackgroundPanel : MonoBehaviour {
   private UIWidget goContainer = null;
   private UIPanel uiPanel = null;
	public MainHUDMainBackgroundPanel() { }    
    
    private void Awake()
    {
        uiPanel = gameObject.GetComponent<UIPanel>();
        // Throws if no child named "bgTexture" exists, because FindChild then returns null.
        goContainer = this.transform.FindChild("bgTexture").GetComponent<UIWidget>();

        EventDispatcher.GameWorld.Regist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
        EventDispatcher.GameWorld.Regist("strShowMainHUDMainBackGroundPanel", new MyEventHandler(OnHUDMainBackGroundPanelShow));
        EventDispatcher.GameWorld.Regist("strHideMainHUDMainBackGroundPanel", new MyEventHandler(OnHUDMainBackGroundPanelHide));
       
    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", new MyEventHandler(OnLoadUIComplete));
        EventDispatcher.GameWorld.UnRegist("strShowMainHUDMainBackGroundPanel", new MyEventHandler(OnHUDMainBackGroundPanelShow));
        EventDispatcher.GameWorld.UnRegist("strHideMainHUDMainBackGroundPanel", new MyEventHandler(OnHUDMainBackGroundPanelHide));
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        return null;
    }

    private object OnHUDMainBackGroundPanelShow(params object[] objs)
    {
        // The depth is read from index 1 of the event arguments.
        int nUIDepth = EventDispatcher.GetParamValue<int>(1, objs);


        // Only needed if something else deactivated the object, since hiding leaves it active.
        if (gameObject.activeSelf == false)
        {
            gameObject.SetActive(true);
        }
        uiPanel.depth = nUIDepth;
        gameObject.transform.localPosition = Vector3.zero;

        // Re-anchors after each move so anchored widgets follow the new position.
        CUIManager.singleton.UpdateAnchors(gameObject);

        return null;
    }

    private object OnHUDMainBackGroundPanelHide(params object[] objs)
    {

        // The panel stays active and keeps its depth; only its position changes.
        gameObject.transform.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;

        CUIManager.singleton.UpdateAnchors(gameObject);

        return null;
    }

}
