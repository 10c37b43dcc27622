/*
 * Holds another player's profile and the list of their roles, filled in two stages from server
 * structs. UpdateOtherPlayerInfoData copies the profile and rebuilds roleList with each role's id,
 * type, face and level. It then asks CData.role for each role's details and opens panel 205.
 * UpdateOtherPlayerRoleData later fills the matching role's stats and equipment and recomputes
 * nMultiForce from the roles' forces. Role data only lands when its id is already in roleList, so
 * the info update must come first.
 */
using Network;
using System;
using System.Collections.Generic;

public class COtherPlayerInfoUnitData
{
    public long nAccountID;

    public string strPlayerName;

    public int nLev;

    public int nExp;

    public int nFace;

    public int nMultiForce;

    public int nArenaRank;

    public int nVIPLevel;

    public int nTitle;

    public int nGoldHeart;

    public string strCorpsName;

    public List<COtherPlayerRoleUnitData> roleList = new List<COtherPlayerRoleUnitData>();

    public COtherPlayerInfoUnitData()
    {
    }

    /// <summary>
    /// Returns 0 for any index outside roleList, negatives included.
    /// </summary>
    public long GetRoleIDByIndex(int nIndex)
    {
        if (0 <= nIndex && nIndex < this.roleList.Count)
        {
            return this.roleList[nIndex].nGeneralsID;
        }
        return 0L;
    }

    /// <summary>
    /// Returns the first role whose type matches, skipping null entries; returns null when none
    /// matches.
    /// </summary>
    public COtherPlayerRoleUnitData GetRoleByTypeID(int nRoleTypeID)
    {
        foreach (COtherPlayerRoleUnitData roleData in this.roleList)
        {
            if (roleData != null && roleData.nGeneralsTypeID == nRoleTypeID)
            {
                return roleData;
            }
        }
        return null;
    }

    /// <summary>
    /// A show type of 3 is only forwarded as the actQueryOthersSamplePlayerInfo event: no field
    /// here changes and no panel opens. strPlayerName is never written by this method.
    /// </summary>
    public void UpdateOtherPlayerInfoData(stOthersPlayerInfo stSub)
    {
        if (stSub.ucShowType == 3)
        {
            EventDispatcher.GameWorld.DispatchEvent("actQueryOthersSamplePlayerInfo", new object[]
            {
                stSub
            });
            return;
        }
        this.nAccountID = stSub.n64AccountID;
        this.nLev = stSub.nLev;
        this.nExp = stSub.nExp;
        this.nFace = stSub.nFace;
        this.nMultiForce = stSub.nMultiForce;
        this.nArenaRank = stSub.nArenaRank;
        this.nVIPLevel = stSub.nVIP;
        this.nTitle = stSub.nTitle;
        this.nGoldHeart = stSub.nGoldHeart;
        this.strCorpsName = stSub.strCorpsName;
        // Clearing first keeps a repeated update from mixing in roles from an earlier call.
        this.roleList.Clear();
        for (int i = 0; i < stSub.othersGeneralsList.Count; i++)
        {
            COtherPlayerRoleUnitData newSubData = new COtherPlayerRoleUnitData();
            newSubData.nGeneralsID = stSub.othersGeneralsList[i].n64GeneralsID;
            newSubData.nGeneralsTypeID = stSub.othersGeneralsList[i].nGeneralsType;
            newSubData.nFace = stSub.othersGeneralsList[i].nFace;
            newSubData.nLev = stSub.othersGeneralsList[i].nLevel;
            this.roleList.Add(newSubData);
            // Runs after nAccountID is assigned above, so each detail request carries the new
            // player's id; the establish type comes from CGlobalData.
            CData.role.QueryOtherGeneralsInfo(this.nAccountID, newSubData.nGeneralsID, CGlobalData.nowDisplayOtherPlayerEstablishType);
        }
        // Opened after the loop, so roleList is complete when panel 205 is requested.
        Utils.JumpPanel(205, 0);
    }

