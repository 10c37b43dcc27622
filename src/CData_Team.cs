using System;
using Network;

public class CTeamBossTeamateSubUnitData
{
    public Int64 n64UserID;			// 玩家ID
    public int nUserFace;			// 玩家头像
    public int nUserLev;			// 玩家等级
    public int nLeftTimes;			// 玩家剩余挑战次数
    public int nGeneralsTypeID;		// 将领类型ID
    public string szUserName;		// 玩家名字
    public int nGeneralsLev;		// 将领等级
	public int nGeneralsRank;		// 将领进阶
	public int nGeneralsStar;		// 将领星级
    public int nBattleForce;		// 将领战力

    public CTeamBossTeamateSubUnitData()
    { }
}

public class CTeamBossFromFriendInviteSubUnitData
{
    public Int64 n64UserID;			// 玩家ID
    public int nUserFace;			// 玩家头像
    public int nUserLev;			//玩家等级
    /// <summary>
    /// Time is in seconds.
    /// </summary>
    public int nTime;			    //时间 秒
    public int nTeamID;			    //战队ID
    public String szUserName;			//玩家昵称

    public CTeamBossFromFriendInviteSubUnitData()
    { }
}
