/*
 * One player's result: a name, team role types, and old and new scores.
 */
using UnityEngine;


public struct FightResultPanelSubBudokaiSinglePlayerData
{
    public string strName;
    public int[] arrayTeamRoleType;    
    public int nOldScore;
    public int nNowScore;
}
