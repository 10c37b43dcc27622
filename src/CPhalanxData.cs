/*
 * Keeps one shared copy of formation state: a level per row, the occupied positions, and force
 * bonuses per row. UpdateData overwrites the row levels and rebuilds the position list from a
 * network structure. UpdateForceData copies the bonuses, and Clear resets all of it.
 */
using UnityEngine;
using System.Collections.Generic;
using Network;

public class CPhalanxData : Singleton<CPhalanxData>
{
    public int nRow1Lev;							// 前排阵法等级
    public int nRow2Lev;							// 中排阵法等级
    public int nRow3Lev;							// 后排阵法等级
    public byte ucAmount;							// 阵位数量
    public List<CPhalanxUnitData> lstPhalanxNodes = new List<CPhalanxUnitData>();				// 阵位信息

    /// <summary>
    /// 每行阵法加成
    /// </summary>
    public CPhalanxForceUnitData phalanxForceData = new CPhalanxForceUnitData();    
    public CPhalanxData()
    {

    }

    /// <summary>
    /// 更新阵位信息
    /// </summary>
    public void UpdateData(stPhalanx st)
    {
        nRow1Lev = st.nRow1Lev;
        nRow2Lev = st.nRow2Lev;
        nRow3Lev = st.nRow3Lev;
        // Clearing first makes the list match only the latest message; otherwise nodes from
        // earlier updates would pile up as duplicates.
        lstPhalanxNodes.Clear();
        for (int i = 0; i < st.lstPhalanxNodes.Count; ++i)
        {
            // Each position gets a new object, so the stored list holds no references to the
            // message's own elements.
            CPhalanxUnitData data = new CPhalanxUnitData();
            data.n64GeneralsID = st.lstPhalanxNodes[i].n64GeneralsID;
            data.nPos = st.lstPhalanxNodes[i].nPos;
            data.nRow = st.lstPhalanxNodes[i].nRow;
            lstPhalanxNodes.Add(data);
        }
    }

    /// <summary>
    /// 更新阵法加成
    /// </summary>
    public void UpdateForceData(stPhalanxForce st)
    {
        // A null message leaves the previous bonuses unchanged rather than zeroing them.
        if (st != null)
        {
            phalanxForceData.nRow1AddMagicForce = st.nRow1AddMagicForce;
            phalanxForceData.nRow1AddPhysicalForce = st.nRow1AddPhysicalForce;
            phalanxForceData.nRow1Intitate = st.nRow1Intitate;
            phalanxForceData.nRow2AddMagicForce = st.nRow2AddMagicForce;
            phalanxForceData.nRow2AddPhysicalForce = st.nRow2AddPhysicalForce;
            phalanxForceData.nRow2Intitate = st.nRow2Intitate;
            phalanxForceData.nRow3AddMagicForce = st.nRow3AddMagicForce;
            phalanxForceData.nRow3AddPhysicalForce = st.nRow3AddPhysicalForce;
            phalanxForceData.nRow3Intitate = st.nRow3Intitate;
        }
    }
    /// <summary>
    /// 清除数据
    /// </summary>
    public void Clear()
    {
        nRow1Lev = 0;
        nRow2Lev = 0;
        nRow3Lev = 0;
        lstPhalanxNodes.Clear();
        // Replacing the object means any caller still holding the old instance keeps its old
        // values.
        phalanxForceData = new CPhalanxForceUnitData();
    }
}
