/*
 * Shows a localized tip whenever strSocialMoveUnreachable is dispatched, listening from Awake
 * until OnDestroy.
 */
using UnityEngine;

public class FamilySubTips : MonoBehaviour
{
    void Awake()
    {
        EventDispatcher.GameWorld.Regist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("strSocialMoveUnreachable", OnEventSocialMoveUnreachable);
    }

    object OnEventSocialMoveUnreachable(params object[] objs)
    {
        CUIPanelContral.ShowTipByKey("str_map_event_move_unreachable");
        return null;
    }

    object OnEventCorpPractice(params object[] objs)
    {
        return null;
    }
}
