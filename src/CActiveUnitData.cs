/*
 * Holds one activity's client-side progress and works out how many of its rewards can be claimed,
 * mainly to drive hint markers. Claimed rewards are kept as a bitmask in nAward, with bit n-1
 * standing for reward n; UpdateAwardState sets these bits, and IsAward and IsContinueChargeAward
 * read them. GetTotalFinishAward picks a counting rule by nActiveTypeID. Continuous-recharge types
 * sum GetContinueChargeFinishAwardAmount over three related activities, task types check task
 * lists, and the growth fund reads task and bag data. The remaining types test each configured
 * award with IsCanAward, which reads configuration and CData state and, for cumulative types, also
 * writes m_nHaveCount and m_nDifference.
 */
using System.Collections.Generic;

//活动数据
public class CActiveUnitData
{
    /// <summary>
    /// Starts at 100. IsCanAward only ever lowers it, to the smallest positive gap between a
    /// cumulative target and the current count; for example, a target of 5 with 3 owned lowers it
    /// to 2.
    /// </summary>
    public int m_nDifference = 100;
    public int nActiveID;
    public int nData;	//对应阶段值
    /// <summary>
    /// Bitmask of claimed rewards: bit n-1 set means reward n is claimed, so a value of 5 means
    /// rewards 1 and 3 are claimed and reward 2 is not.
    /// </summary>
    public int nAward;	//领奖标志 
    /// <summary>
    /// GetContinueChargeFinishAwardAmount reads this as the working index that it compares with
    /// each award's data0.
    /// </summary>
    public int nAdditonData;
    public int nStartTime;	//开始时间戳
    public int nOverTime;	//结束时间戳
    /// <summary>
    /// IsShowPoint returns true only while this is still 0.
    /// </summary>
    public byte ucClick;
    /// <summary>
    /// Count of matching items or roles from the most recent cumulative check in IsCanAward; the
    /// value is kept between calls.
    /// </summary>
    public int m_nHaveCount;
    /// <summary>
    /// Selects the branch taken in IsCanAward and GetTotalFinishAward.
    /// </summary>
    public int nActiveTypeID;
    /// <summary>
    /// GetTotalFinishAward reads this field, while IsCanAward and IsShowPoint look the
    /// configuration up again by nActiveTypeID.
    /// </summary>
    public CActivityTypeUnitConfig config;		//活动配置

