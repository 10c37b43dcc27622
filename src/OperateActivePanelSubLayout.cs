/*
 * Base page for one activity: UpdateUI records the activity ID, and UpdateActive fills the
 * running-time and content labels from CData.active for that ID. The labels are found by child
 * path on first use and then cached; an ID of 0 leaves both labels untouched.
 */
using UnityEngine;

using Network;


/// <summary>
/// 运营活动
/// </summary>
public class OperateActivePanelSubLayout : MonoBehaviour
{
    public int nActiveID = 0;

	#region 父类HUD设置

	protected UILabel  m_labelActivePeriod = null; 
	protected UILabel  m_labelActiveContent = null; 
	
	public virtual void UpdateUI(CActiveUnitData active)
	{
		if(active == null){return;}
		this.nActiveID = active.nActiveID;
	}
	
	public virtual void UpdateActive()
	{
		if (nActiveID != 0)
			{
			if (m_labelActivePeriod == null) 
				{
				m_labelActivePeriod = Utils.FindChildComponentByPath <UILabel>(gameObject, "ActiveTitleImage/Time/txtState", false);
				}

			if(m_labelActivePeriod != null)
			{
				m_labelActivePeriod.text = CData.active.GetActiveRunningTime(nActiveID);
			}

			if (m_labelActiveContent == null) 
				{
				m_labelActiveContent = Utils.FindChildComponentByPath <UILabel>(gameObject, "ActiveTitleImage/Content/txtState", false);
				}

			if(m_labelActiveContent != null)
			{
				m_labelActiveContent.text = CData.active.GetActiveContent(nActiveID);
			}
		}
	}
	#endregion
}
