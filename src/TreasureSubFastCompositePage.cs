/*
 * Shows a quick-compose panel of four group cells, FastGroup_1 to FastGroup_4, each given a
 * quality. Every cell is refreshed when the panel is shown and whenever a treasure compose
 * succeeds or fails. Clicking the mask sprite hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreasureSubFastCompositePage : MonoBehaviour
{

    private GameObject m_goMask;

    private List<TreasureFastCompositeCell> m_lstCell = new List<TreasureFastCompositeCell>();

    //播放一次Awake，则播放一次OnDestroy
    private void Awake()
    {
        CreateUI();
        EventDispatcher.GameWorld.Regist("actTreasureComposeSuccess", OnTreasureComposeEvent);
        EventDispatcher.GameWorld.Regist("actTreasureComposeFail", OnTreasureComposeEvent);
    }
    private void OnDestroy()
    {
        EventDispatcher.GameWorld.UnRegist("actTreasureComposeSuccess", OnTreasureComposeEvent);
        EventDispatcher.GameWorld.UnRegist("actTreasureComposeFail", OnTreasureComposeEvent);
    }
    public void Show()
    {
        gameObject.SetActive(true);
        UpdateDisplay();
    }


    public void Hidden()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    public void UpdateDisplay()
    {
        // CreateUI is guarded, so it fills the cell list only on its first call and the loop then
        // refreshes every cell.
        CreateUI();
        for (int i = 0; i < m_lstCell.Count; i++)
        {
            m_lstCell[i].UpdateDisplay();
        }
    }


    private void CreateUI()
    {
        if (m_goMask == null)
        {
            m_goMask = this.transform.FindChild("MaskPanel/sprMask").gameObject;
            UIEventListener.Get(m_goMask).onClick = OnClickMaskEvent;
        }

        if (m_lstCell.Count == 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                string path = "InfoObject/ButtonList/FastGroup_" + i;
                TreasureFastCompositeCell item = this.transform.FindChild(path).GetComponent<TreasureFastCompositeCell>();
                // Group i gets quality i + 1, so FastGroup_1 has quality 2 and FastGroup_4 has
                // quality 5.
                item.nQuality = i + 1;
                m_lstCell.Add(item);
            }
        }

    }

    private void OnClickMaskEvent(GameObject go)
    {
        Hidden();
    }

    /// <summary>
    /// Success and failure both refresh every cell; the event parameters are not read.
    /// </summary>
    private object OnTreasureComposeEvent(params object[] objs)
    {
        UpdateDisplay();
        return null;
    }
}
