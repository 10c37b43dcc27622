/*
 * Holds a lineup request as two one-byte codes and three 64-bit generals IDs, one per lineup slot;
 * ACTIVE_TYPE and TYPE both number their codes from 1.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 武将阵容设置请求协议
    // </sumary>  
    public class stGeneralsEstablish
    {
        public stGeneralsEstablish()
        {
        }
        public enum ACTIVE_TYPE
        {
            ACT_TYPE_QUERTY = 1,        // 查询
            ACT_TYPE_ESTABLISH,         // 设置
        };

        // 防守类型
        public enum TYPE
        {
            /// <summary>
            /// TYPE_DUPLICATE is 1 and the rest follow in order: TYPE_CITY_GUARD is 5,
            /// TYPE_LEAGUE_DEF_TEAM_1 to _3 are 6 to 8, and TYPE_LEAGUE_ATK_TEAM_1 to _3 are 9 to
            /// 11.
            /// </summary>
            TYPE_DUPLICATE = 1,             // 副本
            TYPE_TEAM_DUPLICATE,            // 团队副本
            TYPE_RANK_DUPLICATE,            // 精英副本
            TYPE_ARENA,                     // 竞技
            TYPE_CITY_GUARD,                // 城市驻防
            TYPE_LEAGUE_DEF_TEAM_1,        // 军团阵容-防守队1
            TYPE_LEAGUE_DEF_TEAM_2,        // 军团阵容-防守队2
            TYPE_LEAGUE_DEF_TEAM_3,        // 军团阵容-防守队3
            TYPE_LEAGUE_ATK_TEAM_1,        // 军团阵容-进攻队1
            TYPE_LEAGUE_ATK_TEAM_2,        // 军团阵容-进攻队2
            TYPE_LEAGUE_ATK_TEAM_3,        // 军团阵容-进攻队3
        };

        public byte ucActType;  
        public byte ucType;
        public long nGeneralsID1;
        public long nGeneralsID2;
        public long nGeneralsID3;
    }
}
