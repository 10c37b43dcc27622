/*
 * Face cell: SetData shows a sprite by name, and a click dispatches that name with a leading # as
 * strChatPanelSelectFace.
 */
using UnityEngine;

public class ChatPanelSubFaceListItem : MonoBehaviour {

    private string strFaceName;
    private UISprite uiSpriteFace;

    void Awake()
    {
        uiSpriteFace = this.GetComponent<UISprite>();
        UIEventListener.Get(this.gameObject).onClick = this.OnFaceClick;
    }

    public void SetData(UISpriteData uiSpriteData)
    {
        // A null entry keeps the previous name, so a click still sends the earlier face.
        if (uiSpriteData == null)
        {
            return;
        }
        strFaceName = uiSpriteData.name;
        uiSpriteFace.spriteName = strFaceName;
    }

    private void OnFaceClick(GameObject go)
    {
        EventDispatcher.GameWorld.DispatchEvent("strChatPanelSelectFace", new object[] { string.Format("#{0}", strFaceName) });
    }
}
