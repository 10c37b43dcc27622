/*
 * Holds a city battle notice as plain public fields: a one-byte act code, a city ID and two name
 * strings, with ACT naming codes 0 and 1.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 城市占领通知
    // </sumary>  
    public class stCityBattleNotify
    {
        public stCityBattleNotify()
        {
        }

        public enum ACT
        {
            ACT_CITY_ATKING = 0,    // 来攻
            ACT_CITY_FAIL = 1,      // 失守
            
        };

        public byte ucAct;
        public int nCityID;
        public string szName;
        public string szName2;
    }
}
