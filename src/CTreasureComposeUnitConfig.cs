/*
 * Holds one compose formula, filled by Init from ten integer values in declaration order.
 * GetConsumes turns the two item-type and amount pairs into a fresh list of AwardInfo entries. It
 * keeps only pairs whose type and amount are both positive, so the list holds zero, one or two
 * entries.
 */
using System.Collections.Generic;

/// <summary>
/// 合成公式
/// </summary>
public class CTreasureComposeUnitConfig
{
    private int m_nID = 0;
    private int m_nTargetQuality = 0;
    private int m_nSrcQuality = 0;
    private int m_nSrcAmount = 0;
    private int m_nConsumeItemType1 = 0;
    private int m_nConsumeItemAmount1 = 0;
    private int m_nConsumeItemType2 = 0;
    private int m_nConsumeItemAmount2 = 0;
    private int m_nRate = 0;
    private int m_nLuckDrawType = 0;

    public int nID { get { return m_nID; } }
    public int nTargetQuality { get { return m_nTargetQuality; } }
    public int nSrcQuality { get { return m_nSrcQuality; } }
    public int nSrcAmount { get { return m_nSrcAmount; } }
    public int nConsumeItemType1 { get { return m_nConsumeItemType1; } }
    public int nConsumeItemAmount1 { get { return m_nConsumeItemAmount1; } }
    public int nConsumeItemType2 { get { return m_nConsumeItemType2; } }
    public int nConsumeItemAmount2 { get { return m_nConsumeItemAmount2; } }
    public int nRate { get { return m_nRate; } }
    public int nLuckDrawType { get { return m_nLuckDrawType; } }

    public CTreasureComposeUnitConfig() { }
    public void Init(CSVFileHelper.stTrunkData td)
    {
        int index = 0;
        m_nID = td.GetValueI(index++);
        m_nTargetQuality = td.GetValueI(index++);
        m_nSrcQuality = td.GetValueI(index++);
        m_nSrcAmount = td.GetValueI(index++);
        m_nConsumeItemType1 = td.GetValueI(index++);
        m_nConsumeItemAmount1 = td.GetValueI(index++);
        m_nConsumeItemType2 = td.GetValueI(index++);
        m_nConsumeItemAmount2 = td.GetValueI(index++);
        m_nRate = td.GetValueI(index++);
        m_nLuckDrawType = td.GetValueI(index++);
    }

    /// <summary>
    /// For example, type1 2001 with amount 3, plus type2 0 with amount 5, gives one entry (2001, 3,
    /// 0); the second pair is dropped because its type is 0. Each call builds a new list, so
    /// callers can change it without touching the record.
    /// </summary>
    public List<AwardInfo> GetConsumes()
    {
        List<AwardInfo> consumeList = new List<AwardInfo>();
        if (m_nConsumeItemType1 > 0 && m_nConsumeItemAmount1 > 0)
        {
            consumeList.Add(new AwardInfo(m_nConsumeItemType1, m_nConsumeItemAmount1, 0));
        }
        if (m_nConsumeItemType2 > 0 && m_nConsumeItemAmount2 > 0)
        {
            consumeList.Add(new AwardInfo(m_nConsumeItemType2, m_nConsumeItemAmount2, 0));
        }

        return consumeList;
    }
}
