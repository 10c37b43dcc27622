/*
 * Holds a dialog visual's arrow value and a position stored as integer thousandths; Init reads
 * them from five columns, and GetPos turns the position into a Unity Vector3.
 */
using UnityEngine;

public class CRoleDialogVisualPosUnitConfig
{
	private int m_nVisualID;

	private int m_nArrow;

	private int m_nPosX;

	private int m_nPosY;

	private int m_nPosZ;

	public int nVisualID
	{
		get
		{
			return this.m_nVisualID;
		}
	}

	public int nArrow
	{
		get
		{
			return this.m_nArrow;
		}
	}

	public int nPosX
	{
		get
		{
			return this.m_nPosX;
		}
	}

	public int nPosY
	{
		get
		{
			return this.m_nPosY;
		}
	}

	public int nPosZ
	{
		get
		{
			return this.m_nPosZ;
		}
	}

	public void Init(CSVFileHelper.stTrunkData td)
	{
		int nIndex = 0;
		this.m_nVisualID = td.GetValueI(nIndex++);
		this.m_nArrow = td.GetValueI(nIndex++);
		this.m_nPosX = td.GetValueI(nIndex++);
		this.m_nPosY = td.GetValueI(nIndex++);
		this.m_nPosZ = td.GetValueI(nIndex++);
	}

	public Vector3 GetPos()
	{
		// Each axis is scaled by 0.001, so stored values 1500, -250 and 0 give (1.5, -0.25, 0).
		return new Vector3((float)this.m_nPosX * 0.001f, (float)this.m_nPosY * 0.001f, (float)this.m_nPosZ * 0.001f);
	}
}
