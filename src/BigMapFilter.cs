using System.Collections.Generic;

public class BigMapFilter
{
    public enum CityFilter
    {
        All,
        Lv1,
        Lv2,
        Lv3,
        Lv4,
        MyCityFlag,

        Max,

        // City types (CCityTypeUnitConfig.nType) that BigMapSubSelectInfo tells apart: 1 is the
        // ordinary city that the city list shows (BigMapSubCityListItem), 2 the capital.
        AttackCity = 1,
        Capital = 2,
    }

    public enum EventFilter
    {
        All,
        Buiness,
        Tavern,
        Escort,
        Shop,
        Max,
    }

    private Dictionary<CityFilter, bool> m_dictCityFilter = new Dictionary<CityFilter, bool>();

    public bool IsFilter(CityFilter filter)
    {
        // A filter that was never set reads as off.
        bool bState = false;
        if (m_dictCityFilter.ContainsKey(filter))
        {
            bState = m_dictCityFilter[filter];
        }

        return bState;
    }

    public void SetFilter(CityFilter filter, bool bState)
    {
        // Adds or overwrites the entry, so repeated calls are fine.
        m_dictCityFilter[filter] = bState;
    }
}
