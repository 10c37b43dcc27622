/*
 * Shows the icon and name of a function-open config and opens its description panel on click.
 * SetData stores the ID and ClearDisplay sets it to 0, and both redraw through UpdateDisplay. When
 * no config exists for the stored ID, UpdateDisplay blanks the icon and the name.
 */
using UnityEngine;

public class TitleFunOpenImage : MonoBehaviour 
{
	UITexture m_imgFunOpenIcon;
	UILabel m_labelFunOpenName;
	ExButton m_btnTips;
	
	int m_saveFunOpenID = 0;
	
	bool m_bCreateUI = false;
	
	void Awake()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
	}
	
	public void SetData(int nFunOpenID)
	{
		m_saveFunOpenID = nFunOpenID;
		
		UpdateDisplay();
	}
	
	public void ClearDisplay()
	{
		m_saveFunOpenID = 0;
		
		UpdateDisplay();
	}
	
	void UpdateDisplay()
	{
		if(!m_bCreateUI)
		{
			CreateUI();
		}
		
		CFunOpenUnitConfig funCfg = CConfig.FunOpen.GetFunOpenConfigUnit(m_saveFunOpenID);
		if(funCfg != null)
		{
			CResManager.singleton.LoadFuncIconRes(m_imgFunOpenIcon,funCfg.nIcon,string.Empty,true,false);
			m_labelFunOpenName.text = funCfg.strFunName;
		}
		else
		{
			m_imgFunOpenIcon.mainTexture = null;
			m_labelFunOpenName.text = string.Empty;
		}
	}
	
	
	void CreateUI()
	{
		m_bCreateUI = true;
		
		// The icon texture is looked up with a null path, and an ExButton is added to its object
		// if it has none before the click handler is attached.
		Utils.AttachComponentByPath<UITexture>(ref m_imgFunOpenIcon,transform,null,false,true);
		Utils.AttachComponentByPath<UILabel>(ref m_labelFunOpenName,transform,"txtLabel",false,true);
		
		m_imgFunOpenIcon.mainTexture = null;
		m_labelFunOpenName.text = string.Empty;
		
		m_btnTips = m_imgFunOpenIcon.GetComponent<ExButton>();
		if(m_btnTips == null)
		{
			m_btnTips = m_imgFunOpenIcon.gameObject.AddComponent<ExButton>();
		}
		
		Utils.UIOnClick(m_imgFunOpenIcon.gameObject,OnClickFunDescEvent);
	}
	
	void OnClickFunDescEvent(GameObject go)
	{
		// The config is looked up again at click time, so the panel opens only if the currently
		// stored ID has a config.
		CFunOpenUnitConfig funCfg = CConfig.FunOpen.GetFunOpenConfigUnit(m_saveFunOpenID);
		if(funCfg != null)
		{
			CUIPanelContral.ShowFunOpenDescPanel(m_saveFunOpenID);
		}
	}
}
