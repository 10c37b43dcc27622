/*
 * Holds one row of the newbie guide table. Init reads the row's cells into private fields in one
 * fixed column order, and read-only properties expose the fields afterwards. The layout of the
 * table is set by the order of the reads in Init, not by the order of the field declarations:
 * version is read from column 0 even though step is declared first. Only Init writes the fields,
 * so a row's values change only if Init is called again with another row. The nested enums name
 * the integer codes that some of these columns hold.
 */
using System;

public class CNewbieGuideUnitConfig
{
    /// <summary>
    /// Every field starts at zero or string.Empty. A row object read before Init therefore returns
    /// zeros and empty strings rather than null strings.
    /// </summary>
    private int m_nStep = 0;
    private int m_nStepIndex = 0;
    private int m_nVersion = 0;
    private int m_nPreStep = 0;
    private int m_nKeyStep = 0;
    private int m_nDelayShow = 0;
    private int m_nFunOpen = 0;
    private int m_nFunOpenScene = 0;
    /// <summary>
    /// The soft group, from m_nSoft through m_nSoftCancelData, is filled from columns 8 to 12. The
    /// trigger type and cancel type hold SOFT_TRIGGER_TYPE and SOFT_CANCEL_TYPE codes, and each has
    /// a companion data value.
    /// </summary>
    private int m_nSoft = 0;
    private int m_nSoftTritggerType = 0;
    private int m_nSoftTritggerData = 0;
    private int m_nSoftCancelType = 0;
    private int m_nSoftCancelData = 0;
    private int m_nNewbieType = 0;
    private int m_nData1 = 0;
    /// <summary>
    /// The widget name and camera are the only text among the first 17 columns; Init reads them
    /// from columns 15 and 16.
    /// </summary>
    private string m_strWidgetName = string.Empty;
    private string m_strWidgetCamera = string.Empty;
    private int m_nHotShow = 0;
    private int m_nMaskShow = 0;
    /// <summary>
    /// The tip background fields (X, Y, W, H and Dir) come from columns 19 to 23. The tip position
    /// follows in columns 24 and 25, and the tip text is in column 26.
    /// </summary>
    private int m_nTipBgX = 0;
    private int m_nTipBgY = 0;
    private int m_nTipBgW = 0;
    private int m_nTipBgH = 0;
    private int m_nTipBgDir = 0;
    private int m_nTipX = 0;
    private int m_nTipY = 0;
    private string m_strTip = string.Empty;
    private int m_nGuideShow = 0;
    /// <summary>
    /// The guide animation fields come from columns 28 to 34, in the declared order: begin point,
    /// end point, duration, move duration, rotate.
    /// </summary>
    private int m_nGuideBeginX = 0;
    private int m_nGuideBeginY = 0;
    private int m_nGuideEndX = 0;
    private int m_nGuideEndY = 0;
    private int m_nGuideDuration = 0;
    private int m_nGuideMoveDuration = 0;
    private int m_nGuideRotate = 0;
    /// <summary>
    /// The role panel fields come from columns 35 to 39, and the three role strings come from
    /// columns 40 to 42. The description is the last cell, column 43.
    /// </summary>
    private int m_nRoleX = 0;
    private int m_nRoleY = 0;
    private int m_nRoleW = 0;
    private int m_nRoleH = 0;
    private int m_nRoleDir = 0;
    private string m_strRoleIcon = string.Empty;
    private string m_strRoleName = string.Empty;
    private string m_strSoundEffect = string.Empty;
    private string m_strDesc = string.Empty;

