/*
 * Plain records for corps resource rankings and one player's boss-battle score, with a method that
 * formats the score entry as display text through CConfig.CString templates.
 */
using Network;

public class CUserCorpsResourceRankUnitData
{
    public int nRank;		// 排名
    public int nScore;		// 积分
    public string strUserName = string.Empty;		// 玩家名字
    public string strCorpName = string.Empty;		// 军团名字

    public CUserCorpsResourceRankUnitData()
    { }

}

public class CUserCorpsResourceUnitData
{
    public int nType;		// 等级
    public int nScore;		// 积分
    public string strUserName = string.Empty;		// 玩家名字
    public CUserCorpsResourceUnitData()
	{}

    public string toString()
    {
        string retstr = string.Empty;
        // An empty name selects the template that shows only the score; otherwise nType picks
        // between the normal-boss template and the other one, both given name and score.
        if (strUserName.Length > 0)
        {
            if (nType == (int)CommonDefine.CORPS_BOSS_TYPE.CORPS_BOSS_TYPE_NORMAL)
            {
                retstr = CConfig.CString.FormatStr("corp_res_boss_battle_my_info_1", strUserName, nScore);
            }
            else
            {
                retstr = CConfig.CString.FormatStr("corp_res_boss_battle_my_info_2", strUserName, nScore);
            }
        }
        else
        {
            retstr = CConfig.CString.FormatStr("corp_res_boss_battle_my_info_3", nScore);
        }
        return retstr;
    }
}
