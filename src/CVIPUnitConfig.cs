/*
 * Holds one VIP level row read from a CSV row by Init, and hands out its up to fifteen description
 * texts as a compact list. Init fills every field in column order, and GetDescList then drops the
 * empty texts while keeping their order. Call Init first, or all values stay 0 or empty.
 */
using System.Collections.Generic;

public class CVIPUnitConfig
{
	private int m_nLevel;
	private int m_nEMoney;
	private int m_nADIcon;
	/// <summary>
	/// Each of the fifteen description slots maps to one table column, and GetDescList skips any
	/// slot that is empty.
	/// </summary>
	private string m_strDesc1 = string.Empty;
	private string m_strDesc2 = string.Empty;
	private string m_strDesc3 = string.Empty;
	private string m_strDesc4 = string.Empty;
	private string m_strDesc5 = string.Empty;
	private string m_strDesc6 = string.Empty;
	private string m_strDesc7 = string.Empty;
	private string m_strDesc8 = string.Empty;
	private string m_strDesc9 = string.Empty;
	private string m_strDesc10 = string.Empty;
	private string m_strDesc11 = string.Empty;
	private string m_strDesc12 = string.Empty;
	private string m_strDesc13 = string.Empty;
	private string m_strDesc14 = string.Empty;
	private string m_strDesc15 = string.Empty;
	public int nLevel
	{
		get
		{
			return this.m_nLevel;
		}
	}
	public int nEMoney
	{
		get
		{
			return this.m_nEMoney;
		}
	}
	public int nADIcon
	{
		get
		{
			return this.m_nADIcon;
		}
	}
	public string strDesc1
	{
		get
		{
			return this.m_strDesc1;
		}
	}
	public string strDesc2
	{
		get
		{
			return this.m_strDesc2;
		}
	}
	public string strDesc3
	{
		get
		{
			return this.m_strDesc3;
		}
	}
	public string strDesc4
	{
		get
		{
			return this.m_strDesc4;
		}
	}
	public string strDesc5
	{
		get
		{
			return this.m_strDesc5;
		}
	}
	public string strDesc6
	{
		get
		{
			return this.m_strDesc6;
		}
	}
	public string strDesc7
	{
		get
		{
			return this.m_strDesc7;
		}
	}
	public string strDesc8
	{
		get
		{
			return this.m_strDesc8;
		}
	}
	public string strDesc9
	{
		get
		{
			return this.m_strDesc9;
		}
	}
	public string strDesc10
	{
		get
		{
			return this.m_strDesc10;
		}
	}
	public string strDesc11
	{
		get
		{
			return this.m_strDesc11;
		}
	}
	public string strDesc12
	{
		get
		{
			return this.m_strDesc12;
		}
	}
	public string strDesc13
	{
		get
		{
			return this.m_strDesc13;
		}
	}
	public string strDesc14
	{
		get
		{
			return this.m_strDesc14;
		}
	}
	public string strDesc15
	{
		get
		{
			return this.m_strDesc15;
		}
	}
	/// <summary>
	/// Reads 18 columns by a running index: the level at 0, nEMoney at 1, descriptions 1 to 15 at 2
	/// to 16, and nADIcon last at 17, even though its field is declared third. The descriptions are
	/// kept as read, with no escape conversion.
	/// </summary>
	public void Init(CSVFileHelper.stTrunkData td)
	{
		int num = 0;
		this.m_nLevel = td.GetValueI(num++);
		this.m_nEMoney = td.GetValueI(num++);
		this.m_strDesc1 = td.GetValue(num++);
		this.m_strDesc2 = td.GetValue(num++);
		this.m_strDesc3 = td.GetValue(num++);
		this.m_strDesc4 = td.GetValue(num++);
		this.m_strDesc5 = td.GetValue(num++);
		this.m_strDesc6 = td.GetValue(num++);
		this.m_strDesc7 = td.GetValue(num++);
		this.m_strDesc8 = td.GetValue(num++);
		this.m_strDesc9 = td.GetValue(num++);
		this.m_strDesc10 = td.GetValue(num++);
		this.m_strDesc11 = td.GetValue(num++);
		this.m_strDesc12 = td.GetValue(num++);
		this.m_strDesc13 = td.GetValue(num++);
		this.m_strDesc14 = td.GetValue(num++);
		this.m_strDesc15 = td.GetValue(num++);
		this.m_nADIcon = td.GetValueI(num++);
	}
	/// <summary>
	/// Returns a new list of the non-empty descriptions in slot order 1 to 15. Gaps close up: with
	/// slot 1 "a", slot 2 empty and slot 3 "b", the result is ["a", "b"], so a list index is not a
	/// slot number. If all fifteen slots are empty, the list is empty.
	/// </summary>
	public List<string> GetDescList()
	{
		List<string> list = new List<string>();
		if (this.strDesc1.Length > 0)
		{
			list.Add(this.strDesc1);
		}
		if (this.strDesc2.Length > 0)
		{
			list.Add(this.strDesc2);
		}
		if (this.strDesc3.Length > 0)
		{
			list.Add(this.strDesc3);
		}
		if (this.strDesc4.Length > 0)
		{
			list.Add(this.strDesc4);
		}
		if (this.strDesc5.Length > 0)
		{
			list.Add(this.strDesc5);
		}
		if (this.strDesc6.Length > 0)
		{
			list.Add(this.strDesc6);
		}
		if (this.strDesc7.Length > 0)
		{
			list.Add(this.strDesc7);
		}
		if (this.strDesc8.Length > 0)
		{
			list.Add(this.strDesc8);
		}
		if (this.strDesc9.Length > 0)
		{
			list.Add(this.strDesc9);
		}
		if (this.strDesc10.Length > 0)
		{
			list.Add(this.strDesc10);
		}
		if (this.strDesc11.Length > 0)
		{
			list.Add(this.strDesc11);
		}
		if (this.strDesc12.Length > 0)
		{
			list.Add(this.strDesc12);
		}
		if (this.strDesc13.Length > 0)
		{
			list.Add(this.strDesc13);
		}
		if (this.strDesc14.Length > 0)
		{
			list.Add(this.strDesc14);
		}
		if (this.strDesc15.Length > 0)
		{
			list.Add(this.strDesc15);
		}
		return list;
	}
}
