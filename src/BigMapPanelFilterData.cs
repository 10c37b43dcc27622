/*
 * Holds the big map's on/off filter flags and the checkbox row that edits city-level filtering.
 * BigMapPanelFilterData keeps four enum-keyed dictionaries and a lazily filled shared instance
 * whose first read switches every value on. BigMapSubCityFilter wires six BigMapSubCheckBox
 * children to slots 0 to 5 and keeps the All slot consistent with the other slots. It stores state
 * in its own BigMapFilter and dispatches str_big_map_panel_update_ui after each click so the panel
 * refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class BigMapPanelFilterData
{
    public enum FilterType
    {
        CityLevel,
        Event,
        Fame,
        Stationed,
        /// <summary>
        /// Max in each enum serves as a count, used as the exclusive loop bound.
        /// </summary>
        Max
    }
    public FilterType filterType;

    public enum CityFilter
    {
        All,
        Lv1,
        Lv2,
        Lv3,
        Lv4,
        Lv5,
        Max
    };

    public enum EventFilter
    {
        All,
        Buiness,
        Tavern,
        Escort,
        Shop,
        Max
    };

    public enum FameFilter
    {
        All,
        Boss,
        Max
    };

    public enum StationedFilter
    {
        All,
        Self,
        Notself,
        Max
    };

    #region Is Filter
    private Dictionary<CityFilter, bool> m_dictCityFilter = new Dictionary<CityFilter, bool>();
    private Dictionary<EventFilter, bool> m_dictEventFilter = new Dictionary<EventFilter, bool>();
    private Dictionary<FameFilter, bool> m_dictFameFilter = new Dictionary<FameFilter, bool>();
    private Dictionary<StationedFilter, bool> m_dictStationedFilter = new Dictionary<StationedFilter, bool>();

    /// <summary>
    /// The getter switches on every key from 0 to Max minus 1 in each enum on its first read. The
    /// setter swaps the instance without resetting isInit, so an instance assigned after that first
    /// read is kept exactly as given.
    /// </summary>
    private static BigMapPanelFilterData s_share = new BigMapPanelFilterData();
    private static bool isInit = false;
    public static BigMapPanelFilterData share
    {
        get
        {
            if (!isInit)
            {
                for (int i = 0; i < (int)CityFilter.Max; i++)
                {
                    s_share.SetFilter((CityFilter)i, (true));
                }
                for (int i = 0; i < (int)EventFilter.Max; i++)
                {
                    s_share.SetFilter((EventFilter)i, (true));
                }
                for (int i = 0; i < (int)FameFilter.Max; i++)
                {
                    s_share.SetFilter((FameFilter)i, (true));
                }
                for (int i = 0; i < (int)StationedFilter.Max; i++)
                {
                    s_share.SetFilter((StationedFilter)i, (true));
                }

                isInit = true;
            }
            
            return s_share;
        }
        set
        {
            s_share = value;
        }
    }

    /// <summary>
    /// A key that was never set reads as false instead of throwing; the other three IsFilter
    /// overloads behave the same way.
    /// </summary>
    public bool IsFilter(CityFilter filter)
    {
        bool bResult = false;
        if (m_dictCityFilter.ContainsKey(filter))
        {
            bResult = m_dictCityFilter[filter];
        }

        return bResult;
    }

    /// <summary>
    /// Adds the key or overwrites its existing value.
    /// </summary>
    public void SetFilter(CityFilter filter, bool bState)
    {
        m_dictCityFilter[filter] = bState;
    }

    public bool IsFilter(EventFilter filter)
    {
        bool bResult = false;
        if (m_dictEventFilter.ContainsKey(filter))
        {
            bResult = m_dictEventFilter[filter];
        }

        return bResult;
    }

    public void SetFilter(EventFilter filter, bool bState)
    {
        m_dictEventFilter[filter] = bState;
    }

    public bool IsFilter(FameFilter filter)
    {
        bool bResult = false;
        if (m_dictFameFilter.ContainsKey(filter))
        {
            bResult = m_dictFameFilter[filter];
        }

        return bResult;
    }

    public void SetFilter(FameFilter filter, bool bState)
    {
        m_dictFameFilter[filter] = bState;
    }

    public bool IsFilter(StationedFilter filter)
    {
        bool bResult = false;

        if (m_dictStationedFilter.ContainsKey(filter))
        {
            bResult = m_dictStationedFilter[filter];
        }

        return bResult;
    }

    public void SetFilter(StationedFilter filter, bool bState)
    {
        m_dictStationedFilter[filter] = bState;
    }
    #endregion
}

/// <summary>
/// Checkbox that shows its SpriteChoose child while selected; index is set by the owning filter and
/// identifies the slot on click.
/// </summary>
public class BigMapSubCheckBox : MonoBehaviour
{
    public int index;

    private GameObject m_goSelect;
    private bool m_bSelect;

    void Awake()
    {
        Utils.AttachGameObjectByPath(ref m_goSelect, transform, "SpriteChoose", false, true);
    }

    void OnEnable()
    {
        UpdateUI();
    }

    private void UpdateUI()
    {
        // Skipped while the box is inactive; OnEnable reapplies the stored state, so changes made
        // while hidden appear once it is enabled.
        if (!gameObject.activeInHierarchy)
        {
            return;
        }
        
        Utils.SetActiveSafety(m_goSelect, m_bSelect);
    }

    public bool bSelect
    {
        get { return m_bSelect; }
        set
        {
            m_bSelect = value;
            UpdateUI();
        }
    }
}

public class BigMapSubCityFilter : MonoBehaviour
{
    private BigMapFilter m_filter = new BigMapFilter();
    /// <summary>
    /// Six slots sized by CityFilter.Max, filled in this order by Awake: 0 is All, 1 to 4 are the
    /// level buttons and 5 is BtnCityOwn.
    /// </summary>
    private BigMapSubCheckBox[] m_filterArray = new BigMapSubCheckBox[(int)BigMapPanelFilterData.CityFilter.Max];

    void Awake()
    {
        int nCBIndex = 0;
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityAll", false, true);
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityLevel_1", false, true);
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityLevel_2", false, true);
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityLevel_3", false, true);
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityLevel_4", false, true);
        Utils.AttachComponentByPath(ref m_filterArray[nCBIndex++], transform, "BtnCityOwn", false, true);

        for (int i = 0; i < (int)BigMapPanelFilterData.CityFilter.Max; i++)
        {
            // The initial checkbox state is read from m_filter, and index lets OnFilterClick find
            // the slot.
            m_filterArray[i].bSelect = m_filter.IsFilter((BigMapFilter.CityFilter)i);
            m_filterArray[i].index = i;
            Utils.UIOnClick(m_filterArray[i].gameObject, OnFilterClick, true);
        }
    }

    private void OnFilterClick(GameObject go)
    {
        BigMapSubCheckBox cb = go.GetComponent<BigMapSubCheckBox>();
        if (cb != null)
        {
            int nIndex = cb.index;
            if (nIndex >= (int)BigMapPanelFilterData.CityFilter.All && nIndex < (int)BigMapPanelFilterData.CityFilter.Max)
            {
                // Toggles the clicked box. Clicking All pushes its new state to every slot, while
                // any other slot updates only itself and sets All to true only if slots 1 to 5 are
                // all on; switching Lv2 off therefore clears All.
                cb.bSelect = !cb.bSelect;
                if (nIndex == (int)BigMapPanelFilterData.CityFilter.All)//点击全部，给所有上状态
                {
                    for (int i = 0; i < (int)BigMapPanelFilterData.CityFilter.Max; i++)
                    {
                        SetFilter(i, cb.bSelect);
                    }
                }
                else//点击列表，判断是否全选
                {
                    SetFilter(nIndex, cb.bSelect);
                    bool bALLSelect = true;
                    for (int i = 1; i < (int)BigMapPanelFilterData.CityFilter.Max; i++)//过滤选项
                    {
                        if (!m_filterArray[i].bSelect)
                        {
                            bALLSelect = false;
                            break;
                        }
                    }
                    m_filterArray[(int)BigMapPanelFilterData.CityFilter.All].bSelect = bALLSelect;
                }

                
                // BigMapPanel handles this event by forcing a governor relayout and refreshing.
                EventDispatcher.GameWorld.DispatchEvent("str_big_map_panel_update_ui");
            }
        }
    }

    public void SetFilter(int idx, bool bState)
    {
        // Keeps m_filter and the checkbox in step; indexes outside 0 to 5 are ignored.
        if (idx >= (int)BigMapPanelFilterData.CityFilter.All && idx < (int)BigMapPanelFilterData.CityFilter.Max)
        {
            m_filter.SetFilter((BigMapFilter.CityFilter)idx, bState);
            m_filterArray[idx].bSelect = bState;
        }
    }

    public bool IsFilter(int idx)
    {
        // Reads m_filter rather than the checkbox; out-of-range indexes return false.
        if (idx >= (int)BigMapPanelFilterData.CityFilter.All && idx < (int)BigMapPanelFilterData.CityFilter.Max)
        {
            return m_filter.IsFilter((BigMapFilter.CityFilter)idx);
        }
        return false;
    }

    //点击指定id ~ lv1 
    public void SetOneFilterOn(int idx)
    {
        // Turns on slot idx and every slot below it down to 1, plus slot 5, and leaves the others
        // as they are. For example, idx 3 turns on 3, 2, 1 and 5.
        for (int i = idx; i >= (int)BigMapPanelFilterData.CityFilter.Lv1; i--)
        {
            m_filterArray[i].bSelect = true;
            SetFilter(i, true);
        }

        SetFilter((int)BigMapPanelFilterData.CityFilter.Lv5, true);
    }

    public void SetAllFilterOn()
    {
        // Turns on all six slots, including All.
        for (int i = (int)BigMapPanelFilterData.CityFilter.All; i < (int)BigMapPanelFilterData.CityFilter.Max; i++)
        {
            m_filterArray[i].bSelect = true;
            SetFilter(i, true);
        }
    }
}
