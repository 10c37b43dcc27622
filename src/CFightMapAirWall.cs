/********************************************************************
	created:	#DATE#
	file base:	#FILE#
	file ext:	cs
	
	purpose:	战斗动作-空气墙
*********************************************************************/
using System;
using UnityEngine;

/// <summary>
/// A barrier tied to one monster step. It builds an obstacle and a display node, then shows a light
/// effect, a static object or an animated model. It hides or plays a death animation once the last
/// enemy of its step has died.
/// </summary>
public class CFightMapAirWall : CStageAnimator
{
    public int id;
    /// <summary>
    /// Compared with the serial ID carried by each fightDataRoleDie event.
    /// </summary>
    public int monsterStep;
    /// <summary>
    /// Init checks the display sources in the order lightEffectID, objectID, visualID and uses only
    /// the first positive one.
    /// </summary>
    public int lightEffectID;
    public int objectID;
    public int visualID;
    /// <summary>
    /// These offsets are local to the wall's transform and are applied to the display node.
    /// </summary>
    public float displayPosX;
    public float displayPosY;
    public float displayPosZ;
    /// <summary>
    /// Degrees of rotation around Y for the display node.
    /// </summary>
    public int displayDirection;
    /// <summary>
    /// Uniform scale given to the loaded model or object once it has been moved under the display
    /// node.
    /// </summary>
    public float displayScale;
    /// <summary>
    /// Width scales the obstacle on X and height scales it on Z, while Y stays 1. For example,
    /// width 4 and height 0.5 give a 4 by 0.5 footprint.
    /// </summary>
    public float obstacleWidth;
    public float obstacleHeight;
    public int obstacleAngle;
    /// <summary>
    /// A value of 0 makes the wall start hidden, with both the display and the obstacle off.
    /// </summary>
    public int enterShow;
    /// <summary>
    /// A value of 0 hides the wall at once. Any other value plays the dead animation first and
    /// hides the display a second later.
    /// </summary>
    public int deadShow;

    // 展示Go
    private GameObject m_display;
    // 障碍物
    private GameObject m_mapAirWallObstacle;
    // 动画启动
    private Animator m_animator;
    private GameObject m_object;
    // 创建过
    private bool m_isCreateDisplay;

    //! 死亡事件。
    private object OnFighDataRoleDie( params object[] objs )
    {
        // The dying role's serial ID is read from the third event parameter, at index 2.
        int nDieSerialID = EventDispatcher.GetParamValue<int>( 2, objs );

        if (monsterStep == nDieSerialID)
        {
            // 判断是否要屏蔽
            if(!CFightStage.singleton.HaveStepEnemyRole(monsterStep))
            {
                // Hidden only when no enemy of this step remains, so earlier deaths in the step
                // leave the wall standing.
                Hide();
            }
        }

        // The event handler signature requires an object return, and nothing uses it here.
        return null;
    }

    /// <summary>
    /// Invoked one second after a deadShow hide. It puts the model back in the stand state so a
    /// later Show does not start on the dead pose, then turns the display off.
    /// </summary>
    private void AnimatorDeadComplete()
    {
        if (m_animator != null)
        {
            m_animator.Play(CStageDefine.ROLE_ANIMATOR_STATUS_STAND);
        }
        if(m_display != null)
        {
            m_display.SetActive(false);
        }
    }

    // 初始化 
    public void Init()
    {
        // 创建障碍物
        UnityEngine.Object objectModel = Singleton<CModelManager>.singleton.GetStageObstacleModel();

        if (objectModel != null)
        {
            // The obstacle exists only when the model manager returns a model, which is why every
            // later use of m_mapAirWallObstacle checks it for null.
            m_mapAirWallObstacle = (GameObject)Instantiate(objectModel, Vector3.zero, Quaternion.identity);
            m_mapAirWallObstacle.transform.parent = transform;
            m_mapAirWallObstacle.transform.localPosition = Vector3.zero;
            m_mapAirWallObstacle.transform.localScale = new Vector3(obstacleWidth, 1, obstacleHeight);
            m_mapAirWallObstacle.transform.localEulerAngles = new Vector3(0, obstacleAngle, 0);
            m_mapAirWallObstacle.name = "mapAirWallObstacle";
        }

        // 创建展示节点
        m_display = new GameObject();
        m_display.name = "display";
        m_display.transform.parent = transform;
        // The display node carries the offset and direction, so anything reparented under it
        // inherits both.
        m_display.transform.localPosition = new Vector3(displayPosX, displayPosY, displayPosZ);
        m_display.transform.localEulerAngles = new Vector3(0, displayDirection, 0);

        // 如果光效存在，那么使用光效
        if (lightEffectID > 0)
        {
            // 如果屏蔽，那么默认就要进行隐藏
            if (enterShow == 0)
            {
                // With a light effect and enterShow 0, nothing is loaded yet. The first Show
                // creates the effect.
                m_display.SetActive(false);
                // 障碍物进行隐藏
                if (m_mapAirWallObstacle != null)
                {
                    m_mapAirWallObstacle.SetActive(false);
                }
            }
            else
            {
                // 展示
                Show();
            }
        }
        else if (objectID > 0)
        {
            // The object and visual branches leave the display and obstacle active here. In the
            // visual path, UpdateAnimator applies enterShow.
            gameObject.AddComponent<CStageObjectModelLoader>().Create(objectID);            
        }
         else if(visualID > 0)
        {
            // This component is handed over as a CStageAnimator, the type whose UpdateAnimator
            // override below attaches a loaded model's Animator.
            gameObject.AddComponent<CStageRoleModelLoader>().Create(visualID, CModelManager.LOW_QUALITY, -1, false, true, this);
        }

    }

