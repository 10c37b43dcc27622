/*
 * Shows one attribute row: a label with the attribute name and base value, and a second label plus
 * an arrow for the change. SetData calls the guarded CreateUI itself, so it works even if it runs
 * before Awake.
 */
using UnityEngine;

public class TitleAttribTextCell : MonoBehaviour 
{
	UILabel m_labelAttribInfo;
	UILabel m_labelAttribADD;
	GameObject m_goArrow;

	
	void Awake()
	{
		CreateUI();
	}
	
	void CreateUI()
	{
		if (m_labelAttribInfo == null) 
		{
			m_labelAttribInfo = transform.FindChild("txtTitle").GetComponent<UILabel>();
			m_labelAttribInfo.text = string.Empty;
		}
		if(m_labelAttribADD == null)
		{
			m_labelAttribADD = transform.FindChild("txtADD").GetComponent<UILabel>();
			m_labelAttribADD.text = string.Empty;
		}
		if(m_goArrow == null)
		{
			m_goArrow = transform.FindChild("sprArrow").gameObject;
			m_goArrow.SetActive(false);
		}
	}
	
	/// <summary>
	/// A null attData leaves the labels as they were, which is how pooled rows are cleared. The
	/// change label shows only for a nonzero change and picks one of two color tags by its sign;
	/// the arrow also needs bShowArrow.
	/// </summary>
	public void SetData(CAttribChangeInfoData attData,string strADD = "",string strBaseColor = "",bool bShowArrow = false)
	{
		CreateUI();
		if(attData != null)
		{
			string attName 	= attData.strAttribName;
			string attDesc 	= attData.GetBaseAttribDesc();
			m_labelAttribInfo.text	= CConfig.CString.FormatStr("str_equip_attrib_desc",strBaseColor + attName,Utils.FormatString(strADD,attDesc));
			
			
			if(attData.nDataChange != 0)
			{
				string strChangeData 	= attData.GetChangeAttribDesc();
				
				m_goArrow.SetActive(bShowArrow);
				m_labelAttribADD.gameObject.SetActive(true);
				
				m_labelAttribADD.text 	= attData.nDataChange>0?Utils.FormatString("[a2ff00]",strChangeData):Utils.FormatString("[ff3131]",strChangeData);
				
			}
			else
			{
				m_goArrow.SetActive(false);
				m_labelAttribADD.gameObject.SetActive(false);
				m_labelAttribADD.text 	= string.Empty;
			}
		}
	}
}
