//----------------------------------
// GameLogic
//----------------------------------
public class CCorpsResourceUnitData
{
    public int nType;
    public int nScore;
    public string strSourceUserName = string.Empty;
    public string strTargetUserName = string.Empty;

    /// <summary>
    /// Chooses one of three localized templates. With a target name, nType 1 picks template 1 and
    /// any other nType picks template 2, both given source, target and score. An empty target uses
    /// template 3 with source and score only.
    /// </summary>
    public string toString()
    {
        string strRet = string.Empty;
        if (strTargetUserName.Length > 0)
        {
            if (nType == 1)
            {
				strRet = CConfig.CString.FormatStr("corp_res_boss_battle_corp_info_1",new object[]{strSourceUserName,strTargetUserName,nScore});
            }
            else
            {
				strRet = CConfig.CString.FormatStr("corp_res_boss_battle_corp_info_2",new object[]{strSourceUserName,strTargetUserName,nScore});
            }
        }
        else
        {
			strRet = CConfig.CString.FormatStr("corp_res_boss_battle_corp_info_3",new object[]{strSourceUserName,nScore});
        }
        return strRet;
    }
}
