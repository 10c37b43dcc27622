/*
 * Keeps a single label with the current task object's name floating above that object; Start and
 * UpdateTip fill the text, and LateUpdate moves the label.
 */
using UnityEngine;

public class MainHUDMainPanelSubTipTask : MonoBehaviour
{
    UILabel uiLabelName;

    void Awake()
    {
        uiLabelName = transform.FindChild("Name").GetComponent<UILabel>();
    }

    void Start()
    {
        UpdateTip();
    }

    void LateUpdate()
    {
        CSocialTaskObject uiSocialTask = CSocialStage.singleton.GetTaskObject();
        if (null != uiSocialTask)
        {
            Vector3 taskPos = uiSocialTask.transform.position;
            // Uses the same projection as the role plates; without a task object, the label stays
            // where it last was.
            taskPos.y += 0.75f;

            Vector3 screenPos = Camera.main.WorldToScreenPoint(taskPos);
            Vector3 uiWorldPos = UICamera.mainCamera.ScreenToWorldPoint(screenPos);
            transform.position = uiWorldPos;
        }
    }

    public void UpdateTip()
    {
        CSocialTaskObject uiSocialTask = CSocialStage.singleton.GetTaskObject();
        if (null == uiSocialTask)
        {
            return;
        }

        if (uiLabelName != null)
        {
            uiLabelName.text = uiSocialTask.objectName;
        }
    }
}
