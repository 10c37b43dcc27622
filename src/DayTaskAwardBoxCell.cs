/*
 * Drives one reward-box cell. Awake caches the child widgets and hides the marker and effect
 * objects. SetAward stores the reward config, shows its data1 value and hooks the drag button's
 * press, release and click callbacks, and SetStatus restyles the cell for the status it receives.
 * Pressing the box opens a tips panel for the stored config and releasing dispatches an event to
 * hide it; a click requests the reward through CData.taskData with data0, but only while the
 * stored status is 2. SetAward must run before SetStatus, because SetStatus reads data1 from the
 * stored config.
 */
using UnityEngine;

public class DayTaskAwardBoxCell : MonoBehaviour
{
    private UISprite sprBox;
    private UILabel txtScore;
    private GameObject goGetAward;
    private GameObject goEffect;

    private ExDragButton dragButton = null;
    private ExButton btnArrow = null;

    private CAwardUnitConfig saveConfig = null;
    /// <summary>
    /// Last status passed to SetStatus. OnClickEvent compares it with 2, so a cell that never
    /// received a status (still 1) ignores clicks.
    /// </summary>
    private int nowStatus = 1;

    private void Awake()
    {
        sprBox = GetComponent<UISprite>();
        txtScore = transform.FindChild("txtScore").GetComponent<UILabel>();
        dragButton = GetComponent<ExDragButton>();
        btnArrow = transform.FindChild("Arrow").GetComponent<ExButton>();

        goGetAward = transform.FindChild("sprGetAward").gameObject;
        goGetAward.SetActive(false);

        goEffect = transform.FindChild("UI_BaoXiang_2").gameObject;
        goEffect.SetActive(false);

        NGUITools.RegisterUIEffect(goEffect);
    }

    public void SetAward(CAwardUnitConfig awConfig)
    {
        saveConfig = awConfig;
        if(saveConfig != null)
        {
            txtScore.text = saveConfig.data1.ToString();
            if (dragButton != null)
            {
                // Callbacks are wired only when a non-null config arrives, so passing null leaves
                // whatever handlers were set before.
                dragButton.onPressEvent = OnPressEvent;
                dragButton.onReleaseEvent = OnReleaseEvent;
                dragButton.onClickEvent = OnClickEvent;
            }
        }
    }

    public CAwardUnitConfig GetConfig()
    {
        return saveConfig;
    }

    public void SetStatus(int nStatus)
    {
        nowStatus = nStatus;
        if(nStatus == 2)
        {
            if(dragButton != null)
            {
                btnArrow.isGrayModel = false;
                dragButton.isGrayModel = false;
                dragButton.showTips = false;
            }
            // The bracketed hex prefix is an NGUI color tag on the score label. Statuses 2 and 3
            // each use their own tag; any other status shows the plain value with the label's
            // default color.
            txtScore.text = "[ffd97d]" + saveConfig.data1.ToString();
            sprBox.color = Color.white;

            goGetAward.SetActive(false);
            goEffect.SetActive(true);
        }
        else if(nStatus == 3)
        {
            if (dragButton != null)
            {
                btnArrow.isGrayModel = false;
                dragButton.isGrayModel = false;
                dragButton.showTips = true;
            }
            txtScore.text = "[747474]" + saveConfig.data1.ToString();
            sprBox.color = Color.white;

            goGetAward.SetActive(true);
            goEffect.SetActive(false);
        }
        else
        {
            if (dragButton != null)
            {
                btnArrow.isGrayModel = true;
                dragButton.isGrayModel = true;
                dragButton.showTips = true;
            }
            txtScore.text = saveConfig.data1.ToString();
            sprBox.color = Color.black;

            goGetAward.SetActive(false);
            goEffect.SetActive(false);
        }
    }

    private void OnPressEvent()
    {
        if(saveConfig != null)
            CUIPanelContral.ShowBoxAwardTipsPanel(saveConfig, string.Empty);
    }

    private void OnReleaseEvent()
    {
        if (saveConfig != null)
            EventDispatcher.GameWorld.DispatchEvent("strHiddenBoxAwardTips");
    }

    private void OnClickEvent()
    {
        if(nowStatus == 2 && saveConfig != null)
        {
            CData.taskData.GetTaskIntergarl(saveConfig.data0);
        }
    }
}