    public CActiveUnitData()
    {
        
    }
    /// <summary>
    /// 修改领奖标志位
    /// </summary>
    /// <param name="nTime">在活动里面的顺序 1开始</param>
    public void UpdateAwardState(int nTime)
    {
        //服务器将奖励ID顺序按1,2,4,8.。依次存储。
        nAward = nAward | (1 << (nTime - 1));
    }
    /// <summary>
    /// 是否有可领取的完成奖励
    /// </summary>
    /// <param name="nDataStandard"></param>
    /// <returns></returns>
    public bool IsCanAward(int nDataStandard)
    {
        // Looks the configuration up by type ID instead of using the config field; a missing entry
        // makes the method return false.
        CActivityTypeUnitConfig actConfig = CConfig.ActivityType.GetActiveConfigByTypeID(nActiveTypeID);
        if (actConfig != null)
        {
            // Types outside the cumulative range use the config's nCompare1 rule; an unlisted
            // compare type falls out of the switch and reaches the final false.
            if (nActiveTypeID < (int)IDSeg.EActivityBeginID.CUMULATIVE_POINTS || nActiveTypeID > (int)IDSeg.EActivityBeginID.CUMULATIVE_POINTS_END)//非数值累加类型,按比较类型处理
            {
                switch (actConfig.nCompare1)
                {
                    case (int)CActiveConditionConstData.COMPARE_TYPE.NOT_GREATER_THAN://不大于
                        return nData <= nDataStandard && nData != 0;//由于（第一名等领取活动次数）默认值只能为0所以需要特殊处理
                    case (int)CActiveConditionConstData.COMPARE_TYPE.GREATER_THAN://大于
                        // This test accepts equality as well, so data 10 meets standard 10.
                        return nData >= nDataStandard;
                    case (int)CActiveConditionConstData.COMPARE_TYPE.EQUAL_TO://等于
                        return nData == nDataStandard;
                    case (int)CActiveConditionConstData.COMPARE_TYPE.BIT://按位与
                        // The standard is a bit index: standard 3 tests mask 8, and a standard of
                        // 0 or below tests bit 0.
                        int result = 1;
                        if (nDataStandard > 0)
                        {
                            result = result << (int)nDataStandard;
                        }
                        return ((nData & result) > 0);
                }
            }
            if (nActiveTypeID >= (int)IDSeg.EActivityBeginID.CUMULATIVE_POINTS && nActiveTypeID <= (int)IDSeg.EActivityBeginID.CUMULATIVE_POINTS_END)//数值累加类型,需要进行特殊处理
            {
                // Cumulative standards pack a target and a filter as target*10000 + filter, so
                // 50003 means at least 5 matching the filter value 3.
                int nStand = nDataStandard /10000;
                int nFlag = nDataStandard %10000;
                // Inside this sub-range the owned count comes from item or role data filtered by
                // nFlag, not from nData.
                if (nActiveTypeID >= (int)IDSeg.EActivityBeginID.ACTIVE_EQUIPMENT_ENHANCEMENT_AMOUNT&&nActiveTypeID <= (int)IDSeg.EActivityBeginID.TREASURE_STAR_AMOUNT) 
                {
                   
                    if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_EQUIPMENT_ENHANCEMENT_AMOUNT)
                    {
                      
                        m_nHaveCount = CData.item.GetEquiptStrengthCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_EQUIPMENT_QUALITY_AMOUNT)
                    {
                      
                        m_nHaveCount = CData.item.GetEquiptQualityCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_EQUIPMENT_STAR_AMOUNT)
                    {
                      
                        m_nHaveCount = CData.item.GetEquiptStarCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.STAR_TOTAL_GENERALS_WEAPON)
                    {
                        m_nHaveCount = CData.item.GetStarTotalGeneralsWeapon();
                        // Star totals take no filter, so the whole standard becomes the target.
                        nStand = nDataStandard;
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.STAR_TOTAL_EQUIP)
                    {
                        m_nHaveCount = CData.item.GetStarTotalEquip();
                        nStand = nDataStandard;
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_GENERAL_LEV_AMOUNT)//等级-------
                    {
                      
                        m_nHaveCount = CData.role.GetRoleLevCount(nFlag);
                    }
                     else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_GENERAL_APTITUDE_AMOUNT)//资质-------
                    {
                      
                        m_nHaveCount = CData.role.GetRoleAptitudeCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_GENERAL_QUALITY_AMOUNT)//品质
                    {
                       
                        m_nHaveCount = CData.role.GetRoleQualityCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_GENERAL_STAR_AMOUNT)//星级
                    {
                       
                        m_nHaveCount = CData.role.GetRoleStarCount(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_GENERAL_RANK_AMOUNT)//阶级
                    {
                       
                        // The filter is split once more: a filter of 512 passes 5 and 12 to
                        // GetRoleRankCount.
                        int nSub = nFlag%100;
                        nFlag = nFlag /100;
                        m_nHaveCount = CData.role.GetRoleRankCount(nFlag, nSub);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ARTIFACT_STRENGTH_AMOUNT)//神兵强化
                    {
                       
                        m_nHaveCount = CData.item.GetArtifactAmountByStrengthLevel(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.TREASURE_LEV_AMOUNT)//宝物强化
                    {
                        m_nHaveCount = CData.item.GetStrengthTreasure(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.TREASURE_QUALITY_AMOUNT)//宝物品质
                    {
                        m_nHaveCount = CData.item.GetQualityTreasure(nFlag);
                    }
                    else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.TREASURE_STAR_AMOUNT)//宝物星阶
                    {
                        m_nHaveCount = CData.item.GetStarTreasure(nFlag);
                    }
                    // Lowers m_nDifference to a smaller shortfall: 3 owned against a target of 5
                    // sets it to 2, unless it is already 2 or less.
                    if (nStand > m_nHaveCount && nStand - m_nHaveCount < m_nDifference)
                    {
						m_nDifference = nStand - m_nHaveCount;
                    }
                    return m_nHaveCount >= nStand;
                }

                // Arena rank is lower-is-better and is compared with the whole standard; 0 means
                // no rank yet, so it never qualifies.
                if (nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVE_ARENA_RANK)//特殊处理 排行用升序 other用降序
                {
                    if (nData == 0)
                    {
                        return false;
                    }
                    return nData <= nDataStandard;
                }
                if (nStand > m_nHaveCount && nStand - m_nHaveCount < m_nDifference)
                {
					m_nDifference = nStand - m_nHaveCount;
                }
                // Other cumulative types compare the progress value with the whole packed
                // standard, not with nStand.
                return nData >= nDataStandard;
            }
           
        }
        
        return false;
    }
    public bool IsAward(int nTime)
    {
        // True when bit nTime-1 is set: with nAward 5, times 1 and 3 are claimed and time 2 is
        // not.
        return ((nAward & (1 << (nTime - 1))) != 0) ? true : false;
    }
    /// <summary>
    /// Same bit test as IsAward, but against a mask passed in, which is another activity's nAward.
    /// </summary>
    private bool IsContinueChargeAward(int nTime,int nGetAwardStatue)
    {
        return ((nGetAwardStatue & (1 << (nTime - 1))) != 0) ? true : false;
    }