    /// <summary>
    /// Updates only the first role with the same id. A reply whose id is not in roleList changes no
    /// role but still recomputes nMultiForce.
    /// </summary>
    public void UpdateOtherPlayerRoleData(stOthersGeneralsInfo stSub)
    {
        for (int i = 0; i < this.roleList.Count; i++)
        {
            if (this.roleList[i] != null && this.roleList[i].nGeneralsID == stSub.n64GeneralsID)
            {
                this.roleList[i].nGeneralsID = stSub.n64GeneralsID;
                this.roleList[i].nGeneralsTypeID = stSub.nGeneralsTypeID;
                this.roleList[i].nLev = stSub.nLev;
                this.roleList[i].nExp = stSub.nExp;
                this.roleList[i].nForce = stSub.nForce;
                this.roleList[i].nRank = stSub.nRank;
                this.roleList[i].nArmyType = stSub.nArmyType;
                this.roleList[i].nSkinID = stSub.nSkinID;
                // Equipment is appended to the role's eqList and not cleared here, so each reply
                // adds its items to what that role already holds.
                for (int j = 0; j < stSub.othersGeneralsInfoList.Count; j++)
                {
                    COtherPlayerRoleEQUnitData newSubData = new COtherPlayerRoleEQUnitData();
                    newSubData.nItemID = stSub.othersGeneralsInfoList[j].n64ItemID;
                    newSubData.nSaverID = stSub.othersGeneralsInfoList[j].n64SaverID;
                    newSubData.nItemTypeID = stSub.othersGeneralsInfoList[j].nItemTypeID;
                    newSubData.nAmount = stSub.othersGeneralsInfoList[j].nAmount;
                    newSubData.nPosition = stSub.othersGeneralsInfoList[j].nPosition;
                    newSubData.nStrengthLev = stSub.othersGeneralsInfoList[j].nStrengthLev;
                    newSubData.nStar = stSub.othersGeneralsInfoList[j].nStar;
                    newSubData.nQuality = stSub.othersGeneralsInfoList[j].nQuality;
                    newSubData.nBreachLev = stSub.othersGeneralsInfoList[j].nBreakThoughLev;
                    newSubData.nRefineCnt = stSub.othersGeneralsInfoList[j].nRefineCnt;
                    newSubData.nRefineAttribType_1 = stSub.othersGeneralsInfoList[j].nRefineAttribType_1;
                    newSubData.nRefineAttribValue_1 = stSub.othersGeneralsInfoList[j].nRefineAttribValue_1;
                    newSubData.nRefineAttribType_2 = stSub.othersGeneralsInfoList[j].nRefineAttribType_2;
                    newSubData.nRefineAttribValue_2 = stSub.othersGeneralsInfoList[j].nRefineAttribValue_2;
                    newSubData.nRefineAttribType_3 = stSub.othersGeneralsInfoList[j].nRefineAttribType_3;
                    newSubData.nRefineAttribValue_3 = stSub.othersGeneralsInfoList[j].nRefineAttribValue_3;
                    newSubData.nRefineAttribType_4 = stSub.othersGeneralsInfoList[j].nRefineAttribType_4;
                    newSubData.nRefineAttribValue_4 = stSub.othersGeneralsInfoList[j].nRefineAttribValue_4;
                    newSubData.nRefineAttribType_5 = stSub.othersGeneralsInfoList[j].nRefineAttribType_5;
                    newSubData.nRefineAttribValue_5 = stSub.othersGeneralsInfoList[j].nRefineAttribValue_5;
                    this.roleList[i].eqList.Add(newSubData);
                }
                break;
            }
        }
        // nMultiForce is replaced by the sum of every role's nForce, overriding the value copied
        // in UpdateOtherPlayerInfoData. Example: forces 100, 250 and 0 give 350.
        this.nMultiForce = 0;
        for (int k = 0; k < this.roleList.Count; k++)
        {
            this.nMultiForce += this.roleList[k].nForce;
        }
    }
}
