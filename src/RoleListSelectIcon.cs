/*
 * A slot in a role list that shows a role portrait through the UIRoleIconObject on the same
 * object, shows an "add" marker when its ID or type has no matching data, and forwards clicks to a
 * handler set by the caller. It also drags a role from one slot to another. OnPress on a slot
 * holding a role copies that role into the assigned drag icon, places the icon over the slot,
 * stores the slot index in CGlobalData.nowDragRoleIndex and builds a drag plane. OnDrag moves the
 * icon along that plane. OnDrop on the slot under the release hides the icon and dispatches
 * "strDragRoleIcon" with the source and target indices.
 */
using UnityEngine;

public class RoleListSelectIcon : MonoBehaviour
{
    #region 变量

    // 角色头像
    private UIRoleIconObject m_roleFace;
    // "添加"图片
    private GameObject m_goADDFlag;
    // 拖拽时的角色头像
    private UIRoleIconObject m_roleDrag;
    // "序号"
    private int m_nIndex;
    // 点击事件
    private GameObjectDelegateEventHandler m_funClick;

    /// <summary>
    /// 触摸ID
    /// </summary>
    private int mTouchID;

    /// <summary>
    /// Whether OnDrag has already been called for this drag action.
    /// </summary>

    private bool mStarted;
    /// <summary>
    /// Whether the target is being pressed.
    /// </summary>
    private bool mPressed;

    /// <summary>
    /// Current drag plane definition.
    /// </summary>
    private Plane mPlane;

    /// <summary>
    /// Position at the moment of the mouse/touch click.
    /// </summary>
    private Vector3 mLastPos;

    /// <summary>
    /// Current new position.
    /// </summary>
    private Vector3 mNowPos;

    /// <summary>
    /// Target object that would be dragged.
    /// </summary>
    private Transform target;

    #endregion

    void Awake()
    {
        CreateUI();
    }

    // 创建UI
    void CreateUI()
    {
        // Each lookup runs only while its field is null, so the roleID and roleType setters can
        // call this repeatedly and still work if they run before Awake.
        if (m_roleFace == null)
        {
            m_roleFace = this.GetComponent<UIRoleIconObject>();
            if (m_roleFace != null)
            {
                // The click listener is attached only when the portrait component exists.
                UIEventListener.Get(this.gameObject).onClick = OnClickIcon;
            }
        }
        if (m_goADDFlag == null)
        {
            // The object must have a child named "flagAdd"; the marker starts hidden until a
            // setter decides.
            m_goADDFlag = this.transform.FindChild("flagAdd").gameObject;
            m_goADDFlag.SetActive(false);
        }
    }

    // 点击
    void OnClickIcon(GameObject go)
    {
        if (m_funClick != null)
        {
            m_funClick(go);
        }
    }

    #region Public

    // 拖拽时的角色icon
    public UIRoleIconObject dragObject
    {
        get
        {
            return m_roleDrag;
        }
        set
        {
            m_roleDrag = value;
        }
    }

    public int index
    {
        get
        {
            return m_nIndex;
        }
        set
        {
            m_nIndex = value;
        }
    }

    // 角色ID
    public long roleID
    {
        get
        {
            return m_roleFace.roleID;
        }
        set
        {
            CreateUI();
            // A known role fills in type, ID and rank and hides the add marker. An unknown ID is
            // still stored, with rank 0 and the add marker shown, and roleType keeps its old
            // value.
            CRoleUnitData roleData = CData.role.GetRoleByID(value);
            if (roleData != null)
            {
                m_roleFace.roleType = roleData.nTypeID;
                m_roleFace.roleID = value;
                m_roleFace.roleRank = roleData.nRank;
                m_goADDFlag.SetActive(false);
            }
            else
            {
                m_roleFace.roleID = value;
                m_roleFace.roleRank = 0;
                m_goADDFlag.SetActive(true);
            }
        }
    }

    // 伙伴类型
    public int roleType
    {
        get
        {
            return m_roleFace.roleType;
        }

        set
        {
            CreateUI();
            // The type is stored whether or not a config exists; only the add marker's visibility
            // depends on the lookup.
            CRoleTypeUnitConfig pRoleTypeData = CConfig.RoleType.GetRoleTypeByID(value);
            if (pRoleTypeData != null)
            {
                m_roleFace.roleType = value;
                m_goADDFlag.SetActive(false);
            }
            else
            {
                m_roleFace.roleType = value;
                m_goADDFlag.SetActive(true);
            }
        }
    }

    // 得到 角色类型
    public int GetRoleType()
    {
        int nRoleType = 0;
        // Maps the portrait's type ID to the RoleType category in its config, returning 0 when no
        // config exists.
        CRoleTypeUnitConfig pRoleTypeData = CConfig.RoleType.GetRoleTypeByID(m_roleFace.roleType);
        if (pRoleTypeData != null)
        {
            nRoleType = pRoleTypeData.RoleType;
        }
        return nRoleType;
    }

