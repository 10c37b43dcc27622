/*
 * Represents one monster marker on the world-monster map. Setting data stores a monster ID and
 * refreshes the marker from the monster data, and basePos keeps the raw world coordinates that the
 * map panel converts to a screen position each frame. CreateUI looks up the marker's own sprite, a
 * battle-flag child and an optional button. Both Awake and the data setter run it if it hasn't run
 * yet.
 */
using UnityEngine;

public class WorldMonsterMapSubMonsterFlag : MonoBehaviour
{
    //图标
    private UISprite m_sprIcon;
    //战斗标识
    private GameObject m_goBattleFlag;
    private ExButton m_exButton;
    //怪物ID
    private int m_saveMonsterID = 0;

    private bool m_bCreateUI = false;

    private float m_nBasePosX = 0;
    private float m_nBasePosY = 0;

    #region 函数
    //------------------------------------------------
    //函数
    //------------------------------------------------
    void Awake()
    {
        if (!m_bCreateUI)
        {
            CreateUI();
        }
    }

    /// <summary>
    /// The setter may run before Awake, so it builds the UI first; each assignment refreshes the
    /// marker immediately.
    /// </summary>
    public int data
    {
        set
        {
            if (!m_bCreateUI)
            {
                CreateUI();
            }
            m_saveMonsterID = value;
            UpdateState();
        }

        get
        {
            return m_saveMonsterID;
        }
    }

    /// <summary>
    /// Raw world coordinates, not screen positions; the panel passes them to GetPos every frame.
    /// </summary>
    public Vector2 basePos
    {
        get
        {
            return new Vector2(m_nBasePosX, m_nBasePosY);
        }

        set
        {
            m_nBasePosX = value.x;
            m_nBasePosY = value.y;
        }
    }

    /// <summary>
    /// Found monster: shows the icon with the sprite named "s" plus its class (class 3 gives "s3"),
    /// shows the battle flag only while the monster is in battle, and enables the button. Missing
    /// monster: hides the icon and flag and disables the button.
    /// </summary>
    public void UpdateState()
    {
        CWorldMonsterUnitData data = CData.worldMonster.GetMonsterByID(m_saveMonsterID);
        if (data != null)
        {
            m_sprIcon.gameObject.SetActive(true);

            this.m_sprIcon.spriteName = ("s" + data.nClassifyType);
            this.m_goBattleFlag.SetActive(data.isInBattle);

            if (m_exButton != null)
            {
                m_exButton.isEnabled = true;
            }
        }
        else
        {
            m_sprIcon.gameObject.SetActive(false);
            this.m_goBattleFlag.SetActive(false);

            if (m_exButton != null)
            {
                m_exButton.isEnabled = false;
            }
        }
    }
    #endregion

    /// <summary>
    /// 打开当前页面
    /// </summary>
    void CreateUI()
    {
        m_bCreateUI = true;
        if (m_sprIcon == null)
        {
            // The icon sprite is on this object itself and starts as "s1".
            this.m_sprIcon = GetComponent<UISprite>();
            m_sprIcon.spriteName = "s1";
        }

        if (this.m_goBattleFlag == null)
        {
            m_goBattleFlag = transform.FindChild("sprFlag").gameObject;
            m_goBattleFlag.SetActive(false);
        }

        if (this.m_exButton == null)
        {
            // The button may be absent; UpdateState checks it for null before use.
            m_exButton = GetComponent<ExButton>();
        }
    }
}
