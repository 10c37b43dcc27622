/*
 * Data records for world-boss results: a damage ranking entry per summoning player, and an
 * end-of-fight summary pairing the total damage with a list of per-general damage entries.
 */
using System;
using System.Collections.Generic;
using Network;

public class CWorldBossDamageRankSubUnitData
{
    public int iRank;			// 排名
    public int iDamage;			// 召唤这个BOSS的玩家的伤害值
    public Int64 lUserID;		// 召唤这个BOSS的玩家ID
    public string strUserName;		// 召唤这个BOSS的玩家名称
}
public class CWorldBossOverSubUnitData
{
    public Int64 lGeneralsID;		// 将领ID
    public int iDamage;				// 伤害值

    public CWorldBossOverSubUnitData()
    { }
}
public class CWorldBossOverUnitData
{
    public int iTotalDamage;		// 总伤害
    public List<CWorldBossOverSubUnitData> listWorldBossGeneralDamage = new List<CWorldBossOverSubUnitData>();		// 每个将领的伤害集合

    public CWorldBossOverUnitData()
    { }
}
