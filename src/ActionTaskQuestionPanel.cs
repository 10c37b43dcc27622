/*
 * Runs the quiz step of an active task and reports how it ended. Once the UI finishes loading, the
 * selected task's template is checked. If its require type is the continue-talk-count type, the
 * question list is loaded and shown one question at a time in three answer cells. Each click locks
 * the cells, marks the result and, after 1.5 seconds, onAutoChange moves to the next question.
 * Once the index passes the last question, DestroySelf stores the number of correct answers in
 * CGlobalData.nowAnswerTrueTimes, dispatches strActionTaskCheckNextStep with this panel's id and
 * destroys the UI. Closing and fast completion end the panel the same way, but set the global
 * values differently first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 主动任务中的答题界面
/// </summary>
public class ActionTaskQuestionPanel : MonoBehaviour
{
    /// <summary>
    /// Root of the question layout; it moves sideways while the book panel is open.
    /// </summary>
    private GameObject goPanel;         //主面板
    private ExButton btnClose;          //关闭按钮

    private UILabel txtTotalQuestion;   //顶部的题数显示
    private UILabel txtYesCount;        //顶部的正确答案显示
    private UILabel txtQuestionDesc;    //题干描述

    private ActionQuerstionCell actCellQuestion1;   //选项1
    private ActionQuerstionCell actCellQuestion2;   //选项2
    private ActionQuerstionCell actCellQuestion3;   //选项3

    private ExButton btnFastComplete;   //任务加速
    private UILabel txtFastComplete; //加速消耗
    private UILabel txtFastCompleteTip; //加速限制提示
    /// <summary>
    /// Position of the main panel while the book panel is shown; OnBtnHideBookClick puts it back at
    /// Vector3.zero.
    /// </summary>
    private readonly Vector3 POS_MAIN_OPEN = new Vector3(-240, 0, 0);

    private GameObject m_goReadBook;                    //阅读面板
    private UIScrollView m_scReadBook;
    private UILabel m_labelBookInfo;                    //书籍信息
    private ExButton m_btnBookJump;                     //书籍跳转
    private readonly Vector3 POS_BOOK_OPEN = new Vector3(245, 0, 0);

    private ExButton m_btnOpenBook;                     //打开书籍按钮
    private ExButton m_btnHideBook;                     //隐藏书籍按钮

    /// <summary>
    /// Index into nowQuestions; once it equals nowQuestions.Count, UpdateDisplay ends the quiz
    /// through DestroySelf.
    /// </summary>
    private int nowIndex;                               //当前题目索引
    /// <summary>
    /// Correct answers so far; DestroySelf copies it into CGlobalData.nowAnswerTrueTimes.
    /// </summary>
    private int nowYesAnswer;                           //正确的答题次数
    private List<CQuestionUnitConfig> nowQuestions = new List<CQuestionUnitConfig>();//当前展示的题目列表

    void Awake()
    {
        goPanel = transform.FindChild("PanelMain").gameObject;
        btnClose = goPanel.transform.FindChild("btnClose").GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = OnClickMaskEvent;

        txtTotalQuestion = goPanel.transform.FindChild("sprTopInfo/txtTotalCount").GetComponent<UILabel>();
        txtYesCount = goPanel.transform.FindChild("sprTopInfo/txtLastTime").GetComponent<UILabel>();
        txtQuestionDesc = goPanel.transform.FindChild("sprTopInfo/txtQuestionDesc").GetComponent<UILabel>();

        actCellQuestion1 = goPanel.transform.FindChild("sprAnswerList/AnswerCell_1").GetComponent<ActionQuerstionCell>();
        actCellQuestion2 = goPanel.transform.FindChild("sprAnswerList/AnswerCell_2").GetComponent<ActionQuerstionCell>();
        actCellQuestion3 = goPanel.transform.FindChild("sprAnswerList/AnswerCell_3").GetComponent<ActionQuerstionCell>();
        UIEventListener.Get(actCellQuestion1.gameObject).onClick = OnClickAnswerEvent;
        UIEventListener.Get(actCellQuestion2.gameObject).onClick = OnClickAnswerEvent;
        UIEventListener.Get(actCellQuestion3.gameObject).onClick = OnClickAnswerEvent;

        btnFastComplete = goPanel.transform.FindChild("BtnFastComplete").GetComponent<ExButton>();
        btnFastComplete.onClick.Add(new EventDelegate(OnBtnFastCompleteClick));
        // Stays hidden until UpdateDisplay shows it or the VIP tip, depending on the player's VIP
        // level.
        btnFastComplete.gameObject.SetActive(false);

        txtFastComplete = btnFastComplete.transform.FindChild("cost").GetComponent<UILabel>();
        txtFastCompleteTip = goPanel.transform.FindChild("txtFastCompleteTip").GetComponent<UILabel>();
        txtFastCompleteTip.gameObject.SetActive(false);

        m_goReadBook = transform.FindChild("BookInfoPanel").gameObject;
        m_scReadBook = m_goReadBook.transform.FindChild("BookScroll View").GetComponent<UIScrollView>();
        m_labelBookInfo = m_scReadBook.transform.FindChild("txtBookInfo").GetComponent<UILabel>();

        m_btnBookJump = m_goReadBook.transform.FindChild("BtnReadBook").GetComponent<ExButton>();
        m_btnBookJump.onClick.Add(new EventDelegate(OnBtnBookJumpClick));

        m_btnOpenBook = goPanel.transform.FindChild("BtnOpenBook").GetComponent<ExButton>();
        m_btnOpenBook.onClick.Add(new EventDelegate(OnBtnOpenBookClick));
        // Shown only after a successful load and only when bShowAnswerBookButton is set; the open
        // and hide buttons then swap visibility on each toggle.
        m_btnOpenBook.gameObject.SetActive(false);

        m_btnHideBook = goPanel.transform.FindChild("BtnHiddenBook").GetComponent<ExButton>();
        m_btnHideBook.onClick.Add(new EventDelegate(OnBtnHideBookClick));
        m_btnHideBook.gameObject.SetActive(false);

        m_goReadBook.gameObject.SetActive(false);

        // Both handlers ignore events whose first parameter is not this panel's id, and OnDestroy
        // removes them again.
        EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.Regist("ShowUIToScreen", OnShowUIEvent);
    }

    void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUICompleteEvent);
        EventDispatcher.GameWorld.UnRegist("ShowUIToScreen", OnShowUIEvent);
    }

    private void OnClickMaskEvent(GameObject go)
    {
        OnHiddenDone();
    }

    private void OnHiddenDone()
    {
        // Closing reports zero correct answers, unlike DestroySelf, which reports nowYesAnswer.
        // The value is set before the dispatch so the next-step listener reads it.
        CGlobalData.nowAnswerTrueTimes = 0;
        EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL);
        CUIManager.singleton.DestroyUI(gameObject);
    }

    /// <summary>
    /// 任务加速按钮点击事件
    /// </summary>
    void OnBtnFastCompleteClick()
    {
        // Only the balance is checked here. If it is enough, the quiz ends with
        // nowTaskFastComplete set; if not, the pay panel opens and the quiz stays open.
        if (CData.playerInfo.nEMoney >= CConfig.Config.nTaskQuestionFastCompleteCost)
        {
            CGlobalData.nowTaskFastComplete = true;
            EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL);
            CUIManager.singleton.DestroyUI(gameObject);
        }
        else
        {
            CUIPanelContral.ShowPayPanel();
        }
    }

    void OnBtnBookJumpClick()
    {
        // The link is opened only when the string lookup returns something non-null.
        string strUrl = CConfig.CString.GetStr("book_link");
        if (strUrl != null)
        {
            Application.OpenURL(strUrl);
        }
    }

    void OnBtnOpenBookClick()
    {
        // Shifts the question panel to the left and places the book panel to its right.
        // ResetPosition scrolls the book text back to its start each time it opens.
        goPanel.transform.localPosition = POS_MAIN_OPEN;
        m_goReadBook.SetActive(true);
        m_goReadBook.transform.localPosition = POS_BOOK_OPEN;
        m_scReadBook.ResetPosition();
        m_labelBookInfo.text = Utils.FormatString("[5fd1ff]", CConfig.CString.GetStr("book_desc"));

        m_btnOpenBook.gameObject.SetActive(false);
        m_btnHideBook.gameObject.SetActive(true);
    }

    void OnBtnHideBookClick()
    {
        goPanel.transform.localPosition = Vector3.zero;
        m_goReadBook.SetActive(false);

        m_btnOpenBook.gameObject.SetActive(true);
        m_btnHideBook.gameObject.SetActive(false);
    }

    /// <summary>
    /// UI加载完毕
    /// </summary>
    /// <param name="objs"></param>
    /// <returns></returns>
    private object OnLoadUICompleteEvent(params object[] objs)
    {
        // Parameter 0 carries the id of the UI that finished loading.
        int nType = EventDispatcher.GetParamValue<int>(0, objs);
        if (nType == CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL)
        {
            //关闭主动任务界面
            List<int> UIArray = new List<int>();
            UIArray.Add(CUIIDDefine.UI_ACTION_TASK_PANEL);
            UIArray.Add(CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL);
            // The ids of the action task panel and this panel are passed to DestroyUIByType for
            // the normal UI type.
            CUIManager.singleton.DestroyUIByType(UI_TYPE.UI_TYPE_NORMAL, UIArray);

            // Stays false if the task, its template or the matching require type is missing; the
            // panel then ends at once through DestroySelf.
            bool isNormalTask = false;
            CTaskUnitData task = CData.taskData.GetTaskByID(CGlobalData.nowSelectTaskID);
            if (task != null)
            {
                CTaskTemplateUnitConfig config = CConfig.Task.GetTaskByID(task.nTaskTemplateID);
                if (config != null)
                {
                    if (config.nRequireType == (int)EM_PS_ReqType_T.REQ_TYPE_CONTINUE_TALK_COUNT)
                    {
                        isNormalTask = true;

                        //题库类型任务 组织数据结构
                        nowQuestions = CConfig.Question.GetQuestions(config.nData3);
                        // Both counters are reset before the first UpdateDisplay so question 1
                        // shows with zero correct answers.
                        nowIndex = 0;
                        nowYesAnswer = 0;
                        UpdateDisplay();
                        if (CConfig.Config.bShowAnswerBookButton)
                        {
                            m_btnOpenBook.gameObject.SetActive(true);
                        }
                    }
                }
            }
            if (!isNormalTask)
            {
                DestroySelf();
            }
        }
        return null;
    }

    private object OnShowUIEvent(params object[] objs)
    {
        int nType = EventDispatcher.GetParamValue<int>(0, objs);
        if (nType == CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL)
        {
            // Opening this panel clears the fast-complete flag; only OnBtnFastCompleteClick sets
            // it to true.
            CGlobalData.nowTaskFastComplete = false;
        }
        return null;
    }

    private void DestroySelf()
    {
        // Reports the real count, which is 0 when the task was not a quiz task.
        CGlobalData.nowAnswerTrueTimes = nowYesAnswer;
        EventDispatcher.GameWorld.DispatchEvent("strActionTaskCheckNextStep", CUIIDDefine.UI_ACTION_TASK_QUESTION_PANEL);
        CUIManager.singleton.DestroyUI(gameObject);
    }

    private void UpdateDisplay()
    {
        if (nowIndex < nowQuestions.Count)
        {
            //顶部题目数量
            txtTotalQuestion.text = CConfig.CString.FormatStr("action_task_question_title", nowIndex + 1, nowQuestions.Count);
            txtYesCount.text = "[ffd97d]" + CConfig.CString.FormatStr("action_task_question_answer", 
                Mathf.CeilToInt(nowQuestions.Count * 0.5f), nowYesAnswer, nowQuestions.Count);

            //快速完成
            if (CData.playerInfo.nVip >= CConfig.Config.nTaskQuestionFastCompleteVIPLevel)
            {
                txtFastCompleteTip.gameObject.SetActive(false);
                btnFastComplete.gameObject.SetActive(true);
                txtFastComplete.gameObject.SetActive(true);
                txtFastComplete.text = CConfig.Config.nTaskQuestionFastCompleteCost.ToString();
            }
            else
            {
                txtFastCompleteTip.gameObject.SetActive(true);
                txtFastCompleteTip.text = CConfig.CString.FormatStr("task_vip_need_tip", CConfig.Config.nTaskQuestionFastCompleteVIPLevel);
                btnFastComplete.gameObject.SetActive(false);
            }

            CQuestionUnitConfig cfg = nowQuestions[nowIndex];
            if (cfg != null)
            {
                txtQuestionDesc.text = cfg.strQuestion;

                // An option is shown only if its text is non-empty. Its data is the 1-based option
                // number compared against nTrueIndex. ShowErrorFlag(0) clears the previous mark,
                // and isEnabled undoes the lock from the last click.
                if (cfg.strAnswer1.Length > 0)
                {
                    actCellQuestion1.gameObject.SetActive(true);
                    actCellQuestion1.isSelect = false;
                    actCellQuestion1.data = 1;
                    actCellQuestion1.isEnabled = true;
                    actCellQuestion1.ShowErrorFlag(0);
                    actCellQuestion1.label = cfg.strAnswer1;
                }
                else
                {
                    actCellQuestion1.gameObject.SetActive(false);
                }
                if (cfg.strAnswer2.Length > 0)
                {
                    actCellQuestion2.gameObject.SetActive(true);
                    actCellQuestion2.isSelect = false;
                    actCellQuestion2.data = 2;
                    actCellQuestion2.isEnabled = true;
                    actCellQuestion2.ShowErrorFlag(0);
                    actCellQuestion2.label = cfg.strAnswer2;
                }
                else
                {
                    actCellQuestion2.gameObject.SetActive(false);
                }
                if (cfg.strAnswer3.Length > 0)
                {
                    actCellQuestion3.gameObject.SetActive(true);
                    actCellQuestion3.isSelect = false;
                    actCellQuestion3.data = 3;
                    actCellQuestion3.isEnabled = true;
                    actCellQuestion3.ShowErrorFlag(0);
                    actCellQuestion3.label = cfg.strAnswer3;
                }
                else
                {
                    actCellQuestion3.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            DestroySelf();
        }
    }

    private void OnClickAnswerEvent(GameObject go)
    {
        ActionQuerstionCell answerCell = go.GetComponent<ActionQuerstionCell>();
        // The clicked cell is marked selected even when the index is already past the list.
        answerCell.isSelect = true;
        if (nowIndex < nowQuestions.Count)
        {
            CQuestionUnitConfig cfg = nowQuestions[nowIndex];
            if (cfg != null)
            {
                // All three cells are locked so no second answer can be given during the 1.5
                // second delay.
                actCellQuestion1.isEnabled = false;
                actCellQuestion2.isEnabled = false;
                actCellQuestion3.isEnabled = false;
                // Example: nTrueIndex is 2 and cell 1 is clicked. Cell 1 gets flag -1, and cell 2
                // is shown with flag 1.
                if (answerCell.data == cfg.nTrueIndex)
                {
                    //回答正确
                    nowYesAnswer++;
                    answerCell.ShowErrorFlag(1);
                }
                else
                {
                    //回答错误
                    answerCell.ShowErrorFlag(-1);

                    //找出正确的选项 高亮显示
                    if (cfg.nTrueIndex == 1)
                    {
                        actCellQuestion1.ShowErrorFlag(1);
                    }
                    else if (cfg.nTrueIndex == 2)
                    {
                        actCellQuestion2.ShowErrorFlag(1);
                    }
                    else if (cfg.nTrueIndex == 3)
                    {
                        actCellQuestion3.ShowErrorFlag(1);
                    }
                }

                // Invoke looks the method up by its string name, so renaming onAutoChange would
                // stop the quiz from advancing.
                Invoke("onAutoChange", 1.5f);
            }
        }
    }

    private void onAutoChange()
    {
        nowIndex++;
        // Shows the next question, or ends the quiz when the last one has been answered.
        UpdateDisplay();
    }
}
