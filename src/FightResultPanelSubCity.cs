/*
 * Fills the city battle result panel. It shows both players' names and power and marks each side
 * as winner or loser, with extra labels for a city master. It loads both players' face textures,
 * then signals that the result display is finished. The exit button sends an event to return to
 * the main scene; the panel itself does no scene change.
 */
using UnityEngine;

public class FightResultPanelSubCity : MonoBehaviour {

    private const int MONSTER_DEFAULT_FACE = 130;

    bool m_bWin;

    UILabel m_labelName;
    UILabel m_labelName_1;
    UILabel m_labelForce;
    UILabel m_labelForce_1;
    UILabel m_labelAttacker;
    UILabel m_labelDefender;
    UILabel m_labelHeal;
    UILabel m_labelWin;

    GameObject m_goBtnExit;
    UITexture uiTextureHeroSelf;
    UITexture uiTextureHeroEnemy;

	void Awake () {
        Utils.AttachComponentByPath(ref m_labelName, transform, "PVPInfo/LabelName");
        Utils.AttachComponentByPath(ref m_labelName_1, transform, "PVPInfo/LabelName_1");
        Utils.AttachComponentByPath(ref m_labelForce, transform, "PVPInfo/LabelForce");
        Utils.AttachComponentByPath(ref m_labelForce_1, transform, "PVPInfo/LabelForce_1");
        Utils.AttachComponentByPath(ref m_labelAttacker, transform, "LabelAttacker");
        Utils.AttachComponentByPath(ref m_labelDefender, transform, "LabelDefender");
        Utils.AttachComponentByPath(ref m_labelHeal, transform, "LabelHeal");
        Utils.AttachComponentByPath(ref m_labelWin, transform, "LabelWin");

        Utils.AttachComponentByPath(ref uiTextureHeroSelf, transform, "Self/TextureHero");
        Utils.AttachComponentByPath(ref uiTextureHeroEnemy, transform, "Enemy/TextureHero");
        Utils.AttachGameObjectByPath(ref m_goBtnExit, transform, "BtnExit");

        // The exit button is wired here once, so its click event is live for the whole life of the
        // panel.
        Utils.UIOnClick(gameObject, "BtnExit", OnBtnExitClick);
	}

    /// <summary>
    /// bWin is the attacker's outcome, used for the labels; bCityMaster turns on the heal or win
    /// extras described below.
    /// </summary>
    public void UpdateUI(bool bWin, bool bCityMaster) {
        m_bWin          = bWin;

        m_labelName.text          = CData.fight.GetAttackPlayerName();
        m_labelForce.text         = CData.fight.GetAttackPlayerPower().ToString();
        m_labelName_1.text        = CData.fight.GetDefendPlayerName();
        m_labelForce_1.text       = CData.fight.GetDefendPlayerPower().ToString();
        if (m_bWin) {
            m_labelAttacker.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
            m_labelDefender.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
        }
        else {
            m_labelAttacker.text = string.Format("{0}{1}", "[ff3131]", CConfig.CString.GetStr("city_pub_flag_lost"));
            m_labelDefender.text = string.Format("{0}{1}", "[a2ff00]", CConfig.CString.GetStr("city_pub_flag_win"));
        }

        // The heal percentage is shown only when the city master lost and the heal value is
        // nonzero; in every other case the label is hidden.
        if (bCityMaster && !bWin && CData.cityInfo.nCityMasterPotionHeal != 0) {
            m_labelHeal.text = Utils.GetPercentText(CData.cityInfo.nCityMasterPotionHeal);
            m_labelHeal.alpha = 1f;
        } else {
            m_labelHeal.alpha = 0f;
        }

        if (bCityMaster && bWin) {
            m_labelWin.alpha = 1f;
        }
        else {
            m_labelWin.alpha = 0f;
        }

        // A face texture is loaded only for a positive look value; otherwise the texture keeps
        // whatever it showed before.
        int lookface = CData.fight.GetAttackPlayerLookface();
        if (lookface > 0)
            CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroSelf, lookface, string.Empty);

        lookface = CData.fight.GetDefendPlayerLookface();
        if (lookface > 0)
            CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroEnemy, lookface, string.Empty);

        // Sent right after the labels are filled, with no animation in this class; other code
        // listening for this event goes on from here.
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }

    void OnBtnExitClick(GameObject go) {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }
}
