/*
 * Holds one exchange row from a CSV chunk, filled in column order by Init: id, type, item type id,
 * cost and amount. RoleType resolves a role type for rows of the role package type by going from
 * the item type table to the role type table through CConfig.
 */
using System.Xml.Serialization;

public class CExchangeUnitConfig
{
    public int m_nID;
    public int m_nType;
    public int m_nItemTypeID;
    public int m_nCost;
    public int m_nAmount;

    public int nID
    {
        get
        {
            return m_nID;
        }

    }

    public int nType
    {
        get
        {
            return m_nType;
        }

    }

    public int nItemTypeID
    {
        get
        {
            return m_nItemTypeID;
        }

    }

    public int nCost
    {
        get
        {
            return m_nCost;
        }

    }

    public int nAmount
    {
        get
        {
            return m_nAmount;
        }

    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;

        m_nID = td.GetValueI( nIndex++ );
        m_nType = td.GetValueI( nIndex++ );
        m_nItemTypeID = td.GetValueI( nIndex++ );
        m_nCost = td.GetValueI( nIndex++ );
        m_nAmount = td.GetValueI( nIndex++ );
        
    }

    public int RoleType
    {
        get
        {
            if( nType == (int)GameDefine_Globe.PACKAGE_ITEM_TYPE.ROLE )
            {
                CItemTypeUnitConfig itemType = CConfig.ItemType.GetItemTypeByID( nItemTypeID );
                if( itemType != null )
                {
                    CRoleTypeUnitConfig roleTypes = CConfig.RoleType.GetRoleTypeByID( itemType.nRoleTypeID );
                    if( roleTypes != null )
                    {
                        return roleTypes.RoleType;
                    }
                }
            }

            // Reached for non-role rows, or when either lookup returns null, so the item type id
            // itself becomes the result; e.g. a role row with an unknown item type id returns that
            // id unchanged.
            return nItemTypeID;
        }
    }
}
