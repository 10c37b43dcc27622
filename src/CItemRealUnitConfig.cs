/*
 * Holds one row keyed by id with an item quality and a specific type. It also has paired min and
 * max values for refine and gold heart, five rates, a lib index, a material type with its amount,
 * a money value and a wash level. Init reads the row once, and the get-only properties return the
 * values as read.
 */
using UnityEngine;

///内容配置数据类
 public class CItemRealUnitConfig
{
 
 int m_nID;
 int m_nItemQuality;
 int m_nItemSpecificType;
 /// <summary>
 /// Min and max pairs are stored as read, and no ordering between them is enforced here.
 /// </summary>
 int m_nRefineMin;
 int m_nRefineMax;
 int m_nGoldHeartMin;
 int m_nGoldHeartMax;
 /// <summary>
 /// The five rates occupy columns 7 to 11, in order 1 to 5.
 /// </summary>
 int m_nRate1;
 int m_nRate2;
 int m_nRate3;
 int m_nRate4;
 int m_nRate5;
 int m_nLibIndex;
 int m_nMaterialTypeID;
 int m_nMaterialAmount;
 int m_nMoney;
 int m_nWashLevel;

 public CItemRealUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public int nItemQuality
    {
        get
        {
            return  m_nItemQuality;
        }   
    } 
 
 public int nItemSpecificType
    {
        get
        {
            return  m_nItemSpecificType;
        }   
    } 
 
 public int nRefineMin
    {
        get
        {
            return  m_nRefineMin;
        }   
    } 
 
 public int nRefineMax
    {
        get
        {
            return  m_nRefineMax;
        }   
    } 
 
 public int nGoldHeartMin
    {
        get
        {
            return  m_nGoldHeartMin;
        }   
    } 
 
 public int nGoldHeartMax
    {
        get
        {
            return  m_nGoldHeartMax;
        }   
    } 
 
 public int nRate1
    {
        get
        {
            return  m_nRate1;
        }   
    } 
 
 public int nRate2
    {
        get
        {
            return  m_nRate2;
        }   
    } 
 
 public int nRate3
    {
        get
        {
            return  m_nRate3;
        }   
    } 
 
 public int nRate4
    {
        get
        {
            return  m_nRate4;
        }   
    } 
 
 public int nRate5
    {
        get
        {
            return  m_nRate5;
        }   
    } 
 
 public int nLibIndex
    {
        get
        {
            return  m_nLibIndex;
        }   
    } 
 
 public int nMaterialTypeID
    {
        get
        {
            return  m_nMaterialTypeID;
        }   
    } 
 
 public int nMaterialAmount
    {
        get
        {
            return  m_nMaterialAmount;
        }   
    } 
 
 public int nMoney
    {
        get
        {
            return  m_nMoney;
        }   
    } 
 
 public int nWashLevel
    {
        get
        {
            return  m_nWashLevel;
        }   
    } 
 
    /// <summary>
    /// Reads 17 columns, 0 to 16. The layout is id 0, quality 1, specific type 2, refine min and
    /// max 3 to 4, gold heart min and max 5 to 6, rates 7 to 11, lib index 12, material type and
    /// amount 13 to 14, money 15 and wash level 16.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_nItemQuality =  td.GetValueI(iIndex++);
        m_nItemSpecificType =  td.GetValueI(iIndex++);
        m_nRefineMin =  td.GetValueI(iIndex++);
        m_nRefineMax =  td.GetValueI(iIndex++);
        m_nGoldHeartMin =  td.GetValueI(iIndex++);
        m_nGoldHeartMax =  td.GetValueI(iIndex++);
        m_nRate1 =  td.GetValueI(iIndex++);
        m_nRate2 =  td.GetValueI(iIndex++);
        m_nRate3 =  td.GetValueI(iIndex++);
        m_nRate4 =  td.GetValueI(iIndex++);
        m_nRate5 =  td.GetValueI(iIndex++);
        m_nLibIndex =  td.GetValueI(iIndex++);
        m_nMaterialTypeID =  td.GetValueI(iIndex++);
        m_nMaterialAmount =  td.GetValueI(iIndex++);
        m_nMoney =  td.GetValueI(iIndex++);
        m_nWashLevel = td.GetValueI(iIndex++);
    }
}
