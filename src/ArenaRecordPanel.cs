/*
 * Shows the arena battle record list from CData.arena.recordList, one ArenaRecordItem per entry,
 * and hides itself when the mask or the close button is clicked.
 */
using MyExtensionMethod;
using Network;
using UnityEngine;

public class ArenaRecordPanel : MonoBehaviour
{

    GameObject goMask;
    GameObject goPanel;
    UIGrid m_grid;
    GameObject goRankCell;
    ExButton btnClose;

    ComponentList<ArenaRecordItem, stArenaRankRecSub> m_rankList;


    void Awake()
    {
        goMask = transform.FindChild("sprMask").gameObject;
        // Clicking the mask behind the panel closes it, just like the close button.
        UIEventListener.Get(goMask).onClick = Hidden;

        goPanel = transform.FindChild("PanelMain").gameObject;
        m_grid = goPanel.transform.FindChild("RankList").GetComponent<UIGrid>() as UIGrid;
        goRankCell = goPanel.transform.FindChild("RankItemCell").gameObject;
        btnClose = (goPanel.transform.FindChild("btnClose") as Transform).GetComponent<ExButton>();
        UIEventListener.Get(btnClose.gameObject).onClick = Hidden;

        m_rankList = new ComponentList<ArenaRecordItem, stArenaRankRecSub>(m_grid.gameObject, goRankCell);
    }

    void Hidden(GameObject go)
    {
        (gameObject).SetVisiable(false);
    }

    public void UpdateData(bool isShow)
    {
        // UpdateData(false) only hides the panel and leaves the list as it was.
        if (!isShow)
        {
            Hidden(null);
            return;
        }

        (gameObject).SetVisiable(true);
        m_rankList.UpdateData(CData.arena.recordList);
        // Reposition lays out the grid after the list has changed its rows.
        m_grid.Reposition();
    }
}
