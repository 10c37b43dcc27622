/*
 * Popup listing the three professions. It waits for the LoadUIComplete event carrying its own
 * panel ID, then fills its four cells; a click on the background mask or on the close button
 * destroys the panel through CUIManager.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleProfressTypePanel : MonoBehaviour
{
	GameObject						m_goMask = null;
	ExButton						m_btnClose = null;


	List<RoleProfressCell>			m_profrerssList = new List<RoleProfressCell>();

	// ----------------------------------------------------
	void Awake()
	{
		CreateUI();

		// Paired with the UnRegist in OnDestroy, so the handler is removed when the panel goes
		// away.
		EventDispatcher.GameWorld.Regist("LoadUIComplete", OnLoadUIComplete);
	}

	void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("LoadUIComplete", OnLoadUIComplete);
	}

	object OnLoadUIComplete(params object[] objs)
	{
		int nPanelID = EventDispatcher.GetParamValue<int>(0, objs);

		if (nPanelID == (int)PanelID.Panel_RoleProfressTypePanal)
		{
			UpdateUI();
		}

		return null;
	}

	void UpdateUI()
	{
		CreateUI();
		
		List<int> profressTypeList = new List<int>();
		profressTypeList.Add(1);
		profressTypeList.Add(2);
		profressTypeList.Add(3);

		// Cells past the type list are hidden; with four cells and three types, the fourth stays
		// hidden.
		for (int i = 0; i < m_profrerssList.Count; i++)
		{
			if (i < profressTypeList.Count)
			{
				m_profrerssList[i].gameObject.SetActive(true);
				
				m_profrerssList[i].profressType = profressTypeList[i];
				// A separator shows under every visible cell but the last: for i = 0 and 1 the
				// test (i + 1) >= 3 is false, for i = 2 it is true.
				m_profrerssList[i].showLine = ((i + 1) >= profressTypeList.Count) ? false : true;
			}
			else
			{
				m_profrerssList[i].gameObject.SetActive(false);
			}
		}
	}

	void CreateUI()
	{
		if (m_goMask == null)
		{
			m_goMask = transform.FindChild("bgMask").gameObject;
			UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
		}
		
		if (m_btnClose == null)
		{
			m_btnClose = transform.FindChild("MainPanel/BtnClose").GetComponent<ExButton>();
			m_btnClose.onClick.Add(new EventDelegate(OnBtnCloseClick));
		}

		// The four cells are found once and start hidden until UpdateUI runs.
		if (m_profrerssList.Count == 0)
		{
			for (int i = 1; i <= 4; i++)
			{
				string strIconName = "MainPanel/ProfressList/ProfressCell_" + i;
				RoleProfressCell profressCell = transform.FindChild(strIconName).GetComponent<RoleProfressCell>();
				profressCell.gameObject.SetActive(false);
				m_profrerssList.Add(profressCell);
			}
		}
	}

	void OnClickMaskEvent(GameObject go)
	{
		OnBtnCloseClick();
	}

	void OnBtnCloseClick()
	{
		//关闭界面
		CUIManager.singleton.DestroyUI(gameObject);
	}
}
