/*
 * Drives one face cell of the outfit carousel. Awake caches its texture, and SetData loads the
 * face image for a config and tweens the cell to one of three local slot positions. Slot 0 is the
 * centre, drawn larger and fully opaque; slots 1 and 2 sit to the left and right, smaller and half
 * transparent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 皮肤信息行
/// </summary>
public class SkinInfoCell : MonoBehaviour
{
	#region 成员变量
	private UITexture m_iconRoleFace;		// 武将头像
	private int m_posIdx;
	private GameObject m_go;
	private Transform m_tr;
	/// <summary>
	/// Indexed by slot, so only 0, 1 and 2 are valid slot values.
	/// </summary>
	private readonly List<Vector3> m_skinPosList = new List<Vector3>()
	{
		Vector3.zero, new Vector3(-93.6f, 38.0f), new Vector3(93.6f, 38.0f)
	};
	#endregion

	#region 成员方法
	private void Awake()
	{
		m_go = gameObject;
		m_tr = transform;
		m_iconRoleFace = m_tr.Find("roleFace").GetComponent<UITexture>();
	}

	/// <summary>
	/// 附加武将皮肤数据
	/// </summary>
	/// <param name="posIdx">位置索引</param>
	/// <param name="config">武将皮肤数据</param>
	public void SetData(int posIdx, CRoleSkinUnitConfig config)
	{
		// A null config leaves the cell's slot, image and position unchanged.
		if (config == null)
		{
			return;
		}
		m_posIdx = posIdx;
		CResManager.singleton.LoadRoleFaceListUIRes(m_iconRoleFace, config.nRoleImge);
		var paramsTable = new Hashtable
		{
			{"islocal", true},
			{"time", 0.3f},
			{"position", m_skinPosList[m_posIdx]}
		};
		// The move takes 0.3 seconds in local space, while the scale and alpha below change at
		// once.
		iTween.MoveTo(m_go, paramsTable);
		var scale = m_posIdx == 0 ? 0.7f : 0.5f;
		m_iconRoleFace.alpha = m_posIdx == 0 ? 1f : 0.5f;
		m_tr.localScale = scale*Vector3.one;
	}

	/// <summary>
	/// 更新特效
	/// </summary>
	/// <param name="bShow">是否显示</param>
	public void UpdateEffect(bool bShow)
	{
	}
	#endregion
}
