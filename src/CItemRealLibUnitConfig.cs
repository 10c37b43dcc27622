/*
 * Holds one row of a lib table. It has six leading values (id, index, attribute type, rate, client
 * min and client max), then six numbered groups of a rate, a min value and a max value. Init fills
 * every field from one CSV row. Get-only properties expose each column unchanged, and the class
 * computes nothing from them.
 */
using UnityEngine;

///内容配置数据类
 public class CItemRealLibUnitConfig
{
 
 /// <summary>
 /// Private and set only in Init, so all values read as zero before Init runs.
 /// </summary>
 int m_nID;
 int m_nIndex;
 int m_nAttribType;
 int m_nRate;
 int m_nClientMin;
 int m_nClientMax;
 /// <summary>
 /// Six groups of three, where group k starts at column 6 + 3 × (k − 1). So group 1 spans columns 6
 /// to 8 and group 6 spans columns 21 to 23.
 /// </summary>
 int m_nRate_1;
 int m_nValMin_1;
 int m_nValMax_1;
 int m_nRate_2;
 int m_nValMin_2;
 int m_nValMax_2;
 int m_nRate_3;
 int m_nValMin_3;
 int m_nValMax_3;
 int m_nRate_4;
 int m_nValMin_4;
 int m_nValMax_4;
 int m_nRate_5;
 int m_nValMin_5;
 int m_nValMax_5;
 int m_nRate_6;
 int m_nValMin_6;
 int m_nValMax_6;

 public CItemRealLibUnitConfig()
    {
    }
 
 public int nID
    {
        get
        {
            return  m_nID;
        }   
    } 
 
 public int nIndex
    {
        get
        {
            return  m_nIndex;
        }   
    } 
 
 public int nAttribType
    {
        get
        {
            return  m_nAttribType;
        }   
    } 
 
 public int nRate
    {
        get
        {
            return  m_nRate;
        }   
    } 
 
 public int nClientMin
    {
        get
        {
            return  m_nClientMin;
        }   
    } 
 
 public int nClientMax
    {
        get
        {
            return  m_nClientMax;
        }   
    } 
 
 /// <summary>
 /// Each group is exposed as three separate properties. Nothing here checks that a min does not
 /// exceed its max, or combines the rates, so callers get the row exactly as written.
 /// </summary>
 public int nRate_1
    {
        get
        {
            return  m_nRate_1;
        }   
    } 
 
 public int nValMin_1
    {
        get
        {
            return  m_nValMin_1;
        }   
    } 
 
 public int nValMax_1
    {
        get
        {
            return  m_nValMax_1;
        }   
    } 
 
 public int nRate_2
    {
        get
        {
            return  m_nRate_2;
        }   
    } 
 
 public int nValMin_2
    {
        get
        {
            return  m_nValMin_2;
        }   
    } 
 
 public int nValMax_2
    {
        get
        {
            return  m_nValMax_2;
        }   
    } 
 
 public int nRate_3
    {
        get
        {
            return  m_nRate_3;
        }   
    } 
 
 public int nValMin_3
    {
        get
        {
            return  m_nValMin_3;
        }   
    } 
 
 public int nValMax_3
    {
        get
        {
            return  m_nValMax_3;
        }   
    } 
 
 public int nRate_4
    {
        get
        {
            return  m_nRate_4;
        }   
    } 
 
 public int nValMin_4
    {
        get
        {
            return  m_nValMin_4;
        }   
    } 
 
 public int nValMax_4
    {
        get
        {
            return  m_nValMax_4;
        }   
    } 
 
 public int nRate_5
    {
        get
        {
            return  m_nRate_5;
        }   
    } 
 
 public int nValMin_5
    {
        get
        {
            return  m_nValMin_5;
        }   
    } 
 
 public int nValMax_5
    {
        get
        {
            return  m_nValMax_5;
        }   
    } 
 
 public int nRate_6
    {
        get
        {
            return  m_nRate_6;
        }   
    } 
 
 public int nValMin_6
    {
        get
        {
            return  m_nValMin_6;
        }   
    } 
 
 public int nValMax_6
    {
        get
        {
            return  m_nValMax_6;
        }   
    } 
 
    /// <summary>
    /// Consumes 24 columns, 0 to 23, in the exact order of these assignments. Column 4 is the
    /// client min and column 5 the client max. Reordering a line changes which column feeds which
    /// field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_nID =  td.GetValueI(iIndex++);
        m_nIndex =  td.GetValueI(iIndex++);
        m_nAttribType =  td.GetValueI(iIndex++);
        m_nRate =  td.GetValueI(iIndex++);
        m_nClientMin =  td.GetValueI(iIndex++);
        m_nClientMax =  td.GetValueI(iIndex++);
        m_nRate_1 =  td.GetValueI(iIndex++);
        m_nValMin_1 =  td.GetValueI(iIndex++);
        m_nValMax_1 =  td.GetValueI(iIndex++);
        m_nRate_2 =  td.GetValueI(iIndex++);
        m_nValMin_2 =  td.GetValueI(iIndex++);
        m_nValMax_2 =  td.GetValueI(iIndex++);
        m_nRate_3 =  td.GetValueI(iIndex++);
        m_nValMin_3 =  td.GetValueI(iIndex++);
        m_nValMax_3 =  td.GetValueI(iIndex++);
        m_nRate_4 =  td.GetValueI(iIndex++);
        m_nValMin_4 =  td.GetValueI(iIndex++);
        m_nValMax_4 =  td.GetValueI(iIndex++);
        m_nRate_5 =  td.GetValueI(iIndex++);
        m_nValMin_5 =  td.GetValueI(iIndex++);
        m_nValMax_5 =  td.GetValueI(iIndex++);
        m_nRate_6 =  td.GetValueI(iIndex++);
        m_nValMin_6 =  td.GetValueI(iIndex++);
        m_nValMax_6 =  td.GetValueI(iIndex++);
    }
}
