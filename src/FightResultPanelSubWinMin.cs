/*
 * Win result view that loads the player's face texture into the hero image and fills the tip with
 * the MinWinTip string formatted with the defending player's name; Awake binds both widgets and
 * must run before UpdateUI.
 */
using UnityEngine;

public class FightResultPanelSubWinMin : MonoBehaviour
{

    // public functions
    public void UpdateUI()
    {
        CResManager.singleton.LoadRoleFaceUIRes(uiTextureHero, CData.playerInfo.nFace);
        uiLabelTip.text = CConfig.CString.FormatStr("MinWinTip",CData.fight.GetDefendPlayerName());
        return;
    }

    // private functions
    private void Awake()
    {
        //=====================Find object Part====================
        uiTextureHero = transform.FindChild("Hero/Hero").GetComponent<UITexture>();
        uiLabelTip = transform.FindChild("Tip").GetComponent<UILabel>();
        return;
    }

    UILabel uiLabelTip = null;
    UITexture uiTextureHero = null;
}
