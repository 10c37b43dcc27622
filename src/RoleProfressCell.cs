/*
 * Displays one profession entry: an icon, a localized name and description, and an optional
 * separator line. Setting profressType stores the index and redraws, and CreateUI is called lazily
 * from Awake, UpdateDisplay and showLine, so either setter works before Awake.
 */
using UnityEngine;

public class RoleProfressCell : MonoBehaviour
{
	UISprite					m_sprProfressType = null;
	UILabel						m_labelProfressName = null;
	UILabel						m_labelProfressDesc = null;
	GameObject					m_goBGLine = null;


	/// <summary>
	/// Profession index shown by the cell; 0 until profressType is set.
	/// </summary>
	int							m_saveProfressIndex = 0;

	// --------------------------------------------------------
	void Awake()
	{
		CreateUI();
	}

	public int profressType
	{
		set
		{
			m_saveProfressIndex = value;
			UpdateDisplay();
		}
	}

	public bool showLine
	{
		set
		{
			CreateUI();
			m_goBGLine.SetActive(value);
		}
	}

	void UpdateDisplay()
	{
		CreateUI();
		m_sprProfressType.spriteName = CStringUtils.GetRoleProfressTypeIcon(m_saveProfressIndex);

		// Only indices 1, 2 and 3 have text; any other value updates the icon but leaves the
		// labels as they were.
		if (m_saveProfressIndex == 1)
		{
			m_labelProfressName.text = CConfig.CString.GetStr("role_profress_type_warrior");
			m_labelProfressDesc.text = CConfig.CString.GetStr("role_profress_type_warrior_desc");
		}
		else if (m_saveProfressIndex == 2)
		{
			m_labelProfressName.text = CConfig.CString.GetStr("role_profress_type_magician");
			m_labelProfressDesc.text = CConfig.CString.GetStr("role_profress_type_magician_desc");
		}
		else if (m_saveProfressIndex == 3)
		{
			m_labelProfressName.text = CConfig.CString.GetStr("role_profress_type_doctor");
			m_labelProfressDesc.text = CConfig.CString.GetStr("role_profress_type_doctor_desc");
		}
	}

	/// <summary>
	/// Defaults (placeholder icon, empty labels, hidden line) are applied only on the first lookup
	/// of each child, so later calls never reset what UpdateDisplay wrote.
	/// </summary>
	void CreateUI()
	{
		if (m_sprProfressType == null)
		{
			m_sprProfressType = transform.FindChild("sprIcon").GetComponent<UISprite>();
			m_sprProfressType.spriteName = "pIcon0";
		}
		
		if (m_labelProfressName == null)
		{
			m_labelProfressName = transform.FindChild("txtProfressType").GetComponent<UILabel>();
			m_labelProfressName.text = string.Empty;
		}
		
		if (m_labelProfressDesc == null)
		{
			m_labelProfressDesc = transform.FindChild("txtProfressDesc").GetComponent<UILabel>();
			m_labelProfressDesc.text = string.Empty;
		}

		if (m_goBGLine == null)
		{
			m_goBGLine = transform.FindChild("sprLine").gameObject;
			m_goBGLine.SetActive(false);
		}
	}
}
