/*
 * Shows the player's level as one or two digit sprites when the level-up panel finishes loading,
 * and closes the panel when the background mask is clicked. Awake caches the two digit transforms,
 * wires the mask and registers the load handler, and OnDestroy removes that handler again.
 */
using UnityEngine;

public class RoleLevelUp : MonoBehaviour
{
    /// <summary>
    /// Slot 0 holds the ones digit (or the only digit) and slot 1 the tens digit; Awake fills them
    /// from the children num1 and num2.
    /// </summary>
    Transform[] _lev_num_transofrm = new Transform[2];
    void Awake()
    {

        UIEventListener.Get(transform.FindChild("sprMask").gameObject).onClick = OnMaskClick;
        for (int i = 0; i < _lev_num_transofrm.Length; ++i)
        {
            _lev_num_transofrm[i] = transform.FindChild("PanelMain/PlayerLevel/num" + (i + 1));
        }
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
    }

    public void OnMaskClick(GameObject obj)
    {
        CUIManager.singleton.DestroyUI(gameObject, false);
    }

    private object OnLoadUIComplete(params object[] objs)
    {
        int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);
        // The load event fires for every panel, so only the level-up panel's ID goes on to set
        // digits.
        if (nPanelID!=(int)CUIManager.enumPanelID.GetPlayerLevelUp)
        {
            return null;
        }
        int iLev = CData.playerInfo.nLev;
        if (iLev>0&&iLev<10)
        {
            // Levels 1 to 9 hide the tens slot and center the single digit at x 95.
            _lev_num_transofrm[1].gameObject.SetActive(false);
            _lev_num_transofrm[0].GetComponent<UISprite>().spriteName = "Num" + iLev;
            _lev_num_transofrm[0].localPosition = new Vector3(95, 0, 0);
        }
        else
        {
            // The ones digit goes right and the tens digit left: level 27 puts Num7 at x 115 and
            // Num2 at x 75.
            _lev_num_transofrm[0].GetComponent<UISprite>().spriteName = "Num" + iLev%10;
            _lev_num_transofrm[1].GetComponent<UISprite>().spriteName = "Num" + iLev/10%10;
            _lev_num_transofrm[0].localPosition = new Vector3(115, 0, 0);
            _lev_num_transofrm[1].localPosition = new Vector3(75, 0, 0);
            _lev_num_transofrm[0].gameObject.SetActive(true);
            _lev_num_transofrm[1].gameObject.SetActive(true);
        }
        return null;
    }
}
