/*
 * Holds one effect-table row: an ID from column 0 and a list of MAX_INDEX (19) integers from
 * columns 1 to 19.
 */
using System.Collections.Generic;

public class CRoleVisualEffectFightUnitConfig
{
    /// <summary>
    /// 人物形象特效配置表
    /// </summary>
    private int m_nID;
    private List<int> m_listEffect = new List<int>();
    public const int MAX_INDEX = 19;

    public CRoleVisualEffectFightUnitConfig()
    {
     	
    }
    public int nID
    {
        get { return m_nID; }
    }

    public List<int> listEffect
    {
        get { return m_listEffect; }
    }
    
    /// <summary>
    /// Appends rather than replaces, so each Init call adds 19 more entries; listEffect returns
    /// this same list instance, not a copy.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int nIndex = 0;
        m_nID = td.GetValueI(nIndex++);
        for (int i = 0; i < MAX_INDEX; i++ )
        {
            m_listEffect.Add(td.GetValueI(nIndex++));
        }
    }
}
