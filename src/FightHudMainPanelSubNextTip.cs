/*
 * Shows a defence wave counter for some duplicate types, but only when the battle type is 2 or 3.
 * When fightDataInitComplete fires, UpdateUI hides the panel, decides whether to show it, and
 * fills it once. Update then refreshes it each HALF_SECOND_UPDATE_LIMIT_TIME while it is active.
 * UpdateDefence clamps the current step into range and shows the last-wave label on the final
 * step.
 */
using UnityEngine;

public class FightHudMainPanelSubNextTip : MonoBehaviour
{
    GameObject objDefence;

    UILabel uiLabelDefenceNextLeftTime;
    UILabel uiLabelDefenceNextLeftTimeTitle;
    UILabel uiLabelDefenceNextLeftTimeLast;
    UILabel uiLabelTotalCount;
    /// <summary>
    /// Starts at 0, so the first refresh happens once Time.time passes the limit.
    /// </summary>
    float lastUpdateTime;
    void Awake()
    {
        objDefence = transform.FindChild("Defence").gameObject;
        uiLabelDefenceNextLeftTime = objDefence.transform.FindChild("NextLeftTime").GetComponent<UILabel>();
        uiLabelDefenceNextLeftTimeTitle = objDefence.transform.FindChild("NextLeftTimeTitle").GetComponent<UILabel>();
        uiLabelDefenceNextLeftTimeLast = objDefence.transform.FindChild("NextLeftTimeLast").GetComponent<UILabel>();
        uiLabelTotalCount = objDefence.transform.FindChild("TotalCount").GetComponent<UILabel>();

        uiLabelDefenceNextLeftTimeLast.gameObject.SetActive(false);
        EventDispatcher.GameWorld.Regist("fightDataInitComplete", OnFighDataInitComplete);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("fightDataInitComplete", OnFighDataInitComplete);
    }


    object OnFighDataInitComplete(params object[] objs)
    {
        UpdateUI();
        return null;
    }

    void UpdateUI()
    {
        // Hidden first, so any duplicate type outside the listed cases leaves the panel off.
        objDefence.gameObject.SetActive(false);

        int nDuplicateType = CData.fight.GetDuplicateType();
        int nBattleType = CData.fight.GetDuplicateBattleType();
        switch (nDuplicateType)
        {
            case 20:
            case 21:
            case 22:
            case 23:
            case 25:
            case 30:
            case 0:
            case 1:
            case 2:
            case 5:
            case 8:
            case 9:
                {
                    if (nBattleType == 2 ||
                        nBattleType == 3)
                    {
                        objDefence.gameObject.SetActive(true);
                    }
                }
                break;
            default:
                {

                }
                break;
        }
        // The label is only filled when the panel turned out visible.
        if (objDefence.activeSelf)
        {
            UpdateDefence();
        }
    }

    void UpdateDefence()
    {

        // Both time labels are cleared on every refresh.
        uiLabelDefenceNextLeftTime.text = string.Empty;
        uiLabelDefenceNextLeftTimeTitle.text = string.Empty;
        int nCurrentStep = CFightStage.singleton.currentStep;
        int nMaxStep = CFightStage.singleton.maxStep;
        // Clamps to 1..maxStep. The upper bound is applied last, so if maxStep is below 1 it wins.
        // Example: steps 0 and 7 with a max of 5 show 1/5 and 5/5.
        nCurrentStep = nCurrentStep < 1 ? 1 : nCurrentStep;
        nCurrentStep = nCurrentStep > nMaxStep ? nMaxStep : nCurrentStep;
        uiLabelTotalCount.text = CConfig.CString.FormatStr("fightDefenceTimes", nCurrentStep, nMaxStep);
        // On the final step, the NextLeftTimeLast label is shown instead of hidden.
        if (nCurrentStep >= nMaxStep)
        {
            uiLabelDefenceNextLeftTimeLast.gameObject.SetActive(true);
        }
        else
        {
            uiLabelDefenceNextLeftTimeLast.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Throttles the refresh to one per interval instead of one per frame.
        if (Time.time - lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            lastUpdateTime = Time.time;

            if (objDefence.activeSelf)
            {
                UpdateDefence();
            }
        }
    }

}