    public int nStep
    {
        get { return m_nStep; }
    }
    public int nStepIndex
    {
        get { return m_nStepIndex; }
    }
    public int nVersion
    {
        get { return m_nVersion; }
    }
    public int nPreStep
    {
        get { return m_nPreStep; }
    }
    public int nKeyStep
    {
        get { return m_nKeyStep; }
    }
    public int nDelayShow
    {
        get { return m_nDelayShow; }
    }
    public int nFunOpen
    {
        get { return m_nFunOpen; }
    }
    public int nFunOpenScene
    {
        get { return m_nFunOpenScene; }
    }
    public int nSoft
    {
        get { return m_nSoft; }
    }
    public int nSoftTritggerType
    {
        get { return m_nSoftTritggerType; }
    }
    public int nSoftTritggerData
    {
        get { return m_nSoftTritggerData; }
    }
    public int nSoftCancelType
    {
        get { return m_nSoftCancelType; }
    }
    public int nSoftCancelData
    {
        get { return m_nSoftCancelData; }
    }
    public int nNewbieType
    {
        get { return m_nNewbieType; }
    }
    public int nData1
    {
        get { return m_nData1; }
    }
    public string strWidgetName
    {
        get { return m_strWidgetName; }
    }
    public string strWidgetCamera
    {
        get { return m_strWidgetCamera; }
    }
    public int nHotShow
    {
        get { return m_nHotShow; }
    }
    public int nMaskShow
    {
        get { return m_nMaskShow; }
    }
    public int nTipBgX
    {
        get { return m_nTipBgX; }
    }
    public int nTipBgY
    {
        get { return m_nTipBgY; }
    }
    public int nTipBgW
    {
        get { return m_nTipBgW; }
    }
    public int nTipBgH
    {
        get { return m_nTipBgH; }
    }
    public int nTipBgDir
    {
        get { return m_nTipBgDir; }
    }
    public int nTipX
    {
        get { return m_nTipX; }
    }
    public int nTipY
    {
        get { return m_nTipY; }
    }
    public string strTip
    {
        get { return m_strTip; }
    }
    public int nGuideShow
    {
        get { return m_nGuideShow; }
    }
    public int nGuideBeginX
    {
        get { return m_nGuideBeginX; }
    }
    public int nGuideBeginY
    {
        get { return m_nGuideBeginY; }
    }
    public int nGuideEndX
    {
        get { return m_nGuideEndX; }
    }
    public int nGuideEndY
    {
        get { return m_nGuideEndY; }
    }
    public int nGuideDuration
    {
        get { return m_nGuideDuration; }
    }
    public int nGuideMoveDuration
    {
        get { return m_nGuideMoveDuration; }
    }
    public int nGuideRotate
    {
        get { return m_nGuideRotate; }
    }
    public int nRoleX
    {
        get { return m_nRoleX; }
    }
    public int nRoleY
    {
        get { return m_nRoleY; }
    }
    public int nRoleW
    {
        get { return m_nRoleW; }
    }
    public int nRoleH
    {
        get { return m_nRoleH; }
    }
    public int nRoleDir
    {
        get { return m_nRoleDir; }
    }
    public string strRoleIcon
    {
        get { return m_strRoleIcon; }
    }
    public string strRoleName
    {
        get { return m_strRoleName; }
    }
    public string strSoundEffect
    {
        get { return m_strSoundEffect; }
    }
    public string strDesc
    {
        get { return m_strDesc; }
    }

