using UnityEngine;

public enum CityGuardType
{
    CITY_GUARD_TYPE_NONE = 0,       //无

    CITY_GUARD_BINGCAO,             //兵草  //无头像
    CITY_GUARD_FUJIANG_1,           //副将
    CITY_GUARD_FUJIANG_2,           //副将  //无
    CITY_GUARD_PIJIANG_1,           //副将
    CITY_GUARD_PIJIANG_2,           //副将  //无

    CITY_GUARD_SOLDIER_BEGIN,       //兵  //无
    CITY_GUARD_TYPE_MAX
};
