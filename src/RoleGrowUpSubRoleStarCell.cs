/*
 * Displays one talent node: its name from config, a lock marker with a gray font and button, and
 * an optional line sprite. CreateUI runs from Awake and at the start of each setter, so setters
 * can be used before Awake, and it looks up each child only once.
 */
using UnityEngine;

public class RoleGrowUpSubRoleStarCell : MonoBehaviour
{
    private UILabel m_labelTalentName;

    private GameObject m_goLockFlag;

    private UISprite m_sprLine;

    private ExButton m_btnStar;

    private int m_nRoleTypeID;

    private int m_nUnlockTalent;

    /// <summary>
    /// Starts true, which matches the gray, disabled button that CreateUI sets up.
    /// </summary>
    private bool m_isLocked = true;
    private void Awake()
    {
        CreateUI();
    }

    /// <summary>
    /// Stored only; nothing else in this class reads it.
    /// </summary>
    public int roleTypeID
    {
        get { return m_nRoleTypeID; }

        set { m_nRoleTypeID = value; }
    }

    public int nTalentID
    {
        get { return m_nUnlockTalent; }

        set
        {
            m_nUnlockTalent = value;
            this.CreateUI();

            // An ID with no config entry hides the label and clears its text.
            var talent = CConfig.RoleTalent.GetConfigByID(m_nUnlockTalent);
            if (null != talent)
            {
                m_labelTalentName.gameObject.SetActive(true);
                m_labelTalentName.text = talent.strName;
            }
            else
            {
                m_labelTalentName.gameObject.SetActive(false);
                m_labelTalentName.text = string.Empty;
            }
        }
    }

    public bool locked
    {
        get { return m_isLocked; }

        set
        {
            // CreateUI runs first so the label and lock marker exist before they are changed.
            this.CreateUI();
            m_isLocked = value;
            if (null != m_btnStar)
            {
                m_btnStar.isGrayModel = value;
            }
            m_goLockFlag.SetActive(value);
            // Locked talents get the gray font color and unlocked ones the normal font color.
            m_labelTalentName.color = value ? CommonDefine.COL_FONT_GRAY : CommonDefine.COL_FONT_NORMAL;
        }
    }

    public bool showLine
    {
        set
        {
            this.CreateUI();
            if (null != m_sprLine)
            {
                // White when the line is shown, black otherwise, which matches the black that
                // CreateUI sets at the start.
                m_sprLine.color = value ? Color.white : Color.black;
            }
        }
    }

    private void CreateUI()
    {
        if (m_labelTalentName == null)
        {
            m_labelTalentName = this.transform.FindChild("txtTalent").GetComponent<UILabel>();
            m_labelTalentName.text = string.Empty;
            m_labelTalentName.gameObject.SetActive(false);
        }

        if (m_goLockFlag == null)
        {
            m_goLockFlag = this.transform.FindChild("txtTalent/sprLocked").gameObject;
        }

        if (m_sprLine == null)
        {
            // sprLine is optional; when it is missing, m_sprLine stays null, and both showLine and
            // the button setup check for that.
            var trans = this.transform.FindChild("sprLine");
            if (null != trans)
            {
                m_sprLine = trans.GetComponent<UISprite>();
                m_sprLine.color = Color.black;
            }
        }

        if (m_btnStar == null)
        {
            m_btnStar = this.GetComponent<ExButton>();
            if (null != m_btnStar)
            {
                m_btnStar.onClick.Add(new EventDelegate(OnBtnStarClick));
                if (null != m_sprLine)
                {
                    m_btnStar.SetNotIncludeSprite("sprLine");
                }

                // The button starts gray and disabled; the locked setter later changes only its
                // gray state.
                m_btnStar.isGrayModel = true;
                m_btnStar.isEnabled = false;
            }
        }
    }

    private void OnBtnStarClick()
    {
    }
}
