/*
 * Fills the arena result view with both players' names, power and portraits, all read from
 * CData.fight, and wires up the exit and replay buttons. Awake caches the child widgets and must
 * run before UpdateUI. UpdateUI then raises "fightHudPanelResultTweenFinish", and the exit button
 * raises the event for returning to the main scene.
 */
using UnityEngine;

public class FightResultPanelSubReportArena : MonoBehaviour
{
    UILabel lblAttackName;
    UILabel lblAttackPower;
    UILabel lblDefenceName;
    UILabel lblDefencePower;

    UITexture uiTextureHeroSelf;
    UITexture uiTextureHeroEnemy;

    void Awake()
    {
        // Child names must match the prefab exactly. FindChild returns null for a missing child,
        // and the GetComponent call on it then throws.
        lblAttackName = transform.FindChild("AttackName").GetComponent<UILabel>();
        lblAttackPower = transform.FindChild("AttackPower").GetComponent<UILabel>();
        lblDefenceName = transform.FindChild("DefenceName").GetComponent<UILabel>();
        lblDefencePower = transform.FindChild("DefencekPower").GetComponent<UILabel>();

        Utils.AttachComponentByPath<UITexture>(ref uiTextureHeroSelf, transform, "Self/TextureHero");
        Utils.AttachComponentByPath<UITexture>(ref uiTextureHeroEnemy, transform, "Enemy/TextureHero");

        ExButton btnExit = transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));

        ExButton btnReplay = transform.FindChild("btnReplay").GetComponent<ExButton>();
        btnReplay.onClick.Add(new EventDelegate(OnBtnReplayClick));
    }

    public void UpdateUI(bool bWin)
    {
        lblAttackName.text = CData.fight.GetAttackPlayerName();
        lblAttackPower.text = CConfig.CString.FormatStr("fightArenaPower", new object[] { CData.fight.GetAttackPlayerPower() });
        lblDefenceName.text = CData.fight.GetDefendPlayerName();
        lblDefencePower.text = CConfig.CString.FormatStr("fightArenaPower", new object[] { CData.fight.GetDefendPlayerPower() });

        int nLookface = CData.fight.GetAttackPlayerLookface();
        // A lookface of zero or below leaves the portrait texture as it is, so the prefab's
        // default image stays shown.
        if (nLookface > 0)
        {
            CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroSelf, nLookface, string.Empty);
        }

        nLookface = CData.fight.GetDefendPlayerLookface();
        if(nLookface > 0)
        {
            CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroEnemy, nLookface, string.Empty);
        }

        // Signals that the result view is filled in, so listeners on EventDispatcher.GameWorld can
        // take over.
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }

    void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }

    void OnBtnReplayClick()
    {
        // Replay only opens the fight report panel; this component does nothing else for it.
        CUIPanelContral.ShowFightReportPanel();
    }
}
