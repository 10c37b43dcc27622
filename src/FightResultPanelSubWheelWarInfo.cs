/*
 * Detail popup for a multi-step fight result. It repeats both names and the per-side win counts,
 * and lists every step record as a row in a scroll view. Rows are pooled in lstItem: ResetList
 * hides them all and rewinds nNowIndex, then GetCell reuses the row at nNowIndex or clones the
 * hidden template. Each row is placed nHeight below the one before it, starting at the template's
 * position. OnEnable plays the open tweens, and a click on the mask or the close button
 * deactivates the whole object.
 */
using System.Collections.Generic;
using UnityEngine;


public class FightResultPanelSubWheelWarInfo : MonoBehaviour
{
    UILabel uiLabelHeroNameSelf;
    UILabel uiLabelHeroTipSelf;
    UILabel uiLabelHeroNameEnemy;
    UILabel uiLabelHeroTipEnemy;

    GameObject scrollView;
    GameObject cellPrefab;

    /// <summary>
    /// Vertical step between successive rows, in local units.
    /// </summary>
    int nHeight = 100;
    /// <summary>
    /// Index of the next row to hand out. ResetList sets it back to zero, and each GetCell call
    /// raises it by one.
    /// </summary>
    int nNowIndex = 0;
    /// <summary>
    /// Together with nTopX, this holds the template row's local position, which is where the first
    /// row goes.
    /// </summary>
    int nTopX = 0;
    int nTopY = 0;

    GameObject goMask;
    GameObject goPanel;

    /// <summary>
    /// Row pool. It grows only when more records are shown than ever before and is never shrunk.
    /// </summary>
    List<FightResultPanelSubWheelWarInfoItem> lstItem = new List<FightResultPanelSubWheelWarInfoItem>();

    void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        UIEventListener.Get(goMask).onClick = OnClickMaskEvent;

        goPanel = transform.FindChild("PanelMain").gameObject;
        uiLabelHeroNameSelf = goPanel.transform.FindChild("Role/Self/HeroName").GetComponent<UILabel>();
        uiLabelHeroTipSelf = goPanel.transform.FindChild("Role/Self/Tip").GetComponent<UILabel>();
        uiLabelHeroNameEnemy = goPanel.transform.FindChild("Role/Enemy/HeroName").GetComponent<UILabel>();
        uiLabelHeroTipEnemy = goPanel.transform.FindChild("Role/Enemy/Tip").GetComponent<UILabel>();

        scrollView = goPanel.transform.FindChild("BattleList").gameObject;
        cellPrefab = scrollView.transform.FindChild("BattleItem").gameObject;
        // The template stays inactive so that only its clones appear as rows.
        cellPrefab.SetActive(false);
        nTopX = (int)cellPrefab.transform.localPosition.x;
        nTopY = (int)cellPrefab.transform.localPosition.y;

        ExButton btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        // The close button shares the mask's handler, so both of them simply deactivate the popup.
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;
    }

    void OnEnable()
    {
        TweenScale tweenPanel = goPanel.GetComponent<TweenScale>();
        if (tweenPanel != null)
        {
            // The tweens play forward every time the object is enabled. Hiding just deactivates
            // the object and plays nothing back.
            tweenPanel.PlayForward();
        }

        TweenAlpha tweenMask = goMask.GetComponent<TweenAlpha>();
        if (tweenMask != null)
        {
            tweenMask.PlayForward();
        }
    }

    #region 事件处理
    void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }
    #endregion

    void OnHiddenDone()
    {
        this.gameObject.SetActive(false);
    }

    public void UpdateUI()
    {
        uiLabelHeroNameSelf.text = CData.fight.GetAttackPlayerName();

        string heroNameEnemy = CData.fight.GetDefendPlayerName();
        // An empty defender name is replaced by the "special_duplicate_user_name" string.
        if (heroNameEnemy.Length == 0)
        {
            uiLabelHeroNameEnemy.text = CConfig.CString.GetStr("special_duplicate_user_name");
        }
        else
        {
            uiLabelHeroNameEnemy.text = heroNameEnemy;
        }

        int nWinACount = 0;
        int nWinBCount = 0;
        List<CWheelWarFightStepRecordUnit> unitList = CData.fight.GetWheelFightStepRecord();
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
        UpdateList();
    }

    void UpdateList()
    {
        // Resetting first keeps rows from a longer earlier list hidden when the new list is
        // shorter.
        ResetList();

        List<CWheelWarFightStepRecordUnit> unitList = CData.fight.GetWheelFightStepRecord();
        foreach (CWheelWarFightStepRecordUnit unit in unitList)
        {
            // One row is taken per record, null ones included. GetCell has already advanced
            // nNowIndex, so the item receives the row's 1-based position: the first row gets 1.
            FightResultPanelSubWheelWarInfoItem infoItem = GetCell();
            infoItem.UpdateUI(unit, nNowIndex);
        }
    }

    void ResetList()
    {
        nNowIndex = 0;

        UIScrollView uiScroll = scrollView.GetComponent<UIScrollView>();
        uiScroll.ResetPosition();

        for (int i = 0; i < lstItem.Count; i++)
        {
            lstItem[i].gameObject.SetActive(false);
            lstItem[i].transform.localPosition = new Vector3(nTopX, nTopY, 0);
        }
    }

    FightResultPanelSubWheelWarInfoItem GetCell()
    {
        FightResultPanelSubWheelWarInfoItem cell = null;
        // Reuses the pooled row at this index if there is one. Otherwise it clones the template
        // under the scroll view and adds the clone to the pool.
        if (lstItem.Count > nNowIndex)
        {
            cell = lstItem[nNowIndex];
        }
        else
        {
            cell = NGUITools.AddChild(scrollView, cellPrefab).GetComponent<FightResultPanelSubWheelWarInfoItem>();
            lstItem.Add(cell);
        }

        if (cell != null)
        {
            int nPosX = nTopX;
            // Example: with the template at y = 50 and nHeight 100, the third row (nNowIndex 2)
            // lands at y = -150.
            int nPosY = nTopY - nNowIndex * nHeight;
            cell.transform.localPosition = new Vector3(nPosX, nPosY, 0);
            cell.gameObject.SetActive(true);
        }

        nNowIndex++;

        return cell;
    }


}
