/*
 * Defines three CSV-backed row types for events. CEventTriggerUnitConfig holds an id and seven
 * integer trigger conditions; CEventUnitConfig holds an event type with ten generic data slots
 * plus an action name and a description; CEventVisualUnitConfig holds an id with a fixed array of
 * ten visual ids. Each type is filled by its own Init, which reads columns strictly in order, and
 * is read-only afterwards. The nested EVENT_TYPE enum names the type value used for opera fight
 * events.
 */
using System.Xml.Serialization;

/// <summary>
/// Each field is a raw column value; this class neither interprets nor combines them.
/// </summary>
public class CEventTriggerUnitConfig
{
    private int m_nID;
    private int m_nHaveTask;
	private int m_nFightGenerals;
	private int m_nMonsterStepDead;
	private int m_nEquipment;
	private int m_nInDuplicate;
	private int m_nFightWin;
	private int m_nControlRoleDead;
	

    public int nID
    {
        get
        {
            return m_nID;
        }
    }
    
    public int nHaveTask
    {
        get
        {
            return m_nHaveTask;
        }

    }

	public int nFightGenerals
	{
		get
		{
			return m_nFightGenerals;
		}
		
	}

	public int nMonsterStepDead
	{
		get
		{
			return m_nMonsterStepDead;
		}
		
	}

	public int nEquipment
	{
		get
		{
			return m_nEquipment;
		}
		
	}
	
	public int nInDuplicate
	{
		get
		{
			return m_nInDuplicate;
		}
		
	}

	public int nFightWin
	{
		get
		{
			return m_nFightWin;
		}
		
	}

	public int nControlRoleDead
	{
		get
		{
			return m_nControlRoleDead;
		}
		
	}

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_nHaveTask = td.GetValueI( nIndex++ );
		m_nFightGenerals = td.GetValueI( nIndex++ );
		m_nMonsterStepDead = td.GetValueI( nIndex++ );
		m_nEquipment = td.GetValueI( nIndex++ );
		m_nInDuplicate = td.GetValueI( nIndex++ );
		m_nFightWin = td.GetValueI( nIndex++ );
		m_nControlRoleDead = td.GetValueI( nIndex++ );
    }
}

public class CEventUnitConfig
{
    private int m_nID;
    private int m_nType;
    /// <summary>
    /// The ten data slots are untyped integers whose meaning this class does not define; they are
    /// read from columns 2 to 11, right after the type.
    /// </summary>
    private int m_nData1;
    private int m_nData2;
    private int m_nData3;
    private int m_nData4;
    private int m_nData5;
    private int m_nData6;
    private int m_nData7;
    private int m_nData8;
    private int m_nData9;
    private int m_nData10;
    private string m_strAction = string.Empty;
    private string m_strDesc = string.Empty;
	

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
    
    public int nData1
    {
        get
        {
            return m_nData1;
        }
        
    }
    
    public int nData2
    {
        get
        {
            return m_nData2;
        }
        
    }
    
    public int nData3
    {
        get
        {
            return m_nData3;
        }
        
    }
    
    public int nData4
    {
        get
        {
            return m_nData4;
        }
        
    }
    
    public int nData5
    {
        get
        {
            return m_nData5;
        }
        
    }
    
    public int nData6
    {
        get
        {
            return m_nData6;
        }
        
    }
    
    public int nData7
    {
        get
        {
            return m_nData7;
        }
        
    }
    
    public int nData8
    {
        get
        {
            return m_nData8;
        }
        
    }
    
    public int nData9
    {
        get
        {
            return m_nData9;
        }
        
    }
    
    public int nData10
    {
        get
        {
            return m_nData10;
        }
        
    }
    
    public string strAction
    {
        get
        {
            return m_strAction;
        }
        
    }
    
    public string strDesc
    {
        get
        {
            return m_strDesc;
        }
        
    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        m_nType = td.GetValueI( nIndex++ );
        m_nData1 = td.GetValueI( nIndex++ );
        m_nData2 = td.GetValueI( nIndex++ );
        m_nData3 = td.GetValueI( nIndex++ );
        m_nData4 = td.GetValueI( nIndex++ );
        m_nData5 = td.GetValueI( nIndex++ );
        m_nData6 = td.GetValueI( nIndex++ );
        m_nData7 = td.GetValueI( nIndex++ );
        m_nData8 = td.GetValueI( nIndex++ );
        m_nData9 = td.GetValueI( nIndex++ );
        m_nData10 = td.GetValueI( nIndex++ );
        // Action and description come last, at indexes 12 and 13.
        m_strAction = td.GetValue( nIndex++ );
        m_strDesc = td.GetValue( nIndex++ );
    }

    // Event type that runs an opera fight event by its action name (CFightOperaTrigger: 1400,
    // ActionRunEvent), whose assets CLoadingModelLoadManager loads first.
    public enum EVENT_TYPE
    {
        /// <summary>
        /// Only this one type value is named here; other event types remain plain integers.
        /// </summary>
        OPERAFIGHTTRIGGER = 1400,
    }
}


public class CEventVisualUnitConfig
{
    /// <summary>
    /// Sets both the length of the visual id array and how many columns Init reads after the id.
    /// </summary>
    public const int MAX_VISUAL_AMOUNT = 10;
    public const int MAX_SCENE_AMOUNT = 5;

    private int m_nID;
    /// <summary>
    /// Allocated at full length when the object is created and never reassigned, so the array
    /// always has ten entries.
    /// </summary>
    private int[] m_nVisualID = new int[MAX_VISUAL_AMOUNT];

    public int nID
    {
        get
        {
            return m_nID;
        }
    }

    public int[] nVisualID
    {
        get
        {
            // Returns the array itself, so a caller that writes into it changes this row.
            return m_nVisualID;
        }
    }

    public void Init( CSVFileHelper.stTrunkData td )
    {
        int nIndex = 0;
        m_nID = td.GetValueI( nIndex++ );
        // Reads exactly ten more columns, at indexes 1 to 10; changing MAX_VISUAL_AMOUNT changes
        // both the array size and how many columns are read.
        for( int i = 0; i < MAX_VISUAL_AMOUNT; ++i )
        {
            m_nVisualID[i] = td.GetValueI( nIndex++ );
        }
    }
}
