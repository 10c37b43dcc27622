
/// <summary>
/// Holds guild war data: the result of a finished battle, a tower's owner, and battle report
/// entries. Only the battle-over holder has behavior: Clear resets every field and sets bHasData
/// false, which lets one instance be reused between battles.
/// </summary>
public class CGuildWarSubBattleOverData
{
    // 戰事已經結束

    public int nWarCastleID = 0;            // 當前戰事城堡
    public long n64WinnerCorpsID = 0;       // 獲勝公會
    public int nScore = 0;                  // 當前戰事積分
    public string strWinnerCorpsName;        // 獲勝公會名稱
    public string strWinnerMasterName;       // 獲勝公會會長名稱
    public bool bAttack = false;        // 攻方勝利
    public bool bWin = false;           // 我方勝利(通知時才有作用)

    public bool bHasData = false;       // 是否有戰事結束資料

    public CGuildWarSubBattleOverData()
    {
    }

    /// <summary>
    /// Names become empty strings rather than null, so a cleared instance differs from a newly
    /// built one, whose names start null.
    /// </summary>
    public void Clear()
    {
        nWarCastleID = 0;
        n64WinnerCorpsID = 0;
        nScore = 0;
        strWinnerCorpsName = string.Empty;
        strWinnerMasterName = string.Empty;
        bAttack = false;
        bWin = false;
        bHasData = false;
    }
}

public class CGuildWarSubTowerInfoData
{
    /// <summary>
    /// Distinct single bits (1 and 2), so both can be combined with bitwise OR.
    /// </summary>
    public const int ATK_FLAG = 0x00000001;
    public const int DEF_FLAG = 0x00000002;

    public int nTowerID = 0;
    public long n64CorpsID = 0;
    public string strCorpsName;
}

public class CGuildWarSubBattleReportData
{
    /// <summary>
    /// Values start at 1, so nType's default of 0 matches no member.
    /// </summary>
    public enum TYPE
    {
        TYPE_KILL_ALL_GUARD_ARMY = 1,               // 進攻方：殲滅所有分塔防守軍
        TYPE_KILL_ONE_GUARD_ARMY_WIN = 2,           // 進攻方：殲滅某座分塔防守軍而勝利
    };

    public int nType = 0;               // 狀態
    public int nTowerID = 0;            // 防線塔ID
    public int nTimeStamp = 0;             // 時間點(創造值)
    public long n64AtkUserID = 0;         // 進攻方ID
    public long n64DefUserID = 0;         // 防守方ID
    public long n64AtkCorpsID = 0;        // 進攻方傭兵團
    public long n64DefCorpsID = 0;        // 防守方傭兵團
    public string strAtkUserName;
    public string strDefUserName;
    public string strAtkCorpsName;
    public string strDefCorpsName;
}
