/*
 * Renders one day of corps log entries. SetData takes the day heading from the first entry whose
 * day string is not empty and joins every entry's detail text with newlines. It then fires an
 * event so the surrounding list can reposition its rows using objHeight.
 */
using UnityEngine;
using System.Collections.Generic;

public class CorpHistoryDayDetail : MonoBehaviour
{
    private UILabel txtDay;
    private UILabel txtDetail;
    private List<CCorpsLogUnitData> saveData;

    void Awake()
    {
        txtDay = transform.FindChild("txtDay").GetComponent<UILabel>();
        txtDetail = transform.FindChild("txtDetail").GetComponent<UILabel>();
    }

    public int objHeight
    {
        get
        {
            // Row height is the detail label's height plus a fixed 60 units, so it grows with the
            // number of log lines.
            return txtDetail.height + 60;
        }
    }

    /// <summary>
    /// 更新数据
    /// </summary>
    public void SetData(List<CCorpsLogUnitData> logList)
    {
        saveData = logList;

        txtDay.text = string.Empty;
        txtDetail.text = string.Empty;
        string tempDay = string.Empty;
        string tempDetail = string.Empty;

        for (int i = 0; i < saveData.Count; i++)
        {
            // Only the first non-empty day string is kept, and the day strings of later entries
            // are ignored.
            if (tempDay.Length == 0)
            {
                tempDay = saveData[i].GetDayString();
            }

            tempDetail += saveData[i].GetDetailString();
            // No newline follows the last entry, so three entries get two separators.
            if (i < saveData.Count - 1)
            {
                tempDetail += "\n";
            }
        }

        txtDay.text = Utils.FormatString("[5fd1ff]", tempDay);
        txtDetail.text = tempDetail;

        EventDispatcher.GameWorld.DispatchEvent("strCorpLogChangePos");
    }
}
