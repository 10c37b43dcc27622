/*
 * A kill-board entry that slides a pair of role icons across the HUD and steps through a small
 * state machine. The owner gets the component with Get, binds two roles with SetData, resets the
 * entry with Init to sit transparent at the left, then calls Show to tween it to the middle. The
 * owner's repeated UpdateUI calls add up Time.deltaTime, moving Show to ShowEnough and then
 * calling Hide, which tweens the entry right and fades it out; the tween's finish callback sets
 * Delete. The owner reads itemState and calls DestroyMe, because the entry never destroys itself.
 */
using UnityEngine;

public class FightHudMainPanelSubTopInfoKillBoardSubItem : MonoBehaviour
{
    public enum KillBoardItemState
    {
        None = 0,
        Init,
        Show,
        ShowEnough,

        Hide,
        Delete
    }

    /// <summary>
    /// Seconds spent in Show before ShowEnough, counted only through UpdateUI calls and not through
    /// the tween.
    /// </summary>
    private const float SHOW_ENOUGH_TIME = 0.5f;
    /// <summary>
    /// Seconds spent in ShowEnough before UpdateUI triggers Hide.
    /// </summary>
    private const float HIDE_TIME = 0.5f;

    private KillBoardItemState m_state;
    private float m_showDelay;
    private float m_hideDelay;

    private UIRoleIconObject m_roleIcon1;
    private UIRoleIconObject m_roleIcon2;
    private UILabel m_labelName1;
    private UILabel m_labelName2;

    /// <summary>
    /// Local positions: the entry starts off to the left, rests at midPos while visible and leaves
    /// to the right.
    /// </summary>
    private Vector3 leftPos = new Vector3(-500f, 0f, 0f);
    private Vector3 rightPos = new Vector3(500f, 0f, 0f);
    private Vector3 midPos = Vector3.zero;

    public static FightHudMainPanelSubTopInfoKillBoardSubItem Get(GameObject go)
    {
        FightHudMainPanelSubTopInfoKillBoardSubItem item = go.GetComponent<FightHudMainPanelSubTopInfoKillBoardSubItem>();
        if (item == null)
        {
            item = go.AddComponent<FightHudMainPanelSubTopInfoKillBoardSubItem>();
        }
        return item;
    }

    public KillBoardItemState itemState
    {
        get
        {
            return m_state;
        }
    }

    /// <summary>
    /// The owner must call this every frame, because only Show and ShowEnough advance here; the
    /// other states wait for Init, Show, Hide or the tween callback. At 60 fps, with deltaTime near
    /// 0.0167, each of the two phases lasts about 30 calls.
    /// </summary>
    public void UpdateUI()
    {
        switch (m_state)
        {
            case KillBoardItemState.None:
                break;
            case KillBoardItemState.Init:
                break;
            case KillBoardItemState.Show:
                m_showDelay += Time.deltaTime;
                if (m_showDelay >= SHOW_ENOUGH_TIME)
                {
                    m_state = KillBoardItemState.ShowEnough;
                }
                break;
            case KillBoardItemState.ShowEnough:
                m_hideDelay += Time.deltaTime;
                if (m_hideDelay >= HIDE_TIME)
                {
                    Hide();
                }
                break;
            case KillBoardItemState.Hide:
                break;
            case KillBoardItemState.Delete:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The labels are looked up under each icon's transform, so the icons must be attached first.
    /// </summary>
    private void CreateUI()
    {
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleIcon1, transform, "Role_1/UIRoleIconObject");
        Utils.AttachComponentByPath<UIRoleIconObject>(ref m_roleIcon2, transform, "Role_2/UIRoleIconObject");

        Utils.AttachComponentByPath<UILabel>(ref m_labelName1, m_roleIcon1.transform, "LabelName");
        Utils.AttachComponentByPath<UILabel>(ref m_labelName2, m_roleIcon2.transform, "LabelName");
    }

    /// <summary>
    /// The lookups run before the null check, so a null role leaves the previous icons and colours
    /// in place. The right icon is always grayed, and each name label is green for a role on the
    /// self front and red otherwise.
    /// </summary>
    public void SetData(CFightRole leftRole, CFightRole rightRole)
    {
        CreateUI();

        if (leftRole == null || rightRole == null)
        {
            return;
        }

        m_roleIcon1.roleType = leftRole.roleTypeID;
        m_roleIcon1.roleRank = leftRole.rank;

        m_roleIcon2.roleType = rightRole.roleTypeID;
        m_roleIcon2.roleRank = rightRole.rank;
        m_roleIcon2.bGrayModel = true;
        
        m_labelName1.color = leftRole.roleFront == CFightRole.ROLE_FRONT_SELF ? Color.green : Color.red;   
        m_labelName2.color = rightRole.roleFront == CFightRole.ROLE_FRONT_SELF ? Color.green : Color.red;
    }

    /// <summary>
    /// Sets the start point for Show's tweens: state Init, alpha 0 and leftPos. Alpha is reset only
    /// when a UITexture sits on this same object.
    /// </summary>
    public void Init()
    {
        m_state = KillBoardItemState.Init;

        gameObject.SetActive(true);

        UITexture background = GetComponent<UITexture>();
        if (background != null)
        {
            background.alpha = 0f;
        }

        transform.localPosition = leftPos;
    }

    /// <summary>
    /// Both tweens take 0.2s, less than SHOW_ENOUGH_TIME, so the slide-in ends before the
    /// ShowEnough countdown begins.
    /// </summary>
    public void Show()
    {
        m_state = KillBoardItemState.Show;

        TweenAlpha.Begin(gameObject, 0.2f, 1f);
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, midPos);
        tween.method = UITweener.Method.EaseIn;
    }

    public void Hide()
    {
        m_state = KillBoardItemState.Hide;

        TweenAlpha.Begin(gameObject, 0.2f, 0f);
        TweenPosition tween = TweenPosition.Begin(gameObject, 0.2f, rightPos);
        // The callbacks are cleared before adding so that a reused tween component neither keeps
        // earlier callbacks nor calls OnHideFinish twice.
        tween.onFinished.Clear();
        tween.onFinished.Add(new EventDelegate(OnHideFinish));
    }

    /// <summary>
    /// This is the only place that sets Delete, and it runs once the slide-out tween ends.
    /// </summary>
    private void OnHideFinish()
    {
        m_state = KillBoardItemState.Delete;
    }

    public void DestroyMe()
    {
        Destroy(gameObject);
    }
}
