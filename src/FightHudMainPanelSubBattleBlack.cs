/*
 * Flashes a full-screen dark background whenever "fightDataEmbitSkillCast" is dispatched. The
 * background is moved on screen and its alpha tween plays once with the last flag false. Its
 * finish callback plays the same tween again with the flag true. That second finish hides the
 * object and parks the background back at the off-screen position.
 */
using UnityEngine;

/// <summary>
/// 战场大黑UI
/// </summary>
public class FightHudMainPanelSubBattleBlack : MonoBehaviour
{
    private Transform m_transImgBG;
    private TweenAlpha m_twAlphaBg;

    private void Awake()
    {
        Utils.AttachComponentByPath(ref m_transImgBG, transform, "bg");
        m_transImgBG.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        Utils.AttachComponentByPath(ref m_twAlphaBg, transform, "bg");
        m_twAlphaBg.enabled = false;

        gameObject.SetActive(false);
        EventDispatcher.GameWorld.Regist("fightDataEmbitSkillCast", OnFightDataEmbitSkillCast);

    }

    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataEmbitSkillCast", OnFightDataEmbitSkillCast);
    }

    private object OnFightDataEmbitSkillCast(params object[] objs)
    {
        gameObject.SetActive(true);
        m_transImgBG.localPosition = Vector3.zero;
        Utils.StartUITween(m_twAlphaBg, new EventDelegate(OnTweenFinishForward), true, true, false);
        return null;
    }

    private void OnTweenFinishForward()
    {
        // The forward finish must start this second leg so the two legs run back to back on the
        // same tween.
        Utils.StartUITween(m_twAlphaBg, new EventDelegate(OnTweenFinishReverse), true, true, true);
    }

    private void OnTweenFinishReverse()
    {
        gameObject.SetActive(false);
        m_transImgBG.localPosition = CUIManager.singleton.POS_PANEL_DISABLE_LOAD;
        m_twAlphaBg.enabled = false;
    }
}
