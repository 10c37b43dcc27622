/*
 * Shows fire awards. For each event_family_fire_award event it reads fuel burned, fame gained and
 * a show rate. While the object is active in the hierarchy, it passes them to a pooled
 * FamilySubFireAwardItem. GetCell reuses the first item parked at CUIManager's disabled position;
 * otherwise it clones the AwardItem template as a new child and adds it to the pool, which never
 * shrinks.
 */
using System.Collections.Generic;
using UnityEngine;

public class FamilySubFireAward : MonoBehaviour
{
	private GameObject m_goAward;

	private List<FamilySubFireAwardItem> m_lstAwardItems = new List<FamilySubFireAwardItem>();


	private void Awake()
	{
		CreateUI();
		EventDispatcher.GameWorld.Regist("event_family_fire_award", OnEventFamilyFireAward);
	}

	private void OnDestroy()
	{
		EventDispatcher.GameWorld.UnRegist("event_family_fire_award", OnEventFamilyFireAward);
	}

	private void CreateUI()
	{
		Utils.AttachGameObjectByPath(ref m_goAward, transform, "AwardItem");
	}

	object OnEventFamilyFireAward(params object[] objs)
	{
		int nFuelBurn = EventDispatcher.GetParamValue<int>(PARAM.FIRST, objs);
		int nFameGot = EventDispatcher.GetParamValue<int>(PARAM.SECOND, objs);
		int nShowRate = EventDispatcher.GetParamValue<int>(PARAM.THIRED, objs);

		// Awards arriving while this object is inactive are dropped, not queued.
		if(gameObject.activeInHierarchy)
		{
			FamilySubFireAwardItem item = GetCell();

			if(null != item)
			{
				item.ShowAward(nFuelBurn, nFameGot, nShowRate);
			}
		}

		return null;
	}

    /// <summary>
    /// 生成一个 cell
    /// </summary>    
    /// <returns></returns>
    private FamilySubFireAwardItem GetCell()
    {
        FamilySubFireAwardItem cell = null;
        for (int i = 0; i < m_lstAwardItems.Count; ++i)
        {
            if (m_lstAwardItems[i] == null)
            {
                continue;
            }

            // An item counts as free only when its local position exactly equals
            // POS_PANEL_DISABLE_LOAD. Destroyed entries compare equal to null in Unity and are
            // skipped.
            if (m_lstAwardItems[i].transform.localPosition == CUIManager.singleton.POS_PANEL_DISABLE_LOAD)
            {
                cell = m_lstAwardItems[i];
                break;
            }
        }

        if (cell == null)
        {
            GameObject go = NGUITools.AddChild(gameObject, m_goAward);
            if (go != null)
            {
                cell = go.GetComponent<FamilySubFireAwardItem>();
            }

            // A clone is pooled only when it carries the item component; otherwise null is
            // returned and the clone stays unpooled.
            if (cell != null)
            {
                m_lstAwardItems.Add(cell);
            }
        }

        return cell;
    }
}
