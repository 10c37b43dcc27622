/*
 * Loads a role type and its description text from a data row, turning escaped line breaks in the
 * text into real ones.
 */
using System;

public class CRoleBiographyUnitConfig
{
	private int m_nRoleType;

	private string m_strRoleDesc = string.Empty;

	public int nRoleType
	{
		get
		{
			return this.m_nRoleType;
		}
	}

	public string strRoleDesc
	{
		get
		{
			return this.m_strRoleDesc;
		}
	}

	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nRoleType = td.GetValueI(nIndex++);
		this.m_strRoleDesc = td.GetValue(nIndex++);
		// A literal backslash-n pair becomes a newline, so Line1\nLine2 shows on two lines.
		this.m_strRoleDesc = this.m_strRoleDesc.Replace("\\n", "\n");
	}
}
