/*
 * Fills a small loss view with the player's face texture and a tip naming the defender; UpdateUI
 * relies on Awake having looked up both widgets.
 */
using UnityEngine;


public class FightResultPanelSubLoseMin : MonoBehaviour
{
    private UILabel uiLabelTip = null;

    private UITexture uiTextureHero = null;

    void Awake()
    {
        uiTextureHero = this.transform.FindChild("Hero/Hero").GetComponent<UITexture>();
        uiLabelTip = this.transform.FindChild("Tip").GetComponent<UILabel>();
    }

    public void UpdateUI()
    {
        CResManager.singleton.LoadRoleFaceUIRes(uiTextureHero, CData.playerInfo.nFace, string.Empty, false, false);

        uiLabelTip.text = CConfig.CString.FormatStr("MinLoseTip", CData.fight.GetDefendPlayerName());
    }
}
