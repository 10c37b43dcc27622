using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Treasure duplicate: every stage's first-clear and auto-battle awards, one TotalAwardFloorItem
/// row per stage in stage order. The rows are built the first time the panel is shown.
/// </summary>
public class TreasureActiveTotalAwardPanel : MonoBehaviour
{
    // Rows are stacked this far apart below the template row.
    const int ROW_HEIGHT = 100;

    private GameObject m_goGrid;
    private TotalAwardFloorItem m_floorItem;
    private List<TotalAwardFloorItem> m_lstFloorItem = new List<TotalAwardFloorItem>();

    void Awake()
    {
        m_goGrid = transform.FindChild("ScrollView").gameObject;
        m_floorItem = transform.FindChild("ScrollView/FloorItem").GetComponent<TotalAwardFloorItem>();
        m_floorItem.gameObject.SetActive(false);
        UIEventListener.Get(transform.FindChild("BtnClose").gameObject).onClick = OnClickClose;
        UIEventListener.Get(transform.FindChild("Bg").gameObject).onClick = OnClickClose;
    }

    void OnEnable()
    {
        if (m_lstFloorItem.Count > 0)
        {
            return;
        }
        int nIndex = 0;
        // Walks the treasure stages in ID order; 0 ends the chain.
        for (int nDupID = CConfig.DuplicateType.GetNextTreasureDuplicate(0); nDupID != 0; nDupID = CConfig.DuplicateType.GetNextTreasureDuplicate(nDupID))
        {
            CDuplicateTypeUnitConfig dupConfig = CConfig.DuplicateType.GetDuplicateTypeByID(nDupID);
            if (dupConfig == null)
            {
                continue;
            }
            TotalAwardFloorItem item = NGUITools.AddChild(m_goGrid, m_floorItem.gameObject).GetComponent<TotalAwardFloorItem>();
            item.gameObject.SetActive(true);
            item.transform.localPosition = m_floorItem.transform.localPosition - new Vector3(0.0f, nIndex * ROW_HEIGHT);
            item.ShowFloorAward(dupConfig, nIndex);
            m_lstFloorItem.Add(item);
            nIndex++;
        }
    }

    void OnClickClose(GameObject go)
    {
        gameObject.SetActive(false);
    }
}
