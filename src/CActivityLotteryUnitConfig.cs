/*
 * Holds one lottery row of twelve integer columns that Init reads in order, and derives maxNum as
 * the largest of its three max values.
 */
using System;

public class CActivityLotteryUnitConfig
{
	private int m_draw_cnt;
	private int m_req_emoney;
	private int m_req_vip;
	private int m_min;
	private int m_max;
	private int m_pool_rate;

	private int m_min_2;
	private int m_max_2;
	private int m_pool_rate_2;

	private int m_min_3;
	private int m_max_3;
	private int m_pool_rate_3;

	public int drawCnt
	{
		get { return m_draw_cnt; }
	}

	public int reqEmoney
	{
		get { return m_req_emoney; }
	}

	public int reqVip
	{
		get { return m_req_vip;  }
	}

	public int min
	{
		get { return m_min; }
	}

	public int max
	{
		get { return m_max; }
	}

	public int poolRate
	{
		get { return m_pool_rate; }
	}

	public int min2
	{
		get { return m_min_2; }
	}

	public int max2
	{
		get { return m_max_2; }
	}

	public int poolRate2
	{
		get { return m_pool_rate_2; }
	}

	public int min3
	{
		get { return m_min_3; }
	}

	public int max3
	{
		get { return m_max_3; }
	}

	public int poolRate3
	{
		get { return m_pool_rate_3; }
	}

	public int maxNum
	{
		// Only the three max columns are compared, never the mins; for example, max 10, max2 50
		// and max3 30 give 50.
		get { return Math.Max(Math.Max(m_max, m_max_2), m_max_3); }
	}

	public void Init(CSVFileHelper.stTrunkData data)
	{
		// Columns 0 to 2 are draw count, required emoney and required vip. Columns 3 to 11 form
		// three min, max, rate triples, so the second triple starts at column 6 and the third at
		// column 9.
		int i = 0;
		m_draw_cnt = data.GetValueI(i++);
		m_req_emoney = data.GetValueI(i++);
		m_req_vip = data.GetValueI(i++);
		m_min = data.GetValueI(i++);
		m_max = data.GetValueI(i++);
		m_pool_rate = data.GetValueI(i++);

		m_min_2 = data.GetValueI(i++);
		m_max_2 = data.GetValueI(i++);
		m_pool_rate_2 = data.GetValueI(i++);

		m_min_3 = data.GetValueI(i++);
		m_max_3 = data.GetValueI(i++);
		m_pool_rate_3 = data.GetValueI(i++);
	}
}
