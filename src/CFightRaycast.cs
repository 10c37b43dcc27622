/*
 * Periodically hides objects that lie along this object's forward line and shows again whatever it
 * hid on the previous pass. Update throttles calls to Raycast. Raycast first restores the last
 * pass through ResetLast, then casts a ray and deactivates the parent of every qualifying renderer
 * it hits. m_lastSetList is the state carried between passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CFightRaycast : MonoBehaviour
{
    #region Field
    //上次捕捉信息
    List<CFightRaycastUnit> m_lastSetList = new List<CFightRaycastUnit>();
    //上次更新时间
    float m_lastUpdateTime = 0f;
    //透明shader
    Shader transparentShader = Shader.Find("Transparent/Diffuse");
    //透明颜色
    Color transparentColor = new Color(1f, 1f, 1f, 1f);
    #endregion

    #region Function
    //重置上次射线设置数据
    void ResetLast()
    {
        //恢复上次射线碰撞数据
        for (int i = 0; i < m_lastSetList.Count; i++)
        {
            // A hidden object may have been destroyed since the last pass; Unity's overloaded null
            // check skips it.
            if (m_lastSetList[i].obj != null)
            {
                m_lastSetList[i].obj.SetActive(true);
            }
        }
        if (m_lastSetList.Count > 0)
        {
            m_lastSetList.Clear();
        }
    }

    //进行碰撞 
    public void Raycast()
    {
        ResetLast();
        //主角碰撞
        if (CFightRole.controlRole != null)
        {
            // Starting ten units behind this transform lets the 100-unit ray also catch objects
            // sitting just behind it.
            Vector3 pos = transform.position - transform.forward * 10;
            //当前碰撞角色对象集合
            RaycastHit[] rayCastHits = Physics.RaycastAll(pos, transform.forward, 100.0f);
            for (int i = 0; i < rayCastHits.Length; i++)
            {
                Transform t = rayCastHits[i].collider.gameObject.transform;
                //角色需要有renderer，装饰性物体（地面，外层）排除
                Renderer r = rayCastHits[i].collider.renderer;
                // Only colliders that have a renderer and a parent count, and the ground and
                // outside colliders named in CSocialCamera are excluded, so those are never
                // hidden.
                if (r != null
                    && rayCastHits[i].collider.gameObject.name != CSocialCamera.CAMERA_RAY_CAST_HIT_GROUND 
                    && rayCastHits[i].collider.gameObject.name != CSocialCamera.CAMERA_RAY_CAST_HIT_OUTSIDE
                    && t.parent != null)
                {
                    CFightRaycastUnit unit = new CFightRaycastUnit();
                    // The parent, not the collider's own object, is deactivated, so the whole
                    // parent hierarchy disappears.
                    unit.obj = t.parent.gameObject;
                    unit.renderer = r;
                    //record now
                    unit.shader = unit.renderer.material.shader;
                    unit.color = unit.renderer.material.color;
                    m_lastSetList.Add(unit);
                    //挡在身后影响视野的角色进行隐藏
                    unit.obj.SetActive(false);
                }
            }
        }
    }

    public void Update()
    {
        // Raycast runs only after more than HALF_SECOND_UPDATE_LIMIT_TIME seconds since the last
        // run, not every frame.
        if (Time.time - m_lastUpdateTime > CStageDefine.HALF_SECOND_UPDATE_LIMIT_TIME)
        {
            m_lastUpdateTime = Time.time;
            Raycast();
        }
    }
    #endregion
}