    // 更新动画动态
    public override void UpdateAnimator(GameObject animator, Renderer bodyRender = null, Renderer riderRender = null, bool addCreate = false)
    {
        // Reparents the model under the display node, then zeroes its local position and rotation
        // so the display node alone sets where it sits.
        if (animator != null)
        {
            // 设置动画
            m_animator = animator.GetComponent<Animator>();
            if (m_animator != null)
            {
                // 设置父节点
                if (m_display != null)
                {
                    m_animator.transform.parent = m_display.transform;
                }
                // 缩放和位置
                m_animator.transform.localScale = new Vector3(displayScale, displayScale, displayScale);
                m_animator.transform.localPosition = Vector3.zero;
                m_animator.transform.localEulerAngles = Vector3.zero;
            }
        }

        // 如果屏蔽，那么默认就要进行隐藏
        if (enterShow == 0)
        {
            // Hides both nodes when enterShow is 0, even when no Animator was found on the passed
            // object.
            if (m_display != null)
            {
                m_display.SetActive(false);
            }
            // 障碍物进行隐藏
            if (m_mapAirWallObstacle != null)
            {
                m_mapAirWallObstacle.SetActive(false);
            }
        }
    }
    // 刷新物体动态
    public void UpdateObject()
    {
        // Finds a direct child named object and moves it under the display node. It uses m_display
        // without a check, so Init must run first.
        Transform objTransform = transform.FindChild("object");

        if (objTransform != null)
        {
            m_object = objTransform.gameObject;
            m_object.transform.parent = m_display.transform;
            m_object.transform.localScale = new Vector3(displayScale, displayScale, displayScale);
            m_object.transform.localPosition = Vector3.zero;
            m_object.transform.localEulerAngles = Vector3.zero;
        }
    }

    // 展示
    public void Show()
    {
        // Cancels any pending AnimatorDeadComplete, so a death hide queued before this call cannot
        // turn the display off again afterwards.
        CancelInvoke("AnimatorDeadComplete");

        if (m_display != null)
        {
            m_display.SetActive(true);
            if (!m_isCreateDisplay)
            {
                m_isCreateDisplay = true;

                // The light effect is loaded only on the first Show. Later calls just reactivate
                // the display node.
                m_display.AddComponent<CStageLightingEffectLoader>().Create(lightEffectID, 1, 1, -1);
            }            
        }
        // 障碍物
        if (m_mapAirWallObstacle != null)
        {
            m_mapAirWallObstacle.SetActive(true);
        }
    }


    // 隐藏
    public void Hide()
    {
        // The immediate hide turns off both the display and the obstacle.
        if (deadShow == 0)
        {
            if (m_display != null)
            {
                m_display.SetActive(false);
            }
            // 障碍物
            if (m_mapAirWallObstacle != null)
            {
                m_mapAirWallObstacle.SetActive(false);
            }
        }
        else
        {
            // Without an Animator nothing plays and the display stays visible. Only the obstacle
            // is removed.
            if (m_animator != null)
            {
                m_animator.CrossFade(CStageDefine.ROLE_ANIMATOR_STATUS_DEAD, 0.1f);
                CancelInvoke("AnimatorDeadComplete");
                // Because the pending call is cancelled and restarted, repeated hides leave one
                // completion, one second after the last hide.
                Invoke("AnimatorDeadComplete", 1f);
            }

            // 障碍物
            if (m_mapAirWallObstacle != null)
            {
                m_mapAirWallObstacle.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Each wall listens for role deaths for its whole lifetime.
    /// </summary>
    private void Awake()
    {
        // 注册死亡事件
        EventDispatcher.GameWorld.Regist("fightDataRoleDie", new MyEventHandler(OnFighDataRoleDie));
    }

    private void OnDestroy()
    {
        // Removes the listener that Awake added, so destroyed walls get no further death events.
        EventDispatcher.GameWorld.UnRegist("fightDataRoleDie", new MyEventHandler(OnFighDataRoleDie));
    }
}
