/*
 * Fills a task card from a task template id: the name colored by quality, the icon sprite, a
 * five-star quality row and the task's award list. Widgets are located in Awake, which UpdateData
 * needs first. An unknown template id returns early and leaves the card unchanged.
 */
using System.Collections.Generic;
using MyExtensionMethod;
using UnityEngine;

public class CityTaskPublishItem : MonoBehaviour
{
    private UIGrid m_awardList;

    [SerializeField]
    private GameObject m_awardCell;

    private ComponentList<AwardItem, AwardInfo> m_awards;

    private UISprite[] m_starArray;

    private UILabel m_name;

    private UISprite m_img;

    private void FindObject(Transform tr)
    {
        tr.Find(ref m_awardList, "AwardList");

        m_starArray = new UISprite[]
		{
			tr.Find<UISprite>("StarList/Star1"),
			tr.Find<UISprite>("StarList/Star2"),
			tr.Find<UISprite>("StarList/Star3"),
			tr.Find<UISprite>("StarList/Star4"),
			tr.Find<UISprite>("StarList/Star5"),
		};

        tr.Find(ref m_name, "Name");
        tr.Find(ref m_img, "imageRole");
    }

    void Awake()
    {
        FindObject(transform);
        m_awards = new ComponentList<AwardItem, AwardInfo>(m_awardList.gameObject, m_awardCell);
    }

    public void UpdateData(int taskTemplateID)
    {
        CTaskTemplateUnitConfig tunit = CConfig.Task.GetTaskByID(taskTemplateID);
        if (tunit == null)
            return;

        m_name.text = CStringUtils.GetStringByQuality(tunit.strName, tunit.nQuery);
        m_img.spriteName = tunit.nTaskIcon.ToString();

        // Quality doubles as the star count. With nQuery 3, stars 0 to 2 get the first sprite and
        // stars 3 to 4 the second; values above 5 fill all five.
        int nStarCount = tunit.nQuery;
        for (int i = 0; i < m_starArray.Length; ++i)
        {
            m_starArray[i].spriteName = i < nStarCount ? "xx" : "xx2";
        }

        CAwardUnitConfig awardConfig = CConfig.Award.GetTaskAwardByID(taskTemplateID);
        if (awardConfig != null)
        {
            List<AwardInfo> awardList = awardConfig.GetAwardList(false);
            m_awards.UpdateData(awardList, null);
            // Reposition runs after the award cells are updated so the grid lays out the new
            // count.
            m_awardList.Reposition();
        }
    }
}