    // 点击事件
    public void SetClickFunc(GameObjectDelegateEventHandler funClick)
    {
        m_funClick = funClick;
    }

    #endregion

    #region 下方为 UIDragDropItem 中的方法
    void Start() {  target = transform; }

    void OnPress(bool pressed)
    {
        if (m_roleFace != null)
        {
            long nRoleID = m_roleFace.roleID;
            // A drag starts only when the component is enabled, a drag icon has been assigned and
            // the slot holds a role ID above 0.
            if (enabled && m_roleDrag != null && nRoleID > 0)
            {
                if (pressed)
                {
                    // Guards against a second press event restarting a drag that is already under
                    // way.
                    if (!mPressed)
                    {
                        mTouchID = UICamera.currentTouchID;

                        // 当前即时坐标
                        mNowPos = this.transform.localPosition;

                        target = m_roleDrag.transform;
                        // OnDrop on the receiving slot reads this global to learn which slot the
                        // drag came from.
                        CGlobalData.nowDragRoleIndex = this.index;

                        CRoleUnitData roleData = CData.role.GetRoleByID(nRoleID);
                        if (roleData != null)
                        {
                            m_roleDrag.roleType = roleData.nTypeID;
                            m_roleDrag.roleID = roleData.nID;
                        }

                        Vector3 roleDragPos = this.transform.localPosition;
                        // The drag icon takes the slot's local position plus a fixed shift, so it
                        // must share the slot's parent space for the shift to line up.
                        m_roleDrag.transform.localPosition = new Vector3(roleDragPos.x - 4, roleDragPos.y + 13, roleDragPos.z);

                        mPressed = true;
                        mStarted = false;
                        // The target is now the drag icon, so this snaps the icon's new position
                        // to whole units.
                        CancelMovement();

                        Transform trans = UICamera.currentCamera.transform;
                        // The plane faces the UI camera and passes through the touched world
                        // point; OnDrag raycasts the touch onto it.
                        mPlane = new Plane(trans.rotation * Vector3.back, UICamera.lastWorldPosition);
                    }
                }
                else
                {
                    mPressed = false;
                    // Release hides the icon. mStarted is left as is, because the next press
                    // resets it.
                    m_roleDrag.gameObject.SetActive(false);
                }
            }
            else if (pressed)
            {
                // Pressing a slot that cannot drag clears the global to 0, and OnDrop ignores 0.
                // Slot indices must therefore be above 0 for a drop to be dispatched.
                CGlobalData.nowDragRoleIndex = 0;
            }
        }
    }

    /// <summary>
    /// 拖拽角色头像位置变化
    /// </summary>
    void OnDrag(Vector2 delta)
    {
        if (mTouchID == UICamera.currentTouchID &&
            enabled && NGUITools.GetActive(gameObject))
        {
            if (m_roleDrag != null)
            {
                // The icon appears on the first drag rather than on press, so a plain tap never
                // shows it.
                if (!m_roleDrag.gameObject.activeSelf)
                {
                    m_roleDrag.gameObject.SetActive(true);
                }
            }


            // NGUI then decides from how far the touch moved whether the release still counts as a
            // click.
            UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

            Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
            float dist = 0f;

            if (mPressed && target != null && mPlane.Raycast(ray, out dist))
            {
                Vector3 currentPos = ray.GetPoint(dist);
                Vector3 offset = currentPos - mLastPos;
                mLastPos = currentPos;

                // Example: press, then a first drag hits point P. mLastPos becomes P and the move
                // is 0. A later hit at P+(5,0,0) moves the target by (5,0,0).
                if (!mStarted)
                {
                    mStarted = true;
                    offset = Vector3.zero;
                }

                target.position += offset;
            }
        }
    }

    void OnDrop(GameObject dragObject)
    {
        // Runs on the slot under the release. A source index of 0 means no drag is active, so
        // nothing is sent.
        if (m_roleDrag != null && CGlobalData.nowDragRoleIndex > 0)
        {
            m_roleDrag.gameObject.SetActive(false);

            // 拖拽替换角色
            EventDispatcher.GameWorld.DispatchEvent("strDragRoleIcon", CGlobalData.nowDragRoleIndex, m_nIndex);
        }
    }

    /// <summary>
    /// 取消移动
    /// </summary>
    void CancelMovement()
    {
        if (target != null)
        {
            // 原来坐标
            Vector3 tagPos = target.transform.localPosition;
            // Rounds each local coordinate to the nearest integer, e.g. (10.6, -3.2, 0) becomes
            // (11, -3, 0).
            tagPos.x = Mathf.RoundToInt(tagPos.x);
            tagPos.y = Mathf.RoundToInt(tagPos.y);
            tagPos.z = Mathf.RoundToInt(tagPos.z);
            target.transform.localPosition = tagPos;
        }
    }
    #endregion
}
