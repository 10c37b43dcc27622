/*
 * Shows or hides the fight settings button on opera events, and opens the fight pause panel when
 * the button is clicked unless the fight is already paused.
 */
using UnityEngine;

public class FightHudMainPanelSubSetting : MonoBehaviour
{
    ExButton btnSet;

	void Awake()
    {
        btnSet = transform.FindChild("Setting").GetComponent<ExButton>();
        btnSet.onClick.Add(new EventDelegate(OnBtnFightPaushClick));

        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_OPERA_UI_SHOW_SET, OnFighDataShowSet);
        EventDispatcher.GameWorld.Regist(EventDispatcher.EVENT_OPERA_UI_HIDE_SET, OnFighDataHideSet);
	}

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_OPERA_UI_SHOW_SET, OnFighDataShowSet);
        EventDispatcher.GameWorld.UnRegist(EventDispatcher.EVENT_OPERA_UI_HIDE_SET, OnFighDataHideSet);
    }

    object OnFighDataShowSet(params object[] objs)
    {
        ShowSetBtn(true);
        return null;
    }

    object OnFighDataHideSet(params object[] objs)
    {
        ShowSetBtn(false);
        return null;
    }

    public void ShowSetBtn(bool bShow)
    {
        Utils.SetActiveSafety(btnSet, bShow);
    }
    /// <summary>
    /// Returns early while the fight is paused, so clicks made then do not open the panel again.
    /// </summary>
    void OnBtnFightPaushClick()
    {
        if (CFightStage.singleton.isPause)
            return;
        CUIPanelContral.ShowFightPausePanel();
    }
}
