//----------------------------------
// GameLogic
//----------------------------------
public class CFunTimesData
{
    public int funOpenID;
    public int freeTimes;
    public int buyTimes;
    public int useTimes;

    public int resetFreeTimes;
    public int resetUseTimes;
    public int resetBuyTimes;

    /// <summary>
    /// Defaults to true until set.
    /// </summary>
    public bool isGetAward = true;
    public int totalTimes
    {
        get
        {
            // Counts free uses only; bought uses are not included.
            return freeTimes;
        }
    }
    public int lastTimes
    {
        get
        {
            // Clamped at 0: for example, 5 free + 2 bought - 8 used = -1 shows 0.
            return (freeTimes + buyTimes - useTimes) < 0 ? 0 : (freeTimes + buyTimes - useTimes);
        }
    }
    public bool isSuccess
    {
        get
        {
            // True when no uses remain.
            return (lastTimes <= 0);
        }
    }

    public int totalResetTimes
    {
        get
        {
            return resetFreeTimes;
        }
    }
    public int lastResetTimes
    {
        get
        {
            // Not clamped, so using more resets than granted gives a negative value, which
            // isCanReset treats as none left.
            return (resetBuyTimes + resetFreeTimes - resetUseTimes);
        }
    }
    public bool isCanReset
    {
        get
        {
            return lastResetTimes > 0;
        }
    }
}
