/*
 * Holds one row of a duplicate info table and turns its step-position text into points. Init reads
 * the columns in a fixed order through one advancing index. It then converts the literal
 * backslash-n sequences in the two buff strings into newlines and parses the step-position string
 * into a list of Vector3 whose z is always zero. A parse failure leaves that list empty and logs
 * the exception message, and Init still completes. ChapterID is derived from the duplicate ID;
 * every other member returns a stored field.
 */
using System.Collections.Generic;
using UnityEngine;

public class CDuplicateInfoUnitConfig
{
    /// <summary>
    /// Ends one x#y pair in the step-position text; the next pair starts right after it.
    /// </summary>
    private const char	STEP_POS_SIGN = '&';
    /// <summary>
    /// Splits a single pair into its x part before it and its y part after it.
    /// </summary>
    private const char  STEP_POS_X_Y_SIGN = '#'; 
    
    private const int	PARAM = 1000;

    private int			m_nDuplicateID;
    private int			m_nBossID;

    private int			m_nItemTypeID1;
    private int			m_nItemTypeID2;
    private int			m_nItemTypeID3;
    private int			m_nItemTypeID4;

    private string		m_strChapterName = string.Empty;
    
    private int			m_posx;
    private int			m_posy;
    
    private int			m_duplicateType;
    private int			m_mapID;
    
    private string		m_strStepPos = string.Empty;
    private string      m_strBuff = string.Empty;
    private int			m_nPower;
    
    private string      m_strBuffInfo = string.Empty;

    /// <summary>
    /// Starts as an empty list, so listStepPos never returns null, even before Init or after a
    /// failed parse.
    /// </summary>
    private List<Vector3>	m_listStepPos = new List<Vector3>();
    
    public CDuplicateInfoUnitConfig()
    {
    }

    public int nDuplicateID
    {
        get
        {
            return m_nDuplicateID;
        }
    }
    public int nBossID
    {
        get
        {
            return m_nBossID;
        }
    }
    public int nItemTypeID1
    {
        get
        {
            return m_nItemTypeID1;
        }
    }
    public int nItemTypeID2
    {
        get
        {
            return m_nItemTypeID2;
        }
    }
    public int nItemTypeID3
    {
        get
        {
            return m_nItemTypeID3;
        }
    }
    public int nItemTypeID4
    {
        get
        {
            return m_nItemTypeID4;
        }
    }
    public string strChapterName
    {
        get
        {
            return m_strChapterName;
        }
    }
    public int posx
    {
        get
        {
            return m_posx;
        }
    }
    public int posy
    {
        get
        {
            return m_posy;
        }
    }
    public int duplicateType
    {
        get
        {
            return m_duplicateType;
        }
    }
    public int mapID
    {
        get
        {
            return m_mapID;
        }
    }
    public int nPower
    {
        get
        {
            return m_nPower;
        }
    }
    public string strStepPos
    {
        get
        {
            return m_strStepPos;
        }
    }
    public string strBuff
    {
        get
        {
            return m_strBuff;
        }
    }
    public string strBuffInfo
    {
        get
        {
            return m_strBuffInfo;
        }
    }
    public List<Vector3> listStepPos
    {
        get
        {
            return m_listStepPos;
        }
    }

    public void Init(CSVFileHelper.stTrunkData td)
    {
        int pos=0;
        m_nDuplicateID = td.GetValueI(pos++);
        m_strChapterName = td.GetValue(pos++);
        m_nBossID = td.GetValueI(pos++);
 
        m_nItemTypeID1 = td.GetValueI(pos++);
        m_nItemTypeID2 = td.GetValueI(pos++);
        m_nItemTypeID3 = td.GetValueI(pos++);
        m_nItemTypeID4 = td.GetValueI(pos++);

        m_posx = td.GetValueI(pos++);
        m_posy = td.GetValueI(pos++);
		
		m_duplicateType	= td.GetValueI(pos++);
		m_mapID			= td.GetValueI(pos++);

        m_strStepPos = td.GetValue(pos++);

		m_strBuff		= td.GetValue(pos++);
		m_nPower		= td.GetValueI(pos++);

        m_strBuffInfo = td.GetValue(pos++);

        // The table stores a line break as the two characters backslash and n; Replace turns each
        // such pair into a real newline.
        m_strBuff = m_strBuff.Replace("\\n", "\n");                     //换行
        m_strBuffInfo = m_strBuffInfo.Replace("\\n", "\n");
        
		// Any exception from AnalyticStepPos, such as a FormatException from a bad number, skips
		// the assignment; the catch then empties the list and logs the message.
		try
		{
            m_listStepPos = AnalyticStepPos(m_strStepPos);

		}
		catch (System.Exception ex)
		{
            m_listStepPos.Clear();
			Debug.Log(ex.Message);
		}
    }

    public int ChapterID
    {
        get
        {
            // Integer division drops the remainder: duplicate 3005 gives chapter 3, and any ID
            // below 1000 gives 0.
            return m_nDuplicateID / PARAM;
        }
    }

    /// <summary>
    /// Parses text such as "1.5#2&amp;3#4" into (1.5,2,0) and (3,4,0). Each pass takes x before the
    /// first '#' and y up to the first '&amp;', or to the end when no '&amp;' is left. An empty
    /// string, or one with no '#', yields an empty list. A trailing piece with no '#' after the
    /// last '&amp;' is ignored.
    /// </summary>
    private List<Vector3> AnalyticStepPos(string strStepPos)
    {
        List<Vector3> listPos = new List<Vector3>();
        while (true)
        {
            int index = strStepPos.IndexOf(STEP_POS_X_Y_SIGN);
            if (index == -1)
            {
                break;
            }

            Vector3 v3 = new Vector3();
            // float.Parse uses the invariant culture, so a decimal point reads the same on every
            // locale.
            v3.x = float.Parse(strStepPos.Substring(0, index), System.Globalization.CultureInfo.InvariantCulture);

            // The '&' is searched in the whole remaining string. If one comes before the '#', the
            // y length is negative, Substring throws, and Init catches it.
            int index2 = strStepPos.IndexOf(STEP_POS_SIGN);
            if (index2 == -1)
            {
                v3.y = float.Parse(strStepPos.Substring(index + 1, strStepPos.Length - index-1), System.Globalization.CultureInfo.InvariantCulture);
                listPos.Add(v3);
                break;
            }
            else
            {
                v3.y = float.Parse(strStepPos.Substring(index + 1, index2 - index - 1), System.Globalization.CultureInfo.InvariantCulture);
                listPos.Add(v3);
            }
            // Keeps only the text after this '&' so the next pass starts at the following pair. A
            // trailing '&' leaves an empty string, and the loop then ends.
            strStepPos = strStepPos.Substring(index2 + 1, strStepPos.Length - index2-1);
        }
        return listPos;
    }
}
