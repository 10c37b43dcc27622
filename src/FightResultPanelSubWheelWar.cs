/*
 * Summarises a fight made of several step records. It shows both players' names and portraits and,
 * for each side, how many records that side won, counted from CData.fight's wheel fight step
 * record list. Awake caches the widgets, hides the detail panel and hooks up the buttons. UpdateUI
 * fills in the summary and raises "fightHudPanelResultTweenFinish". The info button shows
 * FightResultPanelSubWheelWarInfo and has it build its own list.
 */
using System.Collections.Generic;
using UnityEngine;

public class FightResultPanelSubWheelWar : MonoBehaviour
{
    UILabel uiLabelHeroNameSelf;
    UITexture uiTextureHeroSelf;
    UILabel uiLabelHeroTipSelf;
    UILabel uiLabelHeroNameEnemy;
    UITexture uiTextureHeroEnemy;
    UILabel uiLabelHeroTipEnemy;

    FightResultPanelSubWheelWarInfo uiSubInfo;

    ExButton btnInfo;
    ExButton btnExit;

    void Awake()
    {
        Transform objSelf = transform.FindChild("Self");
        uiLabelHeroNameSelf = objSelf.FindChild("HeroName").GetComponent<UILabel>();
        uiTextureHeroSelf = objSelf.FindChild("Hero").GetComponent<UITexture>();
        uiLabelHeroTipSelf = objSelf.FindChild("Tip").GetComponent<UILabel>();

        Transform objEnemy = transform.FindChild("Enemy");
        uiLabelHeroNameEnemy = objEnemy.FindChild("HeroName").GetComponent<UILabel>();
        uiTextureHeroEnemy = objEnemy.FindChild("Hero").GetComponent<UITexture>();
        uiLabelHeroTipEnemy = objEnemy.FindChild("Tip").GetComponent<UILabel>();

        uiSubInfo = transform.FindChild("InfoPanel").GetComponent<FightResultPanelSubWheelWarInfo>();
        // The detail panel starts hidden and is shown only from OnBtnInfoClick.
        uiSubInfo.gameObject.SetActive(false);

        btnInfo = transform.FindChild("BtnInfo").GetComponent<ExButton>();
        btnInfo.onClick.Add(new EventDelegate(OnBtnInfoClick));

        btnExit = transform.FindChild("btnExit").GetComponent<ExButton>();
        btnExit.onClick.Add(new EventDelegate(OnBtnExitClick));
    }

    public void UpdateUI()
    {
        uiLabelHeroNameSelf.text = CData.fight.GetAttackPlayerName();
        uiLabelHeroNameEnemy.text = CData.fight.GetDefendPlayerName();

        int nWinACount = 0;
        int nWinBCount = 0;
        List<CWheelWarFightStepRecordUnit> unitList = CData.fight.GetWheelFightStepRecord();
        // Each non-null record counts once: a true win flag goes to the attacking side and a false
        // one to the defending side. For example, records with win true, false, true give 2 and 1.
        // Null entries are skipped.
        foreach (CWheelWarFightStepRecordUnit unit in unitList)
        {
            if (unit != null)
            {
                if(unit.win)
                {
                    nWinACount++;
                }
                else
                {
                    nWinBCount++;
                }
            }
        }

        uiLabelHeroTipSelf.text = CConfig.CString.FormatStr("fightResultCityTip", new object[]{nWinACount});
        uiLabelHeroTipEnemy.text = CConfig.CString.FormatStr("fightResultCityTip", new object[]{nWinBCount});

        CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroSelf, CData.fight.GetAttackPlayerLookface(), string.Empty);
        CResManager.singleton.LoadRoleFaceUIRes(uiTextureHeroEnemy, CData.fight.GetDefendPlayerLookface(), string.Empty);
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultTweenFinish");
    }

    void OnBtnInfoClick()
    {
        // Activating the panel first runs its Awake (on the first activation) and its OnEnable
        // open tweens, and only then does UpdateUI fill it.
        uiSubInfo.gameObject.SetActive(true);
        uiSubInfo.UpdateUI();
    }

    void OnBtnExitClick()
    {
        EventDispatcher.GameWorld.DispatchEvent("fightHudPanelResultrReturnMainScene");
    }
}
