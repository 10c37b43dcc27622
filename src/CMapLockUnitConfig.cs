/*
 * Holds one row of the map-lock table: an id followed by a fixed run of 15 blocks. Each block has
 * 11 integers: a model with its position and angle, then a position with width, height and angle.
 * Init reads 1 + 15 × 11 = 166 columns and adds one entry per block to structList. The property
 * hands out the stored list itself, so a change made by a caller changes this config.
 */
using System.Collections.Generic;

public class CMapLockUnitConfig
{
    /// <summary>
    /// One lock block. Its fields are public and writable, so entries in structList can be changed
    /// after Init.
    /// </summary>
    public class CMapLockUnitStructConfig
    {
        public int nModel = 0;
        public int nModelPosX = 0;
        public int nModelPosY = 0;
        public int nModelPosZ = 0;
        public int nModelAngle = 0;
        public int nPosX = 0;
        public int nPosY = 0;
        public int nPosZ = 0;
        public int nWidth = 0;
        public int nHeight = 0;
        public int nAngle = 0;
    }
    private int m_nID = 0;
    private List<CMapLockUnitStructConfig> m_structList = new List<CMapLockUnitStructConfig>();

    public int nID
    {
        get { return m_nID; }
    }
    public List<CMapLockUnitStructConfig> structList
    {
        get { return m_structList; }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int i = 0;
        m_nID = td.GetValueI(i++);

        // Always creates exactly 15 entries, even when a block's columns are all zero. Init does
        // not clear the list, so calling it twice leaves 30 entries.
        for (int l = 0; l < 15; ++l)
        {
            CMapLockUnitStructConfig cfg = new CMapLockUnitStructConfig();
            cfg.nModel = td.GetValueI(i++);
            cfg.nModelPosX = td.GetValueI(i++);
            cfg.nModelPosY = td.GetValueI(i++);
            cfg.nModelPosZ = td.GetValueI(i++);
            cfg.nModelAngle = td.GetValueI(i++);
            cfg.nPosX = td.GetValueI(i++);
            cfg.nPosY = td.GetValueI(i++);
            cfg.nPosZ = td.GetValueI(i++);
            cfg.nWidth = td.GetValueI(i++);
            cfg.nHeight = td.GetValueI(i++);
            cfg.nAngle = td.GetValueI(i++);
            m_structList.Add(cfg);
        }
    }
}
