/*
 * List cell for one published city task, bound through ICell by a ComponentList. UpdateData stores
 * the task data and fills the name, icon, stars and awards from the task template. It then picks
 * the result text and which of the delete and award buttons show. Clicking the cell asks for the
 * task's detail page through a GameWorld event, and the buttons hand the publish id to
 * CData.taskData to cancel the task or claim its award. The click handlers read m_taskData, which
 * only UpdateData sets.
 */
using System.Collections.Generic;
using MyExtensionMethod;
using UnityEngine;

public class CityTaskPublishListItem : MonoBehaviour, ICell<CCityTaskUnitData>
{
    private UILabel m_result;

    private UILabel m_progress;

    private ExButton m_btnAward;

    private ExButton m_btnDelete;

    private UIGrid m_awardList;

    [SerializeField]
    private GameObject m_awardCell;

    private ComponentList<AwardItem, AwardInfo> m_awards;

    private UISprite[] m_starArray;

    private UILabel m_name;

    private UISprite m_img;

    /// <summary>
    /// Last bound task; the button handlers and the cell click use its nPublishID.
    /// </summary>
    private CCityTaskUnitData m_taskData;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_result, "Result");
        tr.Find(ref m_progress, "Progress");
        tr.Find(ref m_btnAward, "BtnAward");
        tr.Find(ref m_btnDelete, "BtnDelete");

        tr.Find(ref m_awardList, "AwardList");

        m_starArray = new UISprite[]
		{
			tr.Find<UISprite>("StarList/Star1"),
			tr.Find<UISprite>("StarList/Star2"),
			tr.Find<UISprite>("StarList/Star3"),
			tr.Find<UISprite>("StarList/Star4"),
			tr.Find<UISprite>("StarList/Star5"),
		};

        tr.Find(ref m_name, "Name");
        tr.Find(ref m_img, "imageRole");
    }
    void Awake()
    {
        FindObject(transform);

        m_awards = new ComponentList<AwardItem, AwardInfo>(m_awardList.gameObject, m_awardCell);

        EventDelegate.Set(m_btnDelete.onClick, OnBtnDeleteClick);
        EventDelegate.Set(m_btnAward.onClick, OnBtnGetAwardClick);

        UIEventListener.Get(gameObject).onClick = OnClickTaskEvent;
    }

    public void UpdateData(CCityTaskUnitData data)
    {
        // Null input returns before m_taskData is replaced, so the cell keeps showing and acting
        // on its previous task.
        if (data == null)
            return;

        m_taskData = data;

        CTaskTemplateUnitConfig tunit = CConfig.Task.GetTaskByID(data.nTaskTemplateID);
        if (tunit == null)
            return;

        m_name.text = CStringUtils.GetStringByQuality(tunit.strName, tunit.nQuery);
        m_img.spriteName = tunit.nTaskIcon.ToString();

        int nStarCount = tunit.nQuery;
        for (int i = 0; i < m_starArray.Length; ++i)
        {
            m_starArray[i].spriteName = i < nStarCount ? "xx" : "xx2";
        }

        // Awards come from the publish award table keyed by the template id, not from the plain
        // task award that CityTaskPublishItem uses.
        CAwardUnitConfig awardConfig = m_taskData != null ? CConfig.Award.GetCityTaskPublishAward(m_taskData.nTaskTemplateID) : CConfig.Award.GetTaskAwardByID(tunit.nID);

        if (awardConfig != null)
        {
            List<AwardInfo> awardList = awardConfig.GetAwardList(false);
            m_awards.UpdateData(awardList, null);
            m_awardList.Reposition();
        }

        if (m_taskData != null)
        {
            bool isDelete = false;
            bool isAward = true;
            bool isDeleteGrep = false;
            bool isAwardGrep = true;

            // In PREVIEW the delete button shows but is grayed and disabled; in any other state it
            // shows enabled. The award button is hidden in both cases.
            if (m_taskData.nTaskState == (int)eCityTaskPublishStateType.PREVIEW)
            {
                isDelete = true;
                isAward = false;

                isDeleteGrep = true;

                m_result.text = CConfig.CString.GetStr("city_task_state_use");
            }
            else
            {
                isDelete = true;
                isAward = false;

                m_result.text = CConfig.CString.GetStr("city_task_state_no");
            }

            // Completions beyond claimed prizes override the state. For example, 3 completions and
            // 2 draws hide delete and show an enabled award button with the success text.
            if (m_taskData.nCompleteTimes > m_taskData.nDrawPrizeTime)
            {
                isDelete = false;
                isAward = true;

                isAwardGrep = false;

                m_result.text = CConfig.CString.GetStr("city_task_state_success");
            }

            m_btnDelete.gameObject.SetActive(isDelete);
            m_btnDelete.isGrayModel = isDeleteGrep;
            m_btnDelete.isEnabled = !isDeleteGrep;

            m_btnAward.gameObject.SetActive(isAward);
            m_btnAward.isGrayModel = isAwardGrep;
            m_btnAward.isEnabled = !isAwardGrep;

            // Progress shows completions against the template's nData8.
            m_progress.text = CConfig.CString.FormatStr("city_task_progress", m_taskData.nCompleteTimes, tunit.nData8);
        }
    }

    public void SetVisible(bool isVisible)
    {
        gameObject.SetVisiable(isVisible);
    }

    public bool activeSelf
    {
        get { return gameObject.IsVisiable(); }
    }

    private void OnClickTaskEvent(GameObject go)
    {
        // Only a positive publish id opens the detail page.
        if (m_taskData.nPublishID > 0)
        {
            EventDispatcher.GameWorld.DispatchEvent("strCityTaskPublishShowTaskInfo", m_taskData.nPublishID);
        }
    }

    private void OnBtnDeleteClick()
    {
        if (m_taskData != null)
        {
            // A task in PREVIEW cannot be cancelled, so a tip is shown instead of the confirm
            // dialog.
            if (m_taskData.nTaskState == (int)eCityTaskPublishStateType.PREVIEW)
            {
                CUIPanelContral.ShowTipByKey("city_task_publish_cancel_tip_no");
                return;
            }

            string title = CConfig.CString.GetStr("comm_prompt");
            string content = CConfig.CString.GetStr("city_task_publish_cancel_tip_yes");
            // The lambda reads m_taskData when OK is pressed, so it cancels whatever task the cell
            // holds at that moment.
            CUIPanelContral.ShowConfirmDialogWithOKCancel(title, content, () => { CData.taskData.CancelPublishCityTask(m_taskData.nPublishID); }, null);
        }
    }

    private void OnBtnGetAwardClick()
    {
        if (m_taskData != null)
        {
            CData.taskData.GetCityTaskPublishAward(m_taskData.nPublishID);
        }
    }
}
