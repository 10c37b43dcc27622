/*
 * Holds one strength table row. The row has id, item type, strength level and exp, strength type,
 * attribute id, force, money cost, a rate and four consumed item type and amount pairs. Init fills
 * every value from one CSV row, and read-only properties expose them.
 */
using UnityEngine;

///内容配置数据类
 public class CItemStrengthUnitConfig
{
 
 /// <summary>
 /// Zero until Init runs, since Init is the only code that writes these fields.
 /// </summary>
 int m_nID;
 int m_nItemTypeID;
 int m_nStrengthLevel;
 int m_nStrengthExp;
 int m_nStrengthType;
 int m_nAttribTypeID;
 int m_nForce;
 int m_nMoneyCost;
 int m_nRate;
 /// <summary>
 /// Four consume slots, each an item type plus an amount, in columns 9 to 16. The break-through and
 /// upgrade-quality rows have a helper that filters out empty slots, but this class has none.
 /// Callers wanting only filled slots must skip pairs with a zero type or amount themselves.
 /// </summary>
 int m_nConsumeItemItemType1;
 int m_nConsumeAmount1;
 int m_nConsumeItemItemType2;
 int m_nConsumeAmount2;
 int m_nConsumeItemItemType3;
 int m_nConsumeAmount3;
 int m_nConsumeItemItemType4;
 int m_nConsumeAmount4;

 public CItemStrengthUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public int nItemTypeID
    {
        get
        {
            return  m_nItemTypeID;
        }   
    } 
 
 public int nStrengthLevel
    {
        get
        {
            return  m_nStrengthLevel;
        }   
    } 
 
 public int nStrengthExp
    {
        get
        {
            return  m_nStrengthExp;
        }   
    } 
 
 public int nStrengthType
    {
        get
        {
            return  m_nStrengthType;
        }   
    } 
 
 public int nAttribTypeID
    {
        get
        {
            return  m_nAttribTypeID;
        }   
    } 
 
 public int nForce
    {
        get
        {
            return  m_nForce;
        }   
    } 
 
 public int nMoneyCost
    {
        get
        {
            return  m_nMoneyCost;
        }   
    } 
 
 public int nRate
    {
        get
        {
            return  m_nRate;
        }   
    } 
 
 public int nConsumeItemItemType1
    {
        get
        {
            return  m_nConsumeItemItemType1;
        }   
    } 
 
 public int nConsumeAmount1
    {
        get
        {
            return  m_nConsumeAmount1;
        }   
    } 
 
 public int nConsumeItemItemType2
    {
        get
        {
            return  m_nConsumeItemItemType2;
        }   
    } 
 
 public int nConsumeAmount2
    {
        get
        {
            return  m_nConsumeAmount2;
        }   
    } 
 
 public int nConsumeItemItemType3
    {
        get
        {
            return  m_nConsumeItemItemType3;
        }   
    } 
 
 public int nConsumeAmount3
    {
        get
        {
            return  m_nConsumeAmount3;
        }   
    } 
 
 public int nConsumeItemItemType4
    {
        get
        {
            return  m_nConsumeItemItemType4;
        }   
    } 
 
 public int nConsumeAmount4
    {
        get
        {
            return  m_nConsumeAmount4;
        }   
    } 
 
    /// <summary>
    /// Reads 17 columns in declaration order: id 0, item type 1, level 2, exp 3, type 4, attribute
    /// 5, force 6, money cost 7, rate 8, then the four pairs. A new table column needs a new line
    /// here at the matching position.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_nItemTypeID =  td.GetValueI(iIndex++);
        m_nStrengthLevel =  td.GetValueI(iIndex++);
        m_nStrengthExp =  td.GetValueI(iIndex++);
        m_nStrengthType =  td.GetValueI(iIndex++);
        m_nAttribTypeID =  td.GetValueI(iIndex++);
        m_nForce =  td.GetValueI(iIndex++);
        m_nMoneyCost =  td.GetValueI(iIndex++);
        m_nRate =  td.GetValueI(iIndex++);
        m_nConsumeItemItemType1 =  td.GetValueI(iIndex++);
        m_nConsumeAmount1 =  td.GetValueI(iIndex++);
        m_nConsumeItemItemType2 =  td.GetValueI(iIndex++);
        m_nConsumeAmount2 =  td.GetValueI(iIndex++);
        m_nConsumeItemItemType3 =  td.GetValueI(iIndex++);
        m_nConsumeAmount3 =  td.GetValueI(iIndex++);
        m_nConsumeItemItemType4 =  td.GetValueI(iIndex++);
        m_nConsumeAmount4 =  td.GetValueI(iIndex++);
    }
}
