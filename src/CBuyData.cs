using UnityEngine;

public class CBuyData : Singleton<CBuyData>
{
    public int buyProactiveTimes    = 0;   //每日已经购买的体力数
    public int useProactiveTimes    = 0;   //已使用的体力数
    public int freeProactiveTimes   = 0;   //每日免费体力
    public int buyStrenthTimes      = 0;   //每日已经购买的精力数
    public int useStrenthTimes      = 0;   //已使用的精力数
    public int freeStrenthTimes     = 0;   //每日免费精力

    /// <summary>
    /// 体力剩余
    /// </summary>
    /// <returns></returns>
    public int LastProactiveTimes()
    {
        // Can be negative if use runs ahead of free plus bought; nothing here clamps it.
        return freeProactiveTimes + buyProactiveTimes - useProactiveTimes;
    }

    /// <summary>
    /// 添加已购体力
    /// </summary>
    public void BuyProactiveTimesPlus()
    {
        buyProactiveTimes++;
    }

    /// <summary>
    /// 添加已用体力
    /// </summary>
    public void UseProactiveTimePlus()
    {
        useProactiveTimes++;
    }

    /// <summary>
    /// 精力剩余
    /// </summary>
    /// <returns></returns>
    public int LastStrenthTimes()
    {
        // Unclamped in the same way as stamina: free + bought - used.
        return freeStrenthTimes + buyStrenthTimes - useStrenthTimes;
    }

    /// <summary>
    /// 添加已购精力
    /// </summary>
    public void BuyStrenthTimesPlus()
    {
        buyStrenthTimes++;
    }

    /// <summary>
    /// 添加已用精力
    /// </summary>
    public void UseStrenthTimePlus()
    {
        useStrenthTimes++;

    }

    /// <summary>
    /// 重置数据
    /// </summary>
    public void Clear()
    {
        // All six counters go back to zero, including the free allowances, which must be set again
        // afterwards.
        buyProactiveTimes = 0;    //每日已经购买的体力数
        useProactiveTimes = 0;   //已使用的体力数
        freeProactiveTimes = 0;   //每日免费体力
        buyStrenthTimes = 0;       //每日已经购买的精力数
        useStrenthTimes = 0;     //已使用的精力数
        freeStrenthTimes = 0;    //每日免费精力
    }
}
