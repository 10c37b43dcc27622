/*
 * Holds one player's boss battle record: user ID, level and name, three general slots each with a
 * 64-bit ID, a type ID and damage, a time, and the boss's total life.
 */
using UnityEngine;
namespace Network
{
    // <summary>
    // 我的boss战信息
    // </sumary>  
    public class stMyBossOpt 
    {
        public stMyBossOpt()
        {
        }
        public long n64UserID;
        public long n64GeneralsID1;        
        public int nGeneralsTypeID1;                
        public int nDamage1;        
        public long n64GeneralsID2;        
        public int nGeneralsTypeID2;                
        public int nDamage2;        
        public long n64GeneralsID3;        
        public int nGeneralsTypeID3;                
        public int nDamage3;        
        public int nTime;        
        public int nBossTotalLife;        
        public int nUserLev;        
        public string szUserName ;
    }
}
