/*
 * Confirmation popup for dropping a task: Show records the task id and activates the panel, OK
 * asks the task data to drop that task and hides the panel, and Cancel only hides it. Start fills
 * the money label from a config value once, on the panel's first activation.
 */
using UnityEngine;

public class ActionTaskCancelPanel : MonoBehaviour
{
    private GameObject objPanelMain;
    private UILabel uiLabelMoney;
    private ExButton btnOK;
    private ExButton btnCancel;

    /// <summary>
    /// Stays 0 until Show is called, and both Start and OnClickOK treat values of 0 or below as no
    /// task.
    /// </summary>
    private long m_saveTaskID;

    void Awake()
    {
        objPanelMain = transform.FindChild("PanelMain").gameObject;
        uiLabelMoney = objPanelMain.transform.FindChild("Money").GetComponent<UILabel>();
        btnOK = objPanelMain.transform.FindChild("btnOK").GetComponent<ExButton>();
        btnOK.onClick.Add(new EventDelegate(OnClickOK));
        btnCancel = objPanelMain.transform.FindChild("btnCancel").GetComponent<ExButton>();
        btnCancel.onClick.Add(new EventDelegate(OnClickCancel));
    }

    public void Show(long nTaskID)
    {
        m_saveTaskID = nTaskID;
        gameObject.SetActive(true);
    }

	// Use this for initialization
	void Start ()
    {
        uiLabelMoney.text = CConfig.Config.actionTaskGiveUpEpicTaskReturnEmoney.ToString();

        if (m_saveTaskID > 0)
            Show(m_saveTaskID);
	}

    void OnClickOK() 
    {
        if (m_saveTaskID > 0)
        {
            CData.taskData.DropProactiveAsk(m_saveTaskID);
            CloseUI();
        }
    }
    void OnClickCancel() 
    {
        CloseUI();
    }

    void CloseUI() 
    {
        gameObject.SetActive(false);
    }
}