    /// <summary>
    /// 获得该活动类型能领取的奖励次数 活动至少一次奖励(用于活动按钮显示状态用)
    /// data1 完成需要的数量
    /// </summary>
    /// <returns></returns>
    public int GetTotalFinishAward()
    {
        int nAmount = 0;

        CActivityTypeUnitConfig config = this.config;
        if (config != null)
        {
            // In the default branch, data0 is the award's 1-based bit position and data1 the
            // standard passed to IsCanAward; in the growth-fund branch, data0 is a task template
            // ID.
            List<CAwardUnitConfig> lstAwardConfig = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
            if (this.nActiveTypeID == (int)IDSeg.EActivityBeginID.ACTIVITY_CONTINUE_RECHARGE|| nActiveTypeID == (int)IDSeg.EActivityBeginID.TEN_CONTINUE_RECHARGE)
            {
                // Sums over the three related recharge activities, each counted from its own data
                // object.
                List<int> lstCharge = GetContinueChargeActiveTypeIDList();
                for (int i = 0; i < lstCharge.Count; i++)
                {
                    nAmount += GetContinueChargeFinishAwardAmount(lstCharge[i]);
                }  
            }      
            else if (nActiveTypeID == (int)IDSeg.EActivityBeginID.DAILY_TASK || nActiveTypeID == (int)IDSeg.EActivityBeginID.WEEKLY_TASK)
            {
                // Task types add at most one, however many finished tasks are still unclaimed.
                if (CData.taskData.specificTimesTask.ContainsKey(nActiveTypeID))//推送检测
                {
                    List<CTaskUnitData> lstTask = CData.taskData.specificTimesTask.GetTaskListByActiveType(nActiveTypeID);
                    bool bCanAward = false;
                    foreach (CTaskUnitData t in lstTask)
                    {
                        if (t.isFinish && !t.isGetReward)
                        {
                            bCanAward = true;
                            break;
                        }
                    }
                    if (bCanAward)
                    {
                        nAmount++;
                    }
                }
            }
            else if (this.nActiveTypeID == (int)IDSeg.EActivityBeginID.GROWTHFUND)//兼容原来的任务领取 这里只需要检测是否完成推送
            {
                // For each growth-fund award whose task exists, adds how many times the bag can
                // pay the task's three item costs; the scarcest item sets the limit.
                for (int i = 0; i < lstAwardConfig.Count; i++)
                {
                    CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(lstAwardConfig[i].data0);
                    if (taskConfig != null)
                    {
                        CTaskUnitData task = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
                        if (task != null)
                        {
                            int nBagAmount = CData.item.GetAmountByTypeID(taskConfig.nData1);
                            // Example: 10 of the first item at 3 each gives 3, 7 of the second at
                            // 2 each gives 3, and 20 of the third at 5 each gives 4, so 3 is
                            // added. nData2, nData4 and nData6 must be nonzero, or the integer
                            // division throws.
                            int nTempAmount = nBagAmount / taskConfig.nData2;

                            nBagAmount = CData.item.GetAmountByTypeID(taskConfig.nData3);
                            nTempAmount = (nBagAmount / taskConfig.nData4 ) < nTempAmount ? (nBagAmount / taskConfig.nData4) : nTempAmount;

                            nBagAmount = CData.item.GetAmountByTypeID(taskConfig.nData5);
                            nTempAmount = (nBagAmount / taskConfig.nData6 ) < nTempAmount ? (nBagAmount / taskConfig.nData6) : nTempAmount;
                            nAmount += nTempAmount;
                        }
                    }
                }

                //可领取 + 已领取
                CActivityTypeUnitConfig cfgAct = CConfig.ActivityType.GetActiveConfigByTypeID((int)IDSeg.EActivityBeginID.GROWTHFUND_MONEY);
                List<CAwardUnitConfig> lstAward = CConfig.Award.GetAwardByTypeID(cfgAct.nAwardType0);
                for (int i = 0; i < lstAward.Count; i++)
                {
                    CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(lstAward[i].data0);
                    if (taskConfig != null)
                    {
                        CTaskUnitData task = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
                        if (task != null)
                        {
                            // Counts a money-fund task whose progress nData2 has reached the
                            // template target nData1 while the task's own nData1 is still 0.
                            if (task.nData2 >= taskConfig.nData1 && task.nData1 == 0)
                            {
                                ++nAmount;
                            }
                        }
                    }
                }

                //可领取 + 已领取
                cfgAct = CConfig.ActivityType.GetActiveConfigByTypeID((int)IDSeg.EActivityDetailType.COUNTRY_GROWTH_FUND);
                lstAward = CConfig.Award.GetAwardByTypeID(cfgAct.nAwardType0);
                for (int i = 0; i < lstAward.Count; i++)
                {
                    CTaskTemplateUnitConfig taskConfig = CConfig.Task.GetTaskByID(lstAward[i].data0);
                    if (taskConfig != null)
                    {
                        CTaskUnitData task = CData.taskData.GetTaskBynTaskTemplateID(taskConfig.nID);
                        if (task != null)
                        {
                            // Times finished is progress divided by the per-time target; it counts
                            // only while above the claimed tally in nData1.
                            int nNumFinish = task.nData2 / taskConfig.nData1;
                            if (nNumFinish > 0 && nNumFinish > task.nData1)
                            {
                                nAmount++;
                            }
                        }
                    }
                }
            }
            else
            {
                // Each award counts when its bit is unclaimed and IsCanAward accepts its standard;
                // each call here may also update m_nHaveCount and m_nDifference.
                for (int i = 0; i < lstAwardConfig.Count; i++)
                {
                    if (!IsAward(lstAwardConfig[i].data0) && this.IsCanAward(lstAwardConfig[i].data1))
                    {
                        nAmount++;
                    }
                }   
            }

        }
        return nAmount;
    }
    /// <summary>
    /// 这个方法暂时 仅提供给 充值获得管理 使用 请谨慎调用
    /// 计算可领取的次数 用于充值获得活动显示红点
    /// </summary>
    /// <param name="nTypeID"></param>
    /// <returns></returns>
    public int GetContinueChargeFinishAwardAmount(int nTypeID)
    {
        int nAmount = 0;
        // Reads another activity's data by type ID, so the claim bits and progress come from that
        // object, not from this one.
        CActiveUnitData active = CData.active.GetActiveData(nTypeID);
        CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID(nTypeID);
        if (config != null && active != null)
        {
            List<CAwardUnitConfig> lstAwardConfig = CConfig.Award.GetAwardByTypeID(config.nAwardType0);
            // The working index starts at nAdditonData and moves one step ahead when the first
            // award's standard is above the current progress.
            int nActiveAwardAmount = active.nAdditonData;	

            if (lstAwardConfig.Count > 0)
            {
                if (lstAwardConfig[0].data1 <= active.nData)
                {
                    nActiveAwardAmount = active.nAdditonData;
                }
                else
                {
                    nActiveAwardAmount = active.nAdditonData + 1;
                }
            }
            // The index is then held between 1 and Count - 1; an empty list makes it -1, the loop
            // below does not run, and 0 is returned.
            if (nActiveAwardAmount == 0)
            {
                nActiveAwardAmount = 1;
            }
            if (nActiveAwardAmount > lstAwardConfig.Count - 1)
            {
                nActiveAwardAmount = lstAwardConfig.Count - 1;
            }
            // Example with data0 values 1 to 4, every data1 100, nAdditonData 2, nData 150 and
            // nothing claimed. The index stays 2, award 1 counts as earlier, and award 2 counts
            // because 150 >= 100. Award 3 is ahead, and award 4 would need nAdditonData 4, so 2 is
            // returned.
            for (int i = 0; i < lstAwardConfig.Count; i++)
            {
                // The last award counts only when nAdditonData equals its data0 exactly and it is
                // unclaimed.
                if (i == lstAwardConfig.Count - 1)
                {
                    if (active.nAdditonData == lstAwardConfig[i].data0 && !IsContinueChargeAward(lstAwardConfig[i].data0, active.nAward))
                        ++nAmount;
                }
                else
                {
                    // Awards before the working index count when unclaimed; the award at the index
                    // also needs progress nData to reach its data1.
                    if (nActiveAwardAmount > lstAwardConfig[i].data0)
                    {
                        if (!IsContinueChargeAward(lstAwardConfig[i].data0, active.nAward))
                        {
                            nAmount++;
                        }
                    }
                    else if (nActiveAwardAmount == lstAwardConfig[i].data0)
                    {
                        if (!IsContinueChargeAward(lstAwardConfig[i].data0, active.nAward) && active.nData >= lstAwardConfig[i].data1)
                        {
                            nAmount++;
                        }
                    }
                }
            }
        }
        return nAmount;
    }
    public List<int> GetContinueChargeActiveTypeIDList()
    {
        List<int> chargeTypeID = new List<int>();
        // TEN_CONTINUE_RECHARGE maps to its three related type IDs; any other type, including
        // ACTIVITY_CONTINUE_RECHARGE, gets the ACTIVITY ones.
        if (nActiveTypeID == (int)IDSeg.EActivityBeginID.TEN_CONTINUE_RECHARGE)
        {

            chargeTypeID = new List<int>() { (int)IDSeg.EActivityBeginID.TEN_CONTINUE_RECHARGE, (int)IDSeg.EActivityBeginID.TEN_CONTINUE_RECHARGE_2, (int)IDSeg.EActivityBeginID.TEN_CONTINUE_RECHARGE_3 };
        }
        else
        {
            chargeTypeID = new List<int>() { (int)IDSeg.EActivityBeginID.ACTIVITY_CONTINUE_RECHARGE, (int)IDSeg.EActivityBeginID.ACTIVITY_CONTINUE_RECHARGE_2, (int)IDSeg.EActivityBeginID.ACTIVITY_CONTINUE_RECHARGE_3 };
        }
        return chargeTypeID;
    }
    /// <summary>
    /// 检测活动按钮上是否显示小红点提示
    /// </summary>
    /// <returns></returns>
    public bool IsShowPoint()
    {
        // Returns true only when the config has nClick 1, ucClick is still 0, and CData.active
        // reports the config's activity type as active; a missing config gives false.
        CActivityTypeUnitConfig config = CConfig.ActivityType.GetActiveConfigByTypeID(nActiveTypeID);
        if (config != null)
        {
            //新活动显示 可领取显示 活动未结束
            if (config.nClick == 1 && ucClick == 0 && CData.active.isHaveActive(config.nActivityType))
            {
                return true;
            }
        }
        return false;
    }
}