    /// <summary>
    /// Reads 44 cells, columns 0 to 43, by calling GetValueI for the integer fields and GetValue
    /// for the text fields. The same nColumn counter is used throughout, so the only thing that
    /// ties each field to its column is the position of its statement.
    /// </summary>
    public void Init(CSVFileHelper.stTrunkData td)
    {
        // Each read post-increments nColumn, so every statement takes the next cell. For example,
        // version reads column 0, step reads column 1 and m_strWidgetName reads column 15.
        // Inserting, removing or reordering one statement shifts every later field onto the wrong
        // column.
        int nColumn = 0;

        m_nVersion = td.GetValueI(nColumn++);
        m_nStep = td.GetValueI(nColumn++);
        m_nStepIndex = td.GetValueI(nColumn++);
        m_nPreStep = td.GetValueI(nColumn++);
        m_nKeyStep = td.GetValueI(nColumn++);
        m_nDelayShow = td.GetValueI(nColumn++);
        m_nFunOpen = td.GetValueI(nColumn++);
        m_nFunOpenScene = td.GetValueI(nColumn++);
        m_nSoft = td.GetValueI(nColumn++);
        m_nSoftTritggerType = td.GetValueI(nColumn++);
        m_nSoftTritggerData = td.GetValueI(nColumn++);
        m_nSoftCancelType = td.GetValueI(nColumn++);
        m_nSoftCancelData = td.GetValueI(nColumn++);
        m_nNewbieType = td.GetValueI(nColumn++);
        m_nData1 = td.GetValueI(nColumn++);
        m_strWidgetName = td.GetValue(nColumn++);
        m_strWidgetCamera = td.GetValue(nColumn++);
        m_nHotShow = td.GetValueI(nColumn++);
        m_nMaskShow = td.GetValueI(nColumn++);
        m_nTipBgX = td.GetValueI(nColumn++);
        m_nTipBgY = td.GetValueI(nColumn++);
        m_nTipBgW = td.GetValueI(nColumn++);
        m_nTipBgH = td.GetValueI(nColumn++);
        m_nTipBgDir = td.GetValueI(nColumn++);
        m_nTipX = td.GetValueI(nColumn++);
        m_nTipY = td.GetValueI(nColumn++);
        m_strTip = td.GetValue(nColumn++);
        // The table stores a line break as the two characters backslash and n. This replaces each
        // such pair with a real newline, so the tip text displays on separate lines. No other text
        // field gets this conversion: the role name and the description keep any backslash-n
        // literally.
        m_strTip = m_strTip.Replace("\\n", "\n");
        m_nGuideShow = td.GetValueI(nColumn++);
        m_nGuideBeginX = td.GetValueI(nColumn++);
        m_nGuideBeginY = td.GetValueI(nColumn++);
        m_nGuideEndX = td.GetValueI(nColumn++);
        m_nGuideEndY = td.GetValueI(nColumn++);
        m_nGuideDuration = td.GetValueI(nColumn++);
        m_nGuideMoveDuration = td.GetValueI(nColumn++);
        m_nGuideRotate = td.GetValueI(nColumn++);
        m_nRoleX = td.GetValueI(nColumn++);
        m_nRoleY = td.GetValueI(nColumn++);
        m_nRoleW = td.GetValueI(nColumn++);
        m_nRoleH = td.GetValueI(nColumn++);
        m_nRoleDir = td.GetValueI(nColumn++);
        m_strRoleIcon = td.GetValue(nColumn++);
        m_strRoleName = td.GetValue(nColumn++);
        m_strSoundEffect = td.GetValue(nColumn++);
        m_strDesc = td.GetValue(nColumn++);
    }

    // Kinds of a tutorial step and of its soft (optional) trigger, as CNewbieGuideManager reads
    // them from a row (nNewbieType, nSoftTritggerType, nSoftCancelType, nFunOpenScene). The code gives
    // no numbers: each list is numbered from 1 in the order the manager handles it, 0 being an
    // empty column.
    public enum NEWBIE_GUIDE_TYPE
    {
        /// <summary>
        /// Every member has an explicit number, and these numbers are what the table cells contain.
        /// Changing a value here reinterprets rows that are already written, so a new kind needs a
        /// fresh number rather than a renumbering.
        /// </summary>
        NEWBIE_GUIDE_TYPE_UI_PANEL = 1,
        NEWBIE_GUIDE_TYPE_SCENE_OBJ = 2,
        NEWBIE_GUIDE_TYPE_ACTIVE = 3,
        NEWBIE_GUIDE_TYPE_EVENT = 4,
        NEWBIE_GUIDE_TYPE_DIRECT = 5,
        NEWBIE_GUIDE_TYPE_DYNAMIC = 6,
        NEWBIE_GUIDE_TYPE_EVENT_XXX_DUPLICATE_WIN = 7,
        NEWBIE_GUIDE_TYPE_EVENT_XXX_ROLE_ACTIVE = 8,
        NEWBIE_GUIDE_TYPE_EVENT_XXX_LOTTERY_GENERALS = 9,
    }

    public enum SOFT_TRIGGER_TYPE
    {
        SOFT_TRIGGER_FUNOPEN = 1,
        SOFT_TRIGGER_LEV = 2,
        SOFT_TRIGGER_DUPLICATE = 3,
    }

    public enum SOFT_CANCEL_TYPE
    {
        SOFT_CANCEL_DUPLICATE = 1,
        SOFT_CANCEL_ESSENSE_DUPLICATE = 2,
        SOFT_CANCEL_SOFT_ID = 3,
    }

    public enum NEWBIE_GUIDE_FUN_OPEN_SCENE
    {
        NEWBIE_GUIDE_FUN_OPEN_SCENE_NORMAL = 1,
        NEWBIE_GUIDE_FUN_OPEN_SCENE_WORLD = 2,
    }
}
