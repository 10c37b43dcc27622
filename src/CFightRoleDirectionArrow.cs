/*
 * Every frame, points an arrow from the control role toward a target found through the stage's
 * auto-fight search. It is shown only while that target has life left and the stage is not
 * fighting; otherwise it is moved far below.
 */
using UnityEngine;

public class CFightRoleDirectionArrow : MonoBehaviour 
{
    private CFightRole m_targetRole;  //-方向标记；

    /// <summary>
    /// Searches only while no target is cached. Once found, the same target is kept, so Show's life
    /// check is what hides the arrow after it dies.
    /// </summary>
    private void SaveTargetRoleID() //方向标记；
    {
        //每次检查，確認目標角色正確性 --因死亡不可使用缓存的目标角色，需重新搜索
        if (CFightRole.controlRole != null && m_targetRole == null) 
        {
            m_targetRole = CFightStage.singleton.GetRoleInAutoFight(CFightRole.controlRole.roleID, CFightRole.controlRole.transform.position, CFightRole.controlRole.GetEnemyRoleFront());//先查找目標
        }
    }


    public void Start()
    {
        Show();//屏蔽闪烁的影响
    }

    public void Show() //显示方向三角形的显示
    {
        SaveTargetRoleID(); //使用攻击场景势力判定目标

        if (m_targetRole != null && m_targetRole.life>0 && CFightRole.controlRole != null && !CFightStage.singleton.isFighting)
        {
            transform.LookAt(m_targetRole.transform);
            transform.parent = CFightRole.controlRole.transform;
            transform.localPosition = Vector3.zero;
            // The LookAt happens before reparenting. Afterwards only the yaw is kept, so the arrow
            // stays level.
            transform.localEulerAngles = new Vector3(0, transform.localEulerAngles.y, 0);//-关键用户只修改y轴；
        }
        else //-屏蔽显示；
        {
            transform.localPosition = new Vector3(0, -10000f, 0);
        }
    }

    public void Update()
    {
        Show();
    }
}
