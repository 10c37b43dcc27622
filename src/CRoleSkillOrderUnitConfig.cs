/*
 * Holds one row of the skill sequence table: an ID followed by up to seven skill ID/time pairs.
 * Init reads them by position, and GetSkill and GetTime fetch a slot by its 1-based number.
 * GetMaxIndex finds how many leading slots are filled, so a caller can step from 1 to GetMaxIndex,
 * reading each skill and its time.
 */
using System.Security.Cryptography;

using UnityEngine;


//技能序列表  数据结构
public class CRoleSkillOrderUnitConfig
{
	//技能序列ID
	 private int m_nID;
	//技能1ID
	 private int m_nSkill1;
	//技能1时间（毫秒）
	 private int m_nTime1;
	//技能2ID
	 private int m_nSkill2;
	//技能2时间（毫秒）
	 private int m_nTime2;
	//技能3ID
	 private int m_nSkill3;
	//技能3时间（毫秒）
	 private int m_nTime3;
	//技能4ID
	 private int m_nSkill4;
	//技能4时间（毫秒）
	 private int m_nTime4;
	//技能5ID
	 private int m_nSkill5;
	//技能5时间（毫秒）
	 private int m_nTime5;
	//技能6ID
	 private int m_nSkill6;
	//技能6时间（毫秒）
	 private int m_nTime6;
	//技能7ID
	 private int m_nSkill7;
	//技能7时间（毫秒）
	 private int m_nTime7;
	 
	public CRoleSkillOrderUnitConfig()
	{
	}
    public int nID
	{
		 get
		 {
		 		return m_nID;
		 }		 
	}
    public int nSkill1
	{
		 get
		 {
		 		return m_nSkill1;
		 }		 
	}
    public int nTime1
	{
		 get
		 {
		 		return m_nTime1;
		 }		 
	}
    public int nSkill2
	{
		 get
		 {
		 		return m_nSkill2;
		 }		 
	}
    public int nTime2
	{
		 get
		 {
		 		return m_nTime2;
		 }		 
	}
    public int nSkill3
	{
		 get
		 {
		 		return m_nSkill3;
		 }		 
	}
    public int nTime3
	{
		 get
		 {
		 		return m_nTime3;
		 }		 
	}
    public int nSkill4
	{
		 get
		 {
		 		return m_nSkill4;
		 }		 
	}
    public int nTime4
	{
		 get
		 {
		 		return m_nTime4;
		 }		 
	}
    public int nSkill5
	{
		 get
		 {
		 		return m_nSkill5;
		 }		 
	}
    public int nTime5
	{
		 get
		 {
		 		return m_nTime5;
		 }		 
	}
    public int nSkill6
	{
		 get
		 {
		 		return m_nSkill6;
		 }		 
	}
    public int nTime6
	{
		 get
		 {
		 		return m_nTime6;
		 }		 
	}
    public int nSkill7
	{
		 get
		 {
		 		return m_nSkill7;
		 }		 
	}
    public int nTime7
	{
		 get
		 {
		 		return m_nTime7;
		 }		 
	}
    /// <summary>
    /// After the ID in column 0, columns alternate skill ID and time, so slot n's skill is in
    /// column 2n-1 and its time in column 2n.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIdx = 0;
        m_nID = td.GetValueI(nIdx++);
        m_nSkill1 = td.GetValueI(nIdx++);
        m_nTime1 = td.GetValueI(nIdx++);
        m_nSkill2 = td.GetValueI(nIdx++);
        m_nTime2 = td.GetValueI(nIdx++);
        m_nSkill3 = td.GetValueI(nIdx++);
        m_nTime3 = td.GetValueI(nIdx++);
        m_nSkill4 = td.GetValueI(nIdx++);
        m_nTime4 = td.GetValueI(nIdx++);
        m_nSkill5 = td.GetValueI(nIdx++);
        m_nTime5 = td.GetValueI(nIdx++);
        m_nSkill6 = td.GetValueI(nIdx++);
        m_nTime6 = td.GetValueI(nIdx++);
        m_nSkill7 = td.GetValueI(nIdx++);
        m_nTime7 = td.GetValueI(nIdx++);
    }

    /// <summary>
    /// Slots are numbered 1 to 7. An index of 0, 8 or any other value returns 0, the same value an
    /// empty slot holds.
    /// </summary>
    public int GetSkill(int index)
    {
        switch (index)
        {
            case 1: return nSkill1;
            case 2: return nSkill2;
            case 3: return nSkill3;
            case 4: return nSkill4;
            case 5: return nSkill5;
            case 6: return nSkill6;
            case 7: return nSkill7;
        }
        return 0;
    }


    /// <summary>
    /// Converts the stored milliseconds to seconds by multiplying by 0.001, so a time of 1500 gives
    /// 1.5f. An index outside 1 to 7 returns 0.
    /// </summary>
    public float GetTime(int index)
    {
        switch (index)
        {
            case 1: return nTime1*0.001f;
            case 2: return nTime2 * 0.001f;
            case 3: return nTime3 * 0.001f;
            case 4: return nTime4 * 0.001f;
            case 5: return nTime5 * 0.001f;
            case 6: return nTime6 * 0.001f;
            case 7: return nTime7 * 0.001f;
        }
        return 0;
    }

    /// <summary>
    /// Walks the slots in order and returns the first k whose skill is above 0 while the next slot
    /// is exactly 0. If there is no such k, it returns 7 when slot 7 is filled and 1 otherwise.
    /// Example: 101, 102, 0 gives 2. Because the first empty slot ends the count, 101, 0, 103 gives
    /// 1. A row with every slot 0 also gives 1, the same as a single filled slot.
    /// </summary>
    public int GetMaxIndex()
    {
        if (nSkill1 > 0 && nSkill2 == 0)
        {
            return 1;
        }
        else if (nSkill2 > 0 && nSkill3 == 0)
        {
            return 2;
        }
        else if (nSkill3 > 0 && nSkill4 == 0)
        {
            return 3;
        }
        else if (nSkill4 > 0 && nSkill5 == 0)
        {
            return 4;
        }
        else if (nSkill5 > 0 && nSkill6 == 0)
        {
            return 5;
        }
        else if (nSkill6 > 0 && nSkill7 == 0)
        {
            return 6;
        }
        else if (nSkill7 > 0)
        {
            return 7;
        }
        return 1;
    }
}
