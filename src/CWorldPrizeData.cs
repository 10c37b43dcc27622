/*
 * Holds one world prize entry from the network and turns it into a countdown and an award config.
 * CopyFrom fills the entry from a stWorldPrizeOptSub, and GetAwardConfig then picks an award by
 * prize type. The static GetLeftTime needs only a draw timestamp.
 */
using UnityEngine;
using Network;


/// <summary>
/// /世界中奖数据
/// </summary>
public class CWorldPrizeData
{
    //type类型
    public enum WORLD_PRIZE_TYPE
    {
        PRIZE_TYPE_NORMAL = 1,      //平常俸禄
        PRIZE_TYPE_GARRISON = 2,    //驻守俸禄
        // First of the prefect's occupation-time boxes (CityBarrackPanelSubInfoGovernor counts the
        // boxes up from it); not numbered by the code: the next one.
        PRIZE_TYPE_OCCUPY_TIME_2 = 3,
    }


    public byte ucPrizeType;      //奖励类型 WORLD_PRIZE_TYPE
    public int nCityID;             //城池id
    public int nCityOfficalIndex;     //官职
    public int nAmount;             //金额
    public int nDrawTime;            //领取时间

    public int nOccupyTime;             //占用时间；开启中奖未占用时有该字段

    private const int NORMAL_SALARY_AWARD_TYPE = 63;    //平常俸禄 奖励类型
    private const int GARRISON_SALARY_AWARD_TYPE = 64;    //官职俸禄 奖励类型

    public CWorldPrizeData()
    {
        
    }
    /// <summary>
    /// Copies five fields; nOccupyTime keeps whatever value it had before.
    /// </summary>
    public void CopyFrom(stWorldPrizeOptSub sub)
    {
        this.ucPrizeType = sub.ucPrizeType;
        this.nCityID = sub.nCityID;
        this.nCityOfficalIndex = sub.nCityOfficalIndex;
        this.nAmount = sub.nAmount;
        this.nDrawTime = sub.nDrawTime;
    }

    public static int GetLeftTime(int nDrawTime = 0)
    {
        int lefttime = nDrawTime;
        int serverTime = Utils.GetServerTimeStamp();
        // Steps forward by whole delay periods until strictly past server time, so a draw time
        // equal to now still gives a full period; e.g. draw 100, now 250, delay 60 reaches 280 and
        // returns 30.
        while (lefttime <= serverTime)
        {
            lefttime += CConfig.Config.worldPrizeDelayTiime;
        }
        lefttime -= serverTime;
        return lefttime;
    }

    public CAwardUnitConfig GetAwardConfig()
    {
        // Any other prize type, or a garrison city with no config, returns this fresh default
        // config rather than null.
        CAwardUnitConfig config = new CAwardUnitConfig();
        if (ucPrizeType == (byte)WORLD_PRIZE_TYPE.PRIZE_TYPE_NORMAL)
        {
            config = CConfig.Award.GetUniqueAwardByTypeID(NORMAL_SALARY_AWARD_TYPE, CData.playerInfo.GetActivePrivilegeTypeID(3));
        }
        else if(ucPrizeType == (byte)WORLD_PRIZE_TYPE.PRIZE_TYPE_GARRISON)
        {
            CCityTypeUnitConfig cityConfig = CConfig.CityType.GetCityByID(this.nCityID);
            if(cityConfig != null)
            {
                // Office indices above 6 are clamped to 6, and the clamped value is written back
                // to the field.
                if(this.nCityOfficalIndex > 6)
                {
                    this.nCityOfficalIndex = 6;
                }
                config = CConfig.Award.GetUniqueAwardByTypeID(GARRISON_SALARY_AWARD_TYPE, cityConfig.nLevel, this.nCityOfficalIndex);
            }
        }
        return config;
    }
};
