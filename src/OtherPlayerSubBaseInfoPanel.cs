/*
 * Shows a role's force value and experience progress and owns the button that opens or closes the
 * detail attribute panel. Widgets are looked up lazily, so UpdateDisplay also works if it runs
 * before Awake. A click dispatches otherPanelSetDetailsPanelVisible, which OtherPlayerInfoPanel
 * answers by calling SetDisplay.
 */
using UnityEngine;

public class OtherPlayerSubBaseInfoPanel : MonoBehaviour
{
	// 角色经验
	UIShadeProgressBar	m_sliderRoleExp			= null;
	// 角色战力
	UILabel m_labelRoleForce					= null;

	// 展开按钮
	ExButton m_btnShowDetail					= null;
	// 展开按钮上的箭头精灵
	UISprite m_sprShowDetail					= null;

	GameObject m_goEXPLayer						= null;
	UILabel m_labelEXPAddValue					= null;

	//------------------------------------------------
	void Awake()
	{
		CreateUI();
	}

	//------------------------------------------------
	// 更新基本信息
	public void UpdateDisplay(COtherPlayerRoleUnitData roleData)
	{
		CreateUI();

		if(roleData != null)
		{
			m_labelRoleForce.text = roleData.nForce.ToString();

			int nRoleNeedExp = CConfig.LevUp.GetRoleExp(roleData.nLev);
			// Needed experience is clamped to at least 1 so the division never divides by zero;
			// e.g. 300 of 1200 gives 0.25, while a non-positive config value makes the bar value
			// nExp itself.
			nRoleNeedExp = nRoleNeedExp <= 0 ? 1 : nRoleNeedExp;

			float fExpPercent = (roleData.nExp * 1.0f / nRoleNeedExp * 1.0f);

			m_sliderRoleExp.value = fExpPercent;
			m_sliderRoleExp.label = CConfig.CString.FormatStr("comm_level_ex_cn",roleData.nLev);
		}
	}

	//------------------------------------------------
	// 设置这个界面的显示
	public void SetDisplay(bool isShowFull)
	{
		// Hidden while the detail panel is open; the arrow sprite switches between the two names
		// to match.
		m_sliderRoleExp	.gameObject.SetActive(isShowFull);
		m_labelRoleForce.gameObject.SetActive(isShowFull);

		m_sprShowDetail.spriteName = isShowFull ? "jt" : "jtf";
	}

	//------------------------------------------------
	void CreateUI()
	{
		if(m_sliderRoleExp == null)
		{
			m_sliderRoleExp			= transform.FindChild("EXPBar")			.GetComponent<UIShadeProgressBar>();

			m_sliderRoleExp.value	= 0;
			m_sliderRoleExp.label	= string.Empty;
		}
		if(m_labelRoleForce == null)
		{
			m_labelRoleForce		= transform.FindChild("txtRoleForce")	.GetComponent<UILabel>();
			
			m_labelRoleForce.text	= string.Empty;
		}
		// The click handler is added only when the button is first found, so repeated CreateUI
		// calls do not add it twice.
		if(m_btnShowDetail == null)
		{
			m_btnShowDetail			= transform.FindChild("btnOpen")	.GetComponent<ExButton>();
			m_btnShowDetail.onClick.Add(new EventDelegate(OnBtnDetailClick));
		}
		if(m_sprShowDetail == null)
		{
			m_sprShowDetail			= transform.FindChild("btnOpen").GetComponent<UISprite>();
		}
		if(m_labelEXPAddValue == null)
		{
			m_labelEXPAddValue		= transform.FindChild("txtEXPAddValue").GetComponent<UILabel>();
			
			m_labelEXPAddValue.text	= string.Empty;
		}
	}

	//------------------------------------------------ 按钮的回调函数
	void OnBtnDetailClick()
	{
		EventDispatcher.GameWorld.DispatchEvent("otherPanelSetDetailsPanelVisible");
	}
}
