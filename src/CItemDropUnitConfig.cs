/*
 * Holds one row of an item drop table. The row is an item type id followed by up to ten drop
 * entries, each a drop type and a parameter, and an entry is kept only when its type is non-zero.
 */
using System.Collections.Generic;
using UnityEngine;

///内容配置数据类
public class CItemDropSubUnitConfig
{
 public int nDropType;
 public int nDropParam;

 public CItemDropSubUnitConfig()
    {
    }
    /// <summary>
    /// True only for the role and sex drop types; any other value gives false.
    /// </summary>
    public bool IsDuplicateModel()
    {
        if(nDropType==(int)DropType.DROP_TYPE_ROLE || nDropType == (int)DropType.DROP_TYPE_SEX)
        {
            return true;
        }
        return false;
    }
}
public class CItemDropUnitConfig
{
 
 private int m_iItemTypeID;
 private List<CItemDropSubUnitConfig> m_listItemDrop = new List<CItemDropSubUnitConfig>();
 
 public CItemDropUnitConfig()
    {
    }
 
 public int iItemTypeID
    {
        get
        {
            return  m_iItemTypeID;
        }   
    } 
 
 public List<CItemDropSubUnitConfig> listItemDrop
    {
        get
        {
            return  m_listItemDrop;
        }   
    } 
 
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_iItemTypeID =  td.GetValueI(iIndex++);
        // Ten type and param pairs follow the item id, so a row spans 21 columns. A zero type
        // drops the pair, but its two columns are still read, which keeps later pairs aligned.
        for (int iDropSeq = 0; iDropSeq < 10; ++iDropSeq)
        {
            CItemDropSubUnitConfig refItemDrop = new CItemDropSubUnitConfig();
            refItemDrop.nDropType = td.GetValueI(iIndex++);
            refItemDrop.nDropParam = td.GetValueI(iIndex++);
            if (refItemDrop.nDropType != 0)
            {
                // Init appends without clearing the list, so it is run once per object.
                m_listItemDrop.Add(refItemDrop);
            }
        }

    }
}
