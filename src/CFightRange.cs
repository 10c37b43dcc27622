/*
 * Places a skill-range ring. Init may attach a lighting effect chosen by index. Show parents the
 * ring under a role and scales it to the range. Hide parks it far above the fight container.
 */
using UnityEngine;
using System;

//技能范围；
public class CFightRange : MonoBehaviour 
{	
    int m_index;

    private float m_range;
    private CFightRole m_role; //-人
    private Vector3 m_pos = new Vector3(0f, 0.02f, 0f); //角色位置的偏移

    public void Init(int index)
    {
        m_index = index;

        int effectID = CConfig.Config.GetFightSkillControlPoint(m_index); //施术释放法术技能的光圈
        // An effect ID of 0 or below attaches nothing.
        if (effectID > 0)
        {
            CStageLightingEffectLoader eff = gameObject.AddComponent<CStageLightingEffectLoader>();
            eff.Create(effectID, 1.0f, 1.0f, -1);
        }
    }

    //-显示范围；-关系到网格的范围显示
    public void Show(CFightRole fightRole, float range)
    {
        m_range = range;
        m_role = fightRole;
        transform.parent = m_role.transform; //-挂接关系；
        // The y scale of 0 flattens the ring, and x and z both take the range. For example, range
        // 3 gives a scale of (3, 0, 3).
        transform.localScale = new Vector3(m_range, 0, m_range); //-缩放；
        transform.localPosition = m_pos; //-位置；
        transform.localEulerAngles = Vector3.zero; //-方向；
    }

    public void Hide()
    {
        transform.parent = CFightStage.singleton.GetFightContainer().transform;
        // Moves the ring out of view instead of disabling it.
        transform.localPosition = new Vector3(0, 10000, 0);
    }

    //试图上隐藏范围显示；光圈
    public void Start () 
    {	
		Hide(); //-设置光圈的父节点；
	}

    public void Update()
    {
        if (m_role != null)
        {
            transform.localPosition = m_pos;
            transform.localEulerAngles = Vector3.zero;
        }
    }

    public int GetIndex()
    {
        return m_index;
    }

    // 结构泛化处理；销毁；
    public void DestroySelf()
    {
        UnityEngine.Object.Destroy(gameObject);
    }
}
