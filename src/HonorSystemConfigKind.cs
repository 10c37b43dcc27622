/*
 * Holds two small honor tables, each filled by Init from one CSV row. A rank row has id, honor
 * type, rank and title, and an honor row has id and name.
 */
using UnityEngine;

///内容配置数据类
 public class CHonorRankUnitConfig
{
 
 int m_nID;
 int m_nHonorTypeID;
 int m_nRank;
 string m_strTitle = string.Empty;

 public CHonorRankUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public int nHonorTypeID
    {
        get
        {
            return  m_nHonorTypeID;
        }   
    } 
 
 public int nRank
    {
        get
        {
            return  m_nRank;
        }   
    } 
 
 public string strTitle
    {
        get
        {
            return  m_strTitle;
        }   
    } 
 
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_nHonorTypeID =  td.GetValueI(iIndex++);
        m_nRank =  td.GetValueI(iIndex++);
        // The title is the only text column, read last at column 3.
        m_strTitle =  td.GetValue(iIndex++);
    }
}
public class CHonorUnitConfig
{
 
 /// <summary>
 /// Public fields, so other code can overwrite them after Init, and the properties then report the
 /// changed values.
 /// </summary>
 public int m_nID;
 public string m_strName = string.Empty;

 public CHonorUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public string strName
    {
        get
        {
            return  m_strName;
        }   
    } 
 
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_strName =  td.GetValue(iIndex++);
    }
}
