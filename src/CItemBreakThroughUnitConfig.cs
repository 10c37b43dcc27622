/*
 * Holds one row of a break-through table read from CSV. The row gives an item type and level, the
 * next level, up to four consumed item types with amounts, an attribute id and a force value. A
 * loader creates the object with the empty constructor and calls Init with one parsed row. The
 * values are then read through get-only properties. GetConsumes turns the filled consume slots
 * into AwardInfo entries.
 */
using System.Collections.Generic;
using UnityEngine;

///内容配置数据类
 public class CItemBreakThroughUnitConfig
{
 
 /// <summary>
 /// Private and assigned only in Init, so a fresh object reports zero for every value until Init
 /// runs.
 /// </summary>
 int m_id;
 int m_item_type_id;
 int m_lev;
 int m_next_lev;
 /// <summary>
 /// Four slots, each an item type id plus an amount. GetConsumes treats a slot as empty when either
 /// value is zero or below.
 /// </summary>
 int m_consume_item_type_id_1;
 int m_consume_item_type_amount_1;
 int m_consume_item_type_id_2;
 int m_consume_item_type_amount_2;
 int m_consume_item_type_id_3;
 int m_consume_item_type_amount_3;
 int m_consume_item_type_id_4;
 int m_consume_item_type_amount_4;
 int m_attr_id;
 int m_force;

 public CItemBreakThroughUnitConfig()
    {
    }
 
 public int id
    {
        get
        {
            return  m_id;
        }   
    } 
 
 public int itemTypeID
    {
        get
        {
            return  m_item_type_id;
        }   
    } 
 
 public int lev
    {
        get
        {
            return  m_lev;
        }   
    } 
 
 public int nextLev
    {
        get
        {
            return  m_next_lev;
        }   
    } 
 
 public int consumeItemTypeId1
    {
        get
        {
            return  m_consume_item_type_id_1;
        }   
    } 
 
 public int consumeItemTypeAmount1
    {
        get
        {
            return  m_consume_item_type_amount_1;
        }   
    } 
 
 public int consumeItemTypeId2
    {
        get
        {
            return  m_consume_item_type_id_2;
        }   
    } 
 
 public int consumeItemTypeAmount2
    {
        get
        {
            return  m_consume_item_type_amount_2;
        }   
    } 
 
 public int consumeItemTypeId3
    {
        get
        {
            return  m_consume_item_type_id_3;
        }   
    } 
 
 public int consumeItemTypeAmount3
    {
        get
        {
            return  m_consume_item_type_amount_3;
        }   
    } 
 
 public int consumeItemTypeId4
    {
        get
        {
            return  m_consume_item_type_id_4;
        }   
    } 
 
 public int consumeItemTypeAmount4
    {
        get
        {
            return  m_consume_item_type_amount_4;
        }   
    } 
 
 public int attrID
    {
        get
        {
            return  m_attr_id;
        }   
    } 
 
 public int force
    {
        get
        {
            return  m_force;
        }   
    } 
 
    /// <summary>
    /// Reads columns by position, and iIndex++ hands out 0 first. So id is column 0, item type 1,
    /// level 2, next level 3, the consume pairs 4 to 11, attribute id 12 and force 13. The
    /// assignment order is the column layout, so moving a line shifts every later field.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        //to use member
        int iIndex = 0;
        m_id =  td.GetValueI(iIndex++);
        m_item_type_id =  td.GetValueI(iIndex++);
        m_lev =  td.GetValueI(iIndex++);
        m_next_lev =  td.GetValueI(iIndex++);
        m_consume_item_type_id_1 =  td.GetValueI(iIndex++);
        m_consume_item_type_amount_1 =  td.GetValueI(iIndex++);
        m_consume_item_type_id_2 =  td.GetValueI(iIndex++);
        m_consume_item_type_amount_2 =  td.GetValueI(iIndex++);
        m_consume_item_type_id_3 =  td.GetValueI(iIndex++);
        m_consume_item_type_amount_3 =  td.GetValueI(iIndex++);
        m_consume_item_type_id_4 =  td.GetValueI(iIndex++);
        m_consume_item_type_amount_4 =  td.GetValueI(iIndex++);
        m_attr_id =  td.GetValueI(iIndex++);
        m_force =  td.GetValueI(iIndex++);

    }

    /// <summary>
    /// Builds a new list on each call in slot order 1 to 4, skipping empty slots. Example: slots
    /// (501, 3), (0, 2), (502, 0), (503, 1) give two entries, 501 x3 then 503 x1. A row with all
    /// slots empty yields an empty list rather than null.
    /// </summary>
    public List<AwardInfo> GetConsumes()
    {
        var consumes = new List<AwardInfo>();
        if (m_consume_item_type_id_1 > 0 && m_consume_item_type_amount_1 > 0)
            consumes.Add(new AwardInfo(m_consume_item_type_id_1, m_consume_item_type_amount_1, 0));
        if (m_consume_item_type_id_2 > 0 && m_consume_item_type_amount_2 > 0)
            consumes.Add(new AwardInfo(m_consume_item_type_id_2, m_consume_item_type_amount_2, 0));
        if (m_consume_item_type_id_3 > 0 && m_consume_item_type_amount_3 > 0)
            consumes.Add(new AwardInfo(m_consume_item_type_id_3, m_consume_item_type_amount_3, 0));
        if (m_consume_item_type_id_4 > 0 && m_consume_item_type_amount_4 > 0)
            consumes.Add(new AwardInfo(m_consume_item_type_id_4, m_consume_item_type_amount_4, 0));
        return consumes;
    }
}
